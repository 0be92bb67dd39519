/*
 * Holds one camera model's ID, description and three flags (enabled, certified and dual-stream).
 * It has a constructor that copies all five values from another instance.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// Summary description for CameraModel.
    /// </summary>
    /// 
    [Serializable()]
    public class CameraModel
    {
        #region

        /// <summary>
        /// Default
        /// </summary>
        public CameraModel() { }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="obj"></param>
        public CameraModel(CameraModel obj)
        {
            // Copies each value through the source's getters. The description reference is shared,
            // but strings are immutable, so neither copy can change the other's text.
            m_ID = obj.ID;
            m_Description = obj.Description;
            m_Enabled = obj.Enabled;
            m_Certified = obj.Certified;
            m_DualStreamSupport = obj.DualStreamSupport;
        }
        #endregion
        #region -> GETTER and SETTER <-

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public String Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
       
        public bool Certified
        {
            get { return m_Certified; }
            set { m_Certified = value; }
        }

        public bool DualStreamSupport
        {
            get { return m_DualStreamSupport; }
            set { m_DualStreamSupport = value; }
        }

        #endregion
        #region -> private data <-

        private int m_ID;
        /// <summary>
        /// Null until set, because the default constructor leaves it unassigned.
        /// </summary>
        private String m_Description;
        private bool m_Enabled;
        private bool m_Certified;
        private bool m_DualStreamSupport;

        #endregion
    }
}
