using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
   /// <summary>
   /// The point-of-sale part of an EventTrigger: an event type plus an optional key name and key
   /// value.
   /// </summary>
   [Serializable]
   public class EventTriggerPOS
   {
      private POSEventType _posEventType = null;

      /// <summary>
      /// the Point of Sale Event Type enumeration
      /// </summary>
      public POSEventType PointOfSaleEventType
      {
         set
         {
            this._posEventType = value;
         }
         get
         {
            return this._posEventType;
         }
      }

      private string _keyname = "";

      /// <summary>
      /// if the eventType can refer to a keyname, its contained here.
      /// </summary>
      public string KeyName
      {
         set
         {
            // Trimmed on set. A null value throws.
            this._keyname = value.Trim();
         }
         get
         {
            return this._keyname;
         }
      }

      private string _keyval = "";

      /// <summary>
      /// if the eventType can have a value, its here - like event type PresetSelect, the value is the preset nmber
      /// to be set.
      /// </summary>
      public string KeyValue
      {
         set
         {
            this._keyval = value.Trim();
         }
         get
         {
            return this._keyval;
         }
      }

      public bool IsEqualTo(EventTriggerPOS checkMe)
      {
         // The event type ID, the key name and the key value are compared.
         if (checkMe == null)
         {
            return false;
         }
         if (this._posEventType?.POSEventTypeID != checkMe._posEventType?.POSEventTypeID)
         {
            return false;
         }
         if (this.KeyName != checkMe.KeyName)
         {
            return false;
         }
         if (this.KeyValue != checkMe.KeyValue)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// an empty contructor for the XmlSerializer
      /// </summary>
      public EventTriggerPOS()
      { }
      /// <summary>
      /// the constructor initializes the postype
      /// </summary>
      public EventTriggerPOS(POSEventType poset)
      {
         this._posEventType = new POSEventType(poset);
      }
      public EventTriggerPOS(EventTriggerPOS copyMe)
      {
         this.KeyName = copyMe.KeyName;
         this.KeyValue = copyMe.KeyValue;
         // A source with a null event type is passed to the POSEventType copy constructor. Whether
         // that accepts null depends on that class.
         this.PointOfSaleEventType = new POSEventType(copyMe.PointOfSaleEventType);
      }
   }
}
