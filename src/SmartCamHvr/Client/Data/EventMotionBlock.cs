using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
   /// <summary>
   ///  This serializable class models a rectangle (in pixel values) of the camera video frame.  a motion block matches 10%.
   /// </summary>
   [Serializable]
   public class EventMotionBlock
   {
      /// <summary>
      /// 1-10 lower row values are on the top of the displayed video frame;
      /// upper row values are on the bottom of the displayed video frame.
      /// </summary>
      private int _row = 0;
      /// <summary>
      /// 1-12 lower col values are on the left side of the displayed frame;  
      /// upper col values are on the right side of the displayed frame;
      /// </summary>
      private int _col = 0;
      /// <summary>
      /// identifies the cell of this motion block within the <see cref="MotionBlockEventConfiguration"/> collection
      /// </summary>
      private int _id = 0;

      /// <summary>
      /// CellID property of the motion block
      /// </summary>
      public int CellID
      {
         set
         {
            this._id = value;
         }
         get
         {
            return this._id;
         }
      }

      /// <summary>
      /// MotionRow property of the motion block
      /// </summary>
      public int MotionRow
      {
         set
         {
            this._row = value;
         }
         get
         {
            return this._row;
         }
      }

      /// <summary>
      /// MotionCol property of the motion block
      /// </summary>
      public int MotionCol
      {
         set
         {
            this._col = value;
         }
         get
         {
            return this._col;
         }
      }

      /// <summary>
      /// A null testBlock throws.
      /// </summary>
      public bool IsEqual(EventMotionBlock testBlock)
      {
         if (this.CellID != testBlock.CellID)
         {
            return false;
         }

         if (this.MotionRow != testBlock.MotionRow)
         {
            return false;
         }

         if (this.MotionCol != testBlock.MotionCol)
         {
            return false;
         }

         return true;
      }

      public bool IsEqual(int cell_id, int row, int col)
      {
         if (this.CellID != cell_id)
         {
            return false;
         }

         if (this.MotionRow != row)
         {
            return false;
         }

         if (this.MotionCol != col)
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// a constructor that makes a copy of the incoming <see cref="EventMotionBlock">MotionBlock</see> object
      /// </summary>
      /// <param name="copyMe"></param>
      public EventMotionBlock(EventMotionBlock copyMe)
      {
         // Assigns all three fields, so IsEqual holds between the copy and its source.
         this.CellID = copyMe.CellID;
         this.MotionCol = copyMe.MotionCol;
         this.MotionRow = copyMe.MotionRow;
      }

      /// <summary>
      /// an explicit empty constructor is required by the xml serializer
      /// </summary>
      public EventMotionBlock()
      { }

   }
}
