/*
 * Stores one daily task record. Its int fields are held as ObscuredInt; each property casts
 * explicitly to int on get and converts implicitly on set, while the name, the description and the
 * two goods lists are plain references.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

namespace Calratec
{
	[Serializable]
	public class CDayTaskData
	{
		private ObscuredInt id_;
		private string name_;
		private string desc_;
		private ObscuredInt kind_;
		private ObscuredInt data_;
		/// <summary>
		/// GoodID and GoodNum are two separate lists, and nothing here keeps their lengths equal.
		/// The properties hand out the stored instances.
		/// </summary>
		private List<int> goodId_;
		private List<int> goodNum_;
		private ObscuredInt sortFlag_ = 0;

		public int ID { 
			get { return (int)id_; } 
			set { id_ = value; } 
		}
		public string Name { 
			get { return name_; } 
			set { name_ = value; }
		}
		public string Desc { 
			get { return desc_; } 
			set { desc_ = value; } 
		}
		public int Kind { 
			get { return (int)kind_; } 
			set { kind_ = value; }
		}
		public int Data { 
			get { return (int)data_; } 
			set { data_ = value; } 
		}
		public List<int> GoodID { 
			get { return goodId_; } 
			set { goodId_ = value; } 
		}
		public List<int> GoodNum { 
			get { return goodNum_; } 
			set { goodNum_ = value; } 
		}
		public int SortFlag { 
			get { return (int)sortFlag_; } 
			set { sortFlag_ = value; } 
		}
	}

}
