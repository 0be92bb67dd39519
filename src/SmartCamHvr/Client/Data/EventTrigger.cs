using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BelriMex.SmartCamHvr.Client.Data
{
   /// <summary>
   /// Serializable settings record for one trigger. Copy it with the copy constructor, which also
   /// duplicates the point-of-sale part, and compare it with IsEqualTo.
   /// </summary>
   [Serializable]
   public class EventTrigger
   {
      private string _myGUID = "";

      /// <summary>
      /// unique event trigger identifier; fill in with a guideline (aka Globally Unique Identifier);
      /// CAPITAL LETTERS WILL BE FORCED !!
      /// </summary>
      public string EventTriggerID
      {
         set
         {
            // The stored value is trimmed and upper-cased, so IDs read back always compare
            // case-sensitively as upper case. A null value throws here.
            this._myGUID = value.Trim().ToUpper();
         }
         get
         {
            return this._myGUID;
         }
      }

      private string _esID = "";

      /// <summary>
      /// Zero is the default, so a trigger whose order was never set cannot be told apart from one
      /// placed first.
      /// </summary>
      private short _seqOrder = 0;      // a zero sequence order me be a problem
      /// <summary>
      /// the relative order of this event trigger within a series
      /// </summary>
      public short SequenceOrder
      {
         set
         {
            this._seqOrder = value;
         }
         get
         {
            return this._seqOrder;
         }
      }

      /// <summary>
      /// -1 means no camera was chosen. HasACamera and CameraIDisValid only accept IDs above zero.
      /// </summary>
      private int _cameraID = -1;
      private bool _allCameras = false;

      /// <summary>
      /// select one or more cameras from the <see cref="IPCameraBlock"/> collection
      /// </summary>
      public bool AllCameras
      {
         set
         {
            this._allCameras = value;
         }
         get
         {
            return this._allCameras;
         }
      }

      /// <summary>
      /// the CameraID of a camera selected from the <see cref="IPCameraBlock">list</see>.
      /// </summary>
      public int CameraID
      {
         set
         {
            this._cameraID = value;
         }
         get
         {
            return this._cameraID;
         }
      }

      /// <summary>
      /// -1 means no trigger channel. HasATrigger accepts zero and above.
      /// </summary>
      private int _triggerID = -1;

      /// <summary>
      /// this is the USB channel that the external controller inputs connect to.
      /// </summary>
      public int TriggerID
      {
         set
         {
            this._triggerID = value;
         }
         get
         {
            return this._triggerID;
         }
      }

      private string _eventTriggerMotionGUID = "";

      /// <summary>
      /// a guideline pointing to a <see cref="EventMotionBlock"/> definition.
      /// </summary>
      public string EventTriggerMotionGUID
      {
         set
         {
            // Upper-cased the same way as EventTriggerID, so it matches motion configurations
            // whose GUIDs are also forced to upper case.
            this._eventTriggerMotionGUID = value.Trim().ToUpper();
         }
         get
         {
            return this._eventTriggerMotionGUID;
         }
      }

      private short _debounce = 0;

      /// <summary>
      /// set 'off' time between external Trigger events.
      /// </summary>
      public short DebounceSeconds
      {
         set
         {
            // Zero and negative values are dropped silently, so the delay can be raised but never
            // set back to zero through this property.
            if (value > 0)
            {
               this._debounce = value;
            }
         }
         get
         {
            return this._debounce;
         }
      }

      private string _typeEnum = "";

      /// <summary>
      /// this class identifies the TriggerTypeEnum as a type string
      /// </summary>
      public string TypeEnumString
      {
         set
         {
            this._typeEnum = value.Trim();
         }
         get
         {
            return this._typeEnum;
         }
      }

      #region exclusive property and methods
      private bool _isEnabled = true;

      /// <summary>
      /// enable or disable this block.  By default, it's on.
      /// </summary>
      public bool IsEnabled
      {
         get { return _isEnabled; }
         set { _isEnabled = value; }
      }

      private EventTriggerPOS _etPOS = null;

      /// <summary>
      /// returns the Point of Sale Event Properties if this action type is TrxEvent
      /// </summary>
      public EventTriggerPOS PointOfSaleTrigger
      {
         get
         {
            return this._etPOS;
         }
         set
         {
            this._etPOS = value;
         }
      }

      /// <summary>
      /// Most server streaming capture processes are triggered by an event and 
      /// the activation period of the capture is controlled by a motion detection block proerty. 
      /// But the motion block collection sometimes gets saved/exported from one server to another 
      /// and their GUIDs may get replaced with a new GUIDs.  the old guid values are stored
      /// with the CameraIDs. This function looks up the old camera id and if found, the new 
      /// camera id is inserted and the old camera id is overwriten.
      /// </summary>
      /// <param name="Old_New_CameraIDs">
      /// a list of old and camera ids.  The list is based on old and new camera data record id values.
      /// </param>
      public void CameraIDSwap(Dictionary<int, int> Old_New_CameraIDs)
      {
         // Unset (-1) or zero IDs are left as they are. A mapping to a non-positive new ID is also
         // ignored, so the old ID stays.
         if (this.CameraID > 0)
         {
            int newCamID = -1;
            if (Old_New_CameraIDs.TryGetValue(this.CameraID, out newCamID))
            {
               if (newCamID > 0)
               {
                  this.CameraID = newCamID;
               }
            }
         }
      }
      #endregion

      #region helper methods
      /// <summary>
      /// checks the validity of <see cref="EventTrigger.EventTriggerID">EventTriggerID</see> value
      /// becomes a valid GUID if it contains only one compatible hex value.  for example, 11111111-0000-0000-0000-000000000000 is a valid GUID.
      /// A guid value of 11110000-0000-0000-0000-000000000000 is also a valid guid
      /// This test function simply tests to see if the contents of this data block have a valid guid.
      /// </summary>
      /// <returns>
      /// </returns>
      public bool GuidIsOK()
      {
         return myUtil.GuidISOK(this._myGUID);
      }

      /// <summary>
      /// returns true if the server already has a camera with the same id;
      /// returns true if the cameraid is larger than 0.
      /// Determines if an event is for all cameras.  The <see cref="EventMotionBlock">bp</see> will be copied to each
      /// server camera that is 1) enabled and 2) does not already have a bp property for that cameraid.
      /// </summary>
      /// <param name="allCams">collection of <see cref="Camera">IPCamera</see> data definitions associated with this server instance</param>
      /// <returns></returns>
      public bool CameraIDisValid(List<Camera> allCams)
      {
         if (allCams != null)
         {
            if (this._cameraID > 0)
            {
               // Only an explicit positive ID counts. AllCameras is not considered here.
               return allCams.Exists(c => c.ID == this._cameraID);
            }
         }
         return false;
      }

      /// <summary>
      /// determines if this event trigger is on for the user selected cameraID;
      /// if AllCameras is on, then the test camera ids always pass the test
      /// </summary>
      /// <param name="CameraID"></param>
      /// <returns>true if Allcamera is true; false if CameraID is not enabled</returns>
      public bool HasCamera(int CameraID)
      {
         // AllCameras overrides CameraID, so any ID passes, including -1.
         if (this._allCameras)
         {
            return true;
         }
         return this._cameraID == CameraID;
      }

      /// <summary>
      /// determines if this <see cref="EventTrigger">event trigger</see> is on for the user selected camera;
      /// if AllCameras is on, then the test camera ids always pass the test
      /// </summary>
      /// <param name="camToTest"></param>
      /// <returns>true if Allcamera is true; false if camToTest is null</returns>
      public bool HasCamera(Camera camToTest)
      {
         if (camToTest == null)
         {
            return false;
         }
         return this.HasCamera(camToTest.ID);
      }

      public bool HasACamera()
      {
         if (this._cameraID > 0 || this._allCameras)
         {
            return true;
         }
         return false;
      }

      public bool HasATrigger()
      {
         // Zero counts as a valid channel. Only negative values mean no trigger.
         return this._triggerID >= 0;
      }

      public bool HasAEventMotionBlock()
      {
         return myUtil.GuidISOK(this._eventTriggerMotionGUID);
      }

      public bool HasPointOfSaleTrigger()
      {
         return this._etPOS != null;
      }

      public bool IsEqualTo(EventTrigger testMe)
      {
         // If either side has a valid GUID, the GUIDs alone decide equality and the other fields
         // are not compared. Like the field checks, this reads testMe, so a null argument throws.
         if (testMe.GuidIsOK() || this.GuidIsOK())
         {
            return testMe.EventTriggerID == this.EventTriggerID;
         }
         if (this.AllCameras != testMe.AllCameras)
         {
            return false;
         }
         if (this.CameraID != testMe.CameraID)
         {
            return false;
         }
         if (this.DebounceSeconds != testMe.DebounceSeconds)
         {
            return false;
         }
         if (this.EventTriggerID != testMe.EventTriggerID)
         {
            return false;
         }
         if (this.EventTriggerMotionGUID != testMe.EventTriggerMotionGUID)
         {
            return false;
         }
         if (this.SequenceOrder != testMe.SequenceOrder)
         {
            return false;
         }
         if (this.TriggerID != testMe.TriggerID)
         {
            return false;
         }
         if (this.TypeEnumString != testMe.TypeEnumString)
         {
            return false;
         }
         if (this.IsEnabled != testMe.IsEnabled)
         {
            return false;
         }
         // The point-of-sale part is checked only when this side has one. If only testMe has one,
         // the triggers still compare equal.
         if (this._etPOS != null)
         {
            if (!this._etPOS.IsEqualTo(testMe.PointOfSaleTrigger))
            {
               return false;
            }
         }
         return true;
      }
      #endregion

      public EventTrigger()
      { }

      public EventTrigger(EventTrigger copyMe)
      {
         // Assigning through the properties runs their rules again. IDs are re-trimmed and
         // re-uppercased, and a zero or negative debounce is skipped, leaving the default of 0.
         this.EventTriggerID = copyMe.EventTriggerID;
         this.SequenceOrder = copyMe.SequenceOrder;
         this.AllCameras = copyMe.AllCameras;
         this.CameraID = copyMe.CameraID;
         this.TriggerID = copyMe.TriggerID;
         this.EventTriggerMotionGUID = copyMe.EventTriggerMotionGUID;
         this.DebounceSeconds = copyMe.DebounceSeconds;
         this.TypeEnumString = copyMe.TypeEnumString;
         this.IsEnabled = copyMe.IsEnabled;
         // Deep-copies the point-of-sale part so the two triggers never share it. It stays null
         // when the source has none.
         if (copyMe.HasPointOfSaleTrigger())
         {
            this.PointOfSaleTrigger = new EventTriggerPOS(copyMe.PointOfSaleTrigger);
         }
      }
   }
}
