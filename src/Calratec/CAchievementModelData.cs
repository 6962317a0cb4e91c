/*
 * Holds one achievement record. Its numeric fields are kept as ObscuredInt and exposed as int
 * properties, which convert implicitly on each get and set. The name, the description and the
 * argument list are plain references that the properties pass straight through.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;

namespace Calratec
{
	public class CAchievementModelData
	{
		private ObscuredInt id_;
		private string name_;
		private string desc_;
		private ObscuredInt type_;
		private ObscuredInt kind_;
		private ObscuredInt level_;
		/// <summary>
		/// The getter hands out this same list instance, so a caller that adds to it changes this
		/// record.
		/// </summary>
		private List<int> argument_;
		private ObscuredInt rewardkind_;
		private ObscuredInt jewel_;
		/// <summary>
		/// Starts at 0 until a caller assigns it.
		/// </summary>
		private ObscuredInt sortFlag_ = 0;

		public int ID 
		{ 
			get { return id_; } 
			set { id_ = value; } 
		}
		
		public string Name 
		{
			get { return name_; } 
			set { name_ = value; } 
		}
		
		public string Desc 
		{ 
			get { return desc_; } 
			set { desc_ = value; } 
		}

		public int Type 
		{ 
			get { return type_; } 
			set { type_ = value; } 
		}

		public int Kind 
		{ 
			get { return kind_; } 
			set { kind_ = value; } 
		}

		public int Level 
		{ 
			get { return level_; } 
			set { level_ = value; } 
		}
		
		public List<int> Argument
		{ 
			get { return argument_; } 
			set { argument_ = value; } 
		}
		
		public int RewardKind 
		{ 
			get { return rewardkind_; } 
			set { rewardkind_ = value; } 
		}

		public int Jewel 
		{ 
			get { return jewel_; } 
			set { jewel_ = value; } 
		}

		public int SortFlag 
		{ 
			get { return sortFlag_; } 
			set { sortFlag_ = value; } 
		}
	}
}
