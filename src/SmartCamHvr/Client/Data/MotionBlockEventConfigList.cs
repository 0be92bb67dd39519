using System;
using System.Collections.Generic;

namespace BelriMex.SmartCamHvr.Client.Data
{
   /// <summary>
   /// Holds the motion configurations for one camera. Event names are kept unique, ignoring case.
   /// </summary>
   [Serializable]
   public class MotionBlockEventConfigList
   {
      private List<MotionBlockEventConfiguration> m_eventMotionBlocks = null;

      public List<MotionBlockEventConfiguration> EventMotionBlockConfigForCamera
      {
         set
         {
            if (this.m_eventMotionBlocks == null)
            {
               this.m_eventMotionBlocks = new List<MotionBlockEventConfiguration>();
            }
            this.m_eventMotionBlocks.Clear();
            // Each configuration is deep-copied. A null value throws, and so would assigning this
            // object's own list, since it is cleared first.
            foreach (MotionBlockEventConfiguration mb in value)
            {
               this.m_eventMotionBlocks.Add(new MotionBlockEventConfiguration(mb));
            }
         }
         get
         {
            return this.m_eventMotionBlocks;
         }
      }

      public bool EventBlockIsOn(EventMotionBlock eb, DateTime checkDate)
      {
         if (this.m_eventMotionBlocks != null)
         {  
            if (this.m_eventMotionBlocks.Count > 0)
            {
               try
               {
                  // With several configurations, every one containing the block is collected, and
                  // the block is on if any of their schedules is on.
                  if (this.m_eventMotionBlocks.Count > 1)
                  {
                     List<MotionBlockEventConfiguration> localList = this.m_eventMotionBlocks.FindAll(
                        m => m.MotionBlockExists(eb));
                     // FindAll never returns null, but it can return an empty list. Then
                     // localList[0] throws, the catch swallows it and the method returns false.
                     if (localList != null)
                     {
                        MotionBlockEventConfiguration mbe = null;
                        if (localList.Count > 1)
                        {
                           mbe = localList.Find(m => m.ScheduleIsOn(checkDate));
                           if (mbe != null)
                           {
                              return true;
                           }
                        }
                        else
                        {
                           return localList[0].ScheduleIsOn(checkDate);
                        }
                     }
                  }
                  else
                  {
                     // With a single configuration, it is used only if it contains the block.
                     if (this.m_eventMotionBlocks[0].MotionBlockExists(eb))
                     {
                        return this.m_eventMotionBlocks[0].ScheduleIsOn(checkDate);
                     }
                  }
               }
               catch (Exception)
               {
                  ;
               }
            }
         }

         return false;
      }

      /// <summary>
      /// determines if the <see cref="EventMotionBlock">EventMotionBlockConfig</see> collection has any members with
      /// content.
      /// </summary>
      /// <returns></returns>
      public bool HasMotionBlockEventConfigurations()
      {
         if (this.m_eventMotionBlocks != null)
         {
            if (this.m_eventMotionBlocks.Count > 0)
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// adds a <see cref="MotionBlockEventConfiguration"/> object to the collection;
      /// a missing or duplicate EventName throws an exception;
      /// if the incoming object has an EventTriggerMotionGuid equal to one already in the collection, then
      /// it replaces the member in the collection;
      /// </summary>
      /// <param name="mbConfig"></param>
      public void AddMotionBlockEventConfig(MotionBlockEventConfiguration mbConfig)
      {
         if (this.m_eventMotionBlocks == null)
         {
            this.m_eventMotionBlocks = new List<MotionBlockEventConfiguration>();
         }
         // A null EventName throws a NullReferenceException here rather than this message.
         if (mbConfig.EventName.Trim() == "")
         {
            throw new Exception("Missing Event Name");
         }
         // Names are compared trimmed and case-insensitively, so "Door" and " door" count as
         // duplicates.
         MotionBlockEventConfiguration mbeExists = this.GetMotionBlockEventConfig(mbConfig.EventName);

         if (mbeExists != null && !(mbConfig.GuidIsOK() && mbeExists == this.GetMotionBlockEventConfig(new Guid(mbConfig.EventTriggerMotionGuid))))
         {
            throw new Exception("Duplicate event name: " + mbConfig.EventName);
         }
         // An item with the same GUID and the same name is not a duplicate; it is replaced below.
         if (mbConfig.GuidIsOK())
         {  // check that there is a valid guid value
            Guid eGuid = new Guid(mbConfig.EventTriggerMotionGuid);
            mbeExists = this.GetMotionBlockEventConfig(eGuid);
            if (mbeExists != null)
            {  // called for the same event guid name
               this.RemoveMotionBlockEventConfiguration(eGuid);
            }
         }
         // Stored by reference, not copied.
         this.m_eventMotionBlocks.Add(mbConfig);
      }

      public bool EventNameExists(string EventName)
      {
         MotionBlockEventConfiguration mbeExists = this.GetMotionBlockEventConfig(EventName);
         if (mbeExists == null)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// returns a specific item matching the EventName value, or null if it is not found
      /// </summary>
      /// <param name="EventName"></param>
      /// <returns></returns>
      public MotionBlockEventConfiguration GetMotionBlockEventConfig(string EventName)
      {
         MotionBlockEventConfiguration mbConfig = null;
         if (this.m_eventMotionBlocks != null)
         {
            // The stored name is lower-cased but not trimmed. Stored names are already trimmed by
            // the EventName setter.
            mbConfig = this.m_eventMotionBlocks.Find(mbconfig => (mbconfig.EventName.ToLower() == EventName.Trim().ToLower()));
         }
         return mbConfig;
      }

      /// <summary>
      /// returns a specific item matching the EventTriggerMotionGuid value, or null if it is not found
      /// </summary>
      /// <param name="eventTriggerMotionGUID"></param>
      /// <returns></returns>
      public MotionBlockEventConfiguration GetMotionBlockEventConfig(Guid eventTriggerMotionGUID)
      {
         MotionBlockEventConfiguration mbConfig = null;
         if (this.m_eventMotionBlocks != null)
         {
            mbConfig = this.m_eventMotionBlocks.Find(mbconfig =>
               (mbconfig.EventTriggerMotionGuid.ToUpper() == eventTriggerMotionGUID.ToString().ToUpper()));
         }
         return mbConfig;
      }

      /// <summary>
      /// removes any item matching the EventName value; does nothing if the item is not found.
      /// </summary>
      /// <param name="EventName"></param>
      public void RemoveMotionBlockEventConfiguration(string EventName)
      {
         MotionBlockEventConfiguration mbConfig = this.GetMotionBlockEventConfig(EventName);
         if (mbConfig != null)
         {
            this.m_eventMotionBlocks.Remove(mbConfig);
         }
      }

      /// <summary>
      /// removes any item matching the EventTriggerMotionGuid value; does nothing if the item is not found.
      /// </summary>
      /// <param name="eventTriggerMotionGUID"></param>
      public void RemoveMotionBlockEventConfiguration(Guid eventTriggerMotionGUID)
      {
         MotionBlockEventConfiguration mbConfig = this.GetMotionBlockEventConfig(eventTriggerMotionGUID);
         if (mbConfig != null)
         {
            this.m_eventMotionBlocks.Remove(mbConfig);
         }
      }

      /// <summary>
      /// implements a Copy constructor
      /// </summary>
      /// <param name="copyMe"></param>
      public MotionBlockEventConfigList(MotionBlockEventConfigList copyMe)
      {
         // A null source list leaves this list null, not empty.
         if (copyMe.EventMotionBlockConfigForCamera != null)
         {
            this.EventMotionBlockConfigForCamera = copyMe.EventMotionBlockConfigForCamera;
         }
      }

      /// <summary>
      /// builds the list one item at a time, starting with a blank list.
      /// </summary>
      public MotionBlockEventConfigList()
      {
      }
   }
}
