/*
 * Holds one drop record, with each integer kept in an ObscuredInt and read or written through an
 * int property that converts implicitly.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

namespace Calratec
{
	/// <summary>
	/// 掉落物数据. 
	/// </summary>
	public class CDropOutData
	{
		private ObscuredInt id_;
		
		private ObscuredInt type_;
		
		private string name_;
		
		private ObscuredInt kind_;
		
		private ObscuredInt number_;
		
		private ObscuredInt probability_;


		public int ID  { get { return id_; } set { id_ = value; } }
		
		public int Type { get { return type_; } set { type_ = value; } }
		
		public string Name { get { return name_; } set { name_ = value; } }
		
		public int Kind { get { return kind_; } set { kind_ = value; } }
		
		public int Number { get { return number_; } set { number_ = value; } }
		
		public int Probability  { get { return probability_; } set { probability_ = value; } }
	}
	
}
