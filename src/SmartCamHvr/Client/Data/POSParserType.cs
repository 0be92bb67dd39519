/*
 * Describes a point-of-sale parser by name, with a flag saying whether it runs in real time. The
 * copy constructor copies both values.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
   [Serializable]
   public class POSParserType
   {
      private string _parserName = "";

      public string ParserName
      {
         set
         {
            // Stored as given, without trimming, so a null value is kept as null.
            this._parserName = value;
         }
         get
         {
            return this._parserName;
         }
      }

      private bool _isRealTime = false;

      public bool IsRealTime
      {
         set
         {
            this._isRealTime = value;
         }
         get
         {
            return this._isRealTime;
         }
      }

      /// <summary>
      /// a constructor to create a new default object
      /// </summary>
      public POSParserType()
      { }

      /// <summary>
      /// Copies both values through the properties.
      /// </summary>
      public POSParserType(POSParserType copyMe)
      {
         this.IsRealTime = copyMe.IsRealTime;
         this.ParserName = copyMe.ParserName;
      }

   }
}
