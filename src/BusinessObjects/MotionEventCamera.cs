/*
 * Collects the motion cells reported for one camera, keyed by row and column, in an untyped
 * ArrayList of EventMotionBlockData. AddMotionBlockData stores copies and silently drops any cell
 * whose row and column already exist. The MotionBlockData setter replaces the whole list with the
 * given instances and does no such check. XMLStringInternal writes the camera number and id, then
 * each block's full XML, or one empty placeholder element when there are no blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("MOTIONEVENTCAMERA")]
    [DataContract]
    public class MotionEventCamera : BelriMexXMLBase
    {
        int _cameraNumber = 0;
        int _cameraIDonHVR = 0;
        ArrayList _motionBlocks = null;

        #region CONSTRUCTORS

        public MotionEventCamera() {}
        public MotionEventCamera(MotionEventCamera copyMe) {
            CameraNumber = copyMe.CameraNumber;
            CameraIDOnHVR = copyMe.CameraIDOnHVR;
            // Blocks pass through AddMotionBlockData, so the copy holds new block objects and
            // keeps only the first block for each row and column.
            this._motionBlocks = new ArrayList();
            foreach (EventMotionBlockData motBlock in copyMe.MotionBlockData)
                AddMotionBlockData(motBlock);
        }

        #endregion

        #region FUNCTIONS

        /// <summary>
        /// The first block for a row and column wins, whatever its CellID or HasMotion. For
        /// example, adding (row 1, col 2, motion) and then (row 1, col 2, no motion) keeps only the
        /// first.
        /// </summary>
        public void AddMotionBlockData(EventMotionBlockData block)
        {
            if (this._motionBlocks == null)
                this._motionBlocks = new ArrayList();
            // only add row col blocks that do not exist
            if (!MotionBlockExists(block.MotionRow, block.MotionCol))
                this._motionBlocks.Add(new EventMotionBlockData(block));
        }

        /// <summary>
        /// A linear scan over every stored block, so the time taken grows with the number of cells.
        /// </summary>
        public bool MotionBlockExists(int row, int col)
        {
            if(this._motionBlocks==null)
                this._motionBlocks = new ArrayList();
            if (this._motionBlocks.Count > 0)
            {
                foreach (EventMotionBlockData block in this._motionBlocks)
                    if (block.MotionCol == col && block.MotionRow == row)
                        return true;
            }
            return false;
        }

        #endregion

        #region PROPERTIES
        
        [XmlElement("CAMNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CameraNumber
        {
            get { return _cameraNumber; }
            set { _cameraNumber = value; }
        }

        [DataMember]
        [XmlElement("CAMID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CameraIDOnHVR {
            get { return _cameraIDonHVR; }
            set { _cameraIDonHVR = value; }
        }

        [XmlElement("EVENTMOTIONBLOCKDATA")]
        [DataMember]
        public EventMotionBlockData[] MotionBlockData
        {
            get
            {
                if(_motionBlocks==null) _motionBlocks = new ArrayList();
                EventMotionBlockData[] result = new EventMotionBlockData[_motionBlocks.Count];
                // CopyTo fills a new typed array on each call, so changing the array does not
                // change the list.
                _motionBlocks.CopyTo(result);
                return result;
            }
            set
            {
                // A null array leaves the current blocks in place.
                if (value == null) return;
                if (_motionBlocks == null)
                    _motionBlocks = new ArrayList();
                else
                    _motionBlocks.Clear();

                // Blocks are stored as given, not copied or de-duplicated, so an incoming array
                // with repeated row and column pairs keeps them all.
                foreach (EventMotionBlockData block in value)
                    _motionBlocks.Add(block);
            }
        }

        #endregion

        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "MotionEventCamera"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal {
            get {
                string result = "";
                // Begins with the camera fields and does not include base.XMLStringInternal.
                result += this.CameraNumberXML + this.CameraIDOnHVRXML;
                if(_motionBlocks != null && _motionBlocks.Count > 0){
                    // Each block adds its complete XMLString, not just its inner fields.
                    foreach (EventMotionBlockData motBlock in this.MotionBlockData)
                        result += motBlock.XMLString;
                }
                else
                    result += "<EventMotionBlockData />";
                return result;
            }
        }
		
        #endregion	

        #region XML FIELDS

        private string CameraIDOnHVRXML
        {
            get { return "<CamID>" + CameraIDOnHVR.ToString() + "</CamID>"; }
        }

        private string CameraNumberXML
        {
            get { return "<CamNum>" + CameraNumber.ToString() + "</CamNum>"; }
        }

        #endregion

    }
}
