using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace BelriMex.SmartCamHvr.Client.Data
{
   /// <summary>
   /// there is an association in the database of the motion camera config id and the 100% camera id.
   /// is history, all of the configuration settings and be stored under any one of these camera ids;
   /// but, the GUID associated with the camera(of any id value), points to only one motion block.  and
   /// all motions event notifications are stored in the database with the base camera id, not the 
   /// camera id the configuration was found in (they may be different). 
   /// </summary>
   [Serializable]
   public class MotionBlockEventConfiguration : HasEventActionSchedule
   {
      private string _eventName = "";

      /// <summary>
      /// this property is used to give motion blocks a name;  note that
      /// the property of the motion block stored in the camera class has no name
      /// and no description; and it is included here too.
      /// </summary>
      public string EventName
      {
         get { return _eventName; }
         // Trimmed on set. A null value throws.
         set { _eventName = value.Trim(); }
      }

      private bool _enabled = true;

      /// <summary>
      /// disable this motion block if you have no event action to reference it
      /// </summary>
      public bool Enabled
      {
         get { return _enabled; }
         set { _enabled = value; }
      }

      private string _desc = "";
      /// <summary>
      /// only used in configuration setup
      /// </summary>
      public string Description
      {
         get { return _desc; }
         set { _desc = value.Trim(); }
      }

      /// <summary>
      /// for motion runtime checks of the realarm value
      /// </summary>
      [XmlIgnore]
      public DateTime RealarmTimerStartTime
      {
         get;
         set;
      }

      /// <summary>
      /// after a first event starts, another event will be triggered (and stored)
      /// after the this number of seconds elapse, even if the motion is on going.
      /// MANUAL: Number of seconds after the initial motion event starts until the camera stream capture of the motion 
      /// event resets.  After this setting matures, if there is still motion, the capture will start again for this long.
      /// If the capture is still motion triggered, the capture will have restarted without the 
      /// pre-alarm seconds of video.
      /// </summary>
      public int RealarmSeconds
      {
         get;
         set;
      }

      /// <summary>
      /// (ignored in version 1) this property sets the blueiris handshake property for the minimum
      /// number of motion detector triggers required to start a motion sequence.
      /// </summary>
      public int MinMotionBlocks
      {
         get;
         set;
      }

      /// <summary>
      /// (ignored in version 1) this property sets the blueiris handshake property for the maximum
      /// number of motion detector triggers required to start a motion sequence.  The number
      /// of motion triggers is only counted when they appear within the predefined <see cref="EventMotionBlock">motion blocks</see>.
      /// </summary>
      public int MaxMotionBlocks
      {
         get;
         set;
      }

      /// <summary>
      /// a common motion event configuration can be duplicated to many different cameras.
      /// When doing this, each guid has to be unique
      /// </summary>
      private string _myGUID = "";

      /// <summary>
      /// output: a unique guid indentifies this motion block with other storage mechanisms;
      /// CAPITAL LETTERS WILL BE FORCED !!
      /// should always be filled in with a EnumAndGui.EventMotionGuid value when writing this class to xml.
      /// </summary>
      public string EventTriggerMotionGuid
      {
         // Upper-cased so it can match EventTrigger.EventTriggerMotionGUID, which is forced to
         // upper case too.
         set
         {
            this._myGUID = value.Trim().ToUpper();
         }
         get
         {
            return this._myGUID;
         }
      }

      /// <summary>
      /// List of all the applicable motion blocks; best to copy it in
      /// </summary>
      private List<EventMotionBlock> _myBlocks = new List<EventMotionBlock>();

      public List<EventMotionBlock> EventMotionBlocks
      {
         get
         {
            return this._myBlocks;
         }
         // The setter copies each block into the existing list instead of keeping the caller's
         // list, so later edits to the source never show up here. A null value throws on the loop.
         set
         {
            // make a true copy of the motion blcks
            if (this._myBlocks == null)
            {
               this._myBlocks = new List<EventMotionBlock>();
            }
            // The list is cleared before copying. Passing this object's own list would leave it
            // empty, because the loop would then walk a list that was just cleared.
            this._myBlocks.Clear();
            foreach (EventMotionBlock mb in value)
            {
               this._myBlocks.Add(new EventMotionBlock(mb));
            }
         }
      }

      public override bool ScheduleIsOn(DateTime checkDate)
      {
         return base.ScheduleIsOn(checkDate);
      }

      /// <summary>
      /// removes the first block matching the arguments
      /// </summary>
      /// <param name="CellID">
      /// 0, 1, 2: maps to a common grid cell number
      /// </param>
      /// <param name="Row">0, 1, 2: maps to a common grid cell number</param>
      /// <param name="Col">0, 1, 2: maps to a common grid cell number</param>
      public void RemoveMotionBlock(int CellID, int Row, int Col)
      {
         EventMotionBlock cell = null;
         if (this._myBlocks != null)
         {                        // != null
            try
            {
               // Find with a null-safe predicate does not normally throw. Any exception is
               // swallowed and nothing is removed.
               cell = this._myBlocks.Find(b => b.IsEqual(CellID, Row, Col));
            }
            catch (Exception)
            {
               ;
            }

            // Only the first match is removed. Duplicates cannot normally exist because
            // AddMotionBlock refuses them.
            if (cell != null)   // != null
            {
               this._myBlocks.Remove(cell);
            }                 // != null
         }                    // != null
      }

      /// <summary>
      /// removes all <see cref="EventMotionBlock">EventMotionBlocks</see> from this collection
      /// </summary>
      public void RemoveAllMotionBlock()
      {
         // Replaces the list rather than clearing it, so a list already handed out by the getter
         // keeps its old blocks.
         this._myBlocks = new List<EventMotionBlock>();
      }

      /// <summary>
      /// adds one block to <see cref="EventMotionBlock">EventMotionBlocks</see> if the Block does not already exist.
      /// </summary>
      /// <param name="eb"></param>
      public void AddMotionBlock(EventMotionBlock eb)
      {
         if (this._myBlocks == null)
         {
            this._myBlocks = new List<EventMotionBlock>();
         }
         EventMotionBlock ebExists = null;
         try
         {
            // Duplicates are matched on CellID, row and column together. The block is stored by
            // reference, not copied.
            ebExists = this._myBlocks.Find(b => b.IsEqual(eb));
         }
         catch (Exception)
         {
            ebExists = null;
         }
         if (ebExists == null)
         {
            this._myBlocks.Add(eb);
         }
      }

      /// <summary>
      ///  determines is the specified motion event block already exists in the <see cref="EventMotionBlock">EventMotionBlocks</see> list
      /// </summary>
      /// <param name="eb"></param>
      /// <returns></returns>
      public bool MotionBlockExists(EventMotionBlock eb)
      {
         if (this._myBlocks != null)
         {
            try
            {
               EventMotionBlock ebExists = this._myBlocks.Find(b => b.IsEqual(eb));
               if (ebExists == null)
               {
                  return false;
               }
               return true;
            }
            catch (Exception)
            {
               ;
            }
         }
         return false;
      }

      /// <summary>
      /// determines is the specified motion event block already exists in the <see cref="EventMotionBlock">EventMotionBlocks</see> list
      /// </summary>
      /// <param name="CellID"></param>
      /// <param name="Row"></param>
      /// <param name="Col"></param>
      /// <returns></returns>
      public bool MotionBlockExists(int CellID, int Row, int Col)
      {
         if (this._myBlocks != null)
         {
            try
            {
               EventMotionBlock ebExists = this._myBlocks.Find(b => b.IsEqual(CellID, Row, Col));

               if (ebExists == null)
               {
                  return false;
               }
               return true;
            }
            catch (Exception)
            {
               ;
            }
         }
         return false;
      }

      /// <summary>
      /// checks the validity of <see cref="MotionBlockEventConfiguration.EventTriggerMotionGuid">EventTriggerMotionGuid</see> value;
      /// becomes a valid GUID if it contains only one compatible hex value.  for example, 11111111-0000-0000-0000-000000000000 is a valid GUID.
      /// A guid value of 11110000-0000-0000-0000-000000000000 is also a valid guid;
      /// this function tests;
      /// this then tests the generated guid against the <see cref="MotionBlockEventConfiguration.EventTriggerMotionGuid">EventTriggerMotionGuid</see> value;
      /// it must match in all cases, including letter case.
      /// exceptions are ignored; always returns false.
      /// </summary>
      /// <returns>
      /// </returns>
      public bool GuidIsOK()
      {
         if (this._myGUID.Trim() != "")
         {
            try
            {
               Guid testGuid = new Guid(this._myGUID);
               // The string must be exactly the canonical form Guid.ToString gives, upper-cased.
               // Braces or a missing-hyphen format fail even when they parse.
               if (testGuid.ToString().ToUpper() == this.EventTriggerMotionGuid)
               {
                  return true;
               }
            }
            catch (Exception)
            {
               ;
            }
         }
         return false;
      }

      /// <summary>
      /// a constructor to make an exact copy of a <see cref="MotionBlockEventConfiguration">MotionBlockConfig</see> object
      /// </summary>
      /// <param name="copyMe"></param>
      public MotionBlockEventConfiguration(MotionBlockEventConfiguration copyMe)
         : base(copyMe)
      {
         this.Description = copyMe.Description;
         this.EventName = copyMe.EventName;
         this.EventTriggerMotionGuid = copyMe.EventTriggerMotionGuid;
         // Goes through the copying setter, so the blocks are deep-copied. RealarmTimerStartTime
         // is not copied.
         this.EventMotionBlocks = copyMe.EventMotionBlocks;
         this.Enabled = copyMe.Enabled;
         this.RealarmSeconds = copyMe.RealarmSeconds;
         this.MinMotionBlocks = copyMe.MinMotionBlocks;
         this.MaxMotionBlocks = copyMe.MaxMotionBlocks;
      }

      /// <summary>
      /// an empty contructor is requred by xml serializer
      /// </summary>
      public MotionBlockEventConfiguration()
      { }

      public override void ScheduleSave(EventActionSchedule ScheduleToSave)
      {
         base.ScheduleSave(ScheduleToSave);
      }

      public override void ScheduleRemove(EventActionSchedule ScheduleToRemove)
      {
         base.ScheduleRemove(ScheduleToRemove);
      }
   }
}
