/*
 * Records one motion grid cell: its id, row, column and a motion flag. The flag is kept as a bool
 * but goes into XML as 0 or 1 through HasMotionInt, while the bool-typed HasMotion itself is
 * skipped by XmlSerializer. XMLStringInternal builds the same four fields by hand after the base
 * fields, so both serialization paths carry the same data.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("EVENTMOTIONBLOCKDATA")]
    public class EventMotionBlockData : BelriMexXMLBase
    {
        bool _hasMotion = false;
        int _row = 0;
        int _col = 0;
        int _id = 0;

        public EventMotionBlockData() {}
        /// <summary>
        /// Arguments come in cell, row, col order, which differs from the order the copy
        /// constructor and the XML use.
        /// </summary>
        public EventMotionBlockData(int cell, int row, int col, bool hasmotion)
        {
            HasMotion = hasmotion;
            CellID = cell;
            MotionRow = row;
            MotionCol = col;
        }

        /// <summary>
        /// Deep copy constructor
        /// </summary>
        /// <param name="copyMe"></param>
        public EventMotionBlockData(EventMotionBlockData copyMe) {
            // All four fields are value types, so the copy shares nothing with the source.
            this.MotionCol = copyMe.MotionCol;
            this.MotionRow = copyMe.MotionRow;
            this.HasMotion = copyMe.HasMotion;
            this.CellID = copyMe.CellID;
        }

        [XmlElement("CELLID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CellID {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        [XmlElement("MOTIONROW", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MotionRow {
            get { return _row; }
            set { _row = value; }
        }

        [XmlElement("MOTIONCOL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int MotionCol {
            get { return _col; }
            set { _col = value; }
        }

        /// <summary>
        /// This is the serialized form of the motion flag.
        /// </summary>
        [XmlElement("HASMOTION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int HasMotionInt {
            get { return _hasMotion ? 1 : 0; }
            // Any nonzero value counts as motion. For example, setting 5 stores true, and the
            // getter then returns 1, so the original number is not kept.
            set { _hasMotion = value == 0 ? false : true; }
        }

        /// <summary>
        /// Do not serialize
        /// </summary>
        [XmlIgnore]
        public bool HasMotion {
            get { return _hasMotion; }
            set { _hasMotion = value; }
        }

        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag {
            get { return "EventMotionBlockData"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal {
            get {
                string result = "";
                result += base.XMLStringInternal;
                // Fields are written as CellID, MotionRow, MotionCol, HasMotion. HasMotion goes
                // out as its 0/1 integer, not as true/false.
                result += CellIDXML + MotionRowXML + MotionColXML + HasMotionIntXML;
                return result;
            }
        }

        #endregion	

        #region XML FIELDS

        private string HasMotionIntXML {
            get { return "<HasMotion>" + HasMotionInt.ToString() + "</HasMotion>"; }
        }

        private string MotionColXML {
            get { return "<MotionCol>" + MotionCol.ToString() + "</MotionCol>"; }
        }

        private string MotionRowXML {
            get { return "<MotionRow>" + MotionRow.ToString() + "</MotionRow>"; }
        }

        private string CellIDXML {
            get { return "<CellID>" + CellID.ToString() + "</CellID>"; }
        }

        #endregion


    }
}
