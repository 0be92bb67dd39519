/*
 * Holds a group of camera models: its ID, description, utility text, enabled, analog and certified
 * flags, and a list of CameraModel entries. The copy constructor and the list setter both fill the
 * list with new CameraModel copies, so the entries passed in are not shared with this object. The
 * getter, however, hands out the live list.
 */
using System;
using System.Collections.Generic;
namespace BelriMex.SmartCamHvr.Client.Data
{
	/// <summary>
	/// Summary description for CameraModels.
	/// </summary>
	/// 
	[Serializable()]
	public class CameraModels
	{
		#region

		/// <summary>
		/// Default
		/// </summary>
		public CameraModels()
		{
			// Both constructors create the list. The CameraModel setter depends on this, because
			// it adds to the list rather than assigning a new one.
			m_CameraModel = new List<CameraModel>();
		}

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="obj"></param>
		public CameraModels(CameraModels obj)
		{
			m_ID = obj.ID;
			m_Description = obj.Description;
			m_Utility = obj.Utility;
			m_Enabled = obj.Enabled;
			m_Analog = obj.Analog;
			m_Certified = obj.Certified;

			m_CameraModel = new List<CameraModel>();
			foreach(CameraModel model in obj.CameraModel)
			{
				m_CameraModel.Add(new CameraModel(model));
			}
		}
		#endregion
		#region -> GETTER and SETTER <-

		public int ID
		{
			get{return m_ID;}
			set{m_ID = value;}
		}

		public String Description
		{
			get{return m_Description;}
			set{m_Description = value;}
		}

		public List<CameraModel> CameraModel
		{
			get{return m_CameraModel;}
			// Adds copies to the current list instead of replacing it. Example: setting a
			// two-model list on a group that already holds three leaves five entries. A null value
			// throws when the loop starts.
			set
			{
				foreach(CameraModel model in value)
				{
					m_CameraModel.Add(new CameraModel(model));
				}
			}
		}

		public String Utility
		{
			get{return m_Utility;}
			set{m_Utility = value;}
		}

		public bool Enabled
		{
			get{return m_Enabled;}
			set{m_Enabled = value;}
		}

		public bool Analog
		{
			get{return m_Analog;}
			set{m_Analog = value;}
		}

		public bool Certified
		{
			get{return m_Certified;}
			set{m_Certified = value;}
		}

		#endregion
		#region -> private data <-
		private int m_ID;
		private String m_Description;
		private String m_Utility;
		private List <CameraModel> m_CameraModel;
		private bool m_Enabled;
		private bool m_Analog;
		private bool m_Certified;
		#endregion
	}
}
