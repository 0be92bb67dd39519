/*
 * Records one camera's place in a group by camera ID and position, plus an optional PTZ preset.
 * The preset is either a preset number or a set of X, Y and Z values. Unset values are kept as
 * sentinels: -1 for the ID, position and preset number, and int.MinValue for each coordinate.
 * PTZPresetDefined and PTZPresetFishEye test these sentinels instead of keeping separate flags, so
 * every setter and constructor must keep them intact.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
   [Serializable]
   public class CameraInGroup
   {
      /// <summary>
      /// -1 means no camera assigned yet; the parameterless constructor leaves it that way.
      /// </summary>
      private int _cameraID = -1;
      private int _positionInGroup = -1;

      private int _ptzPresetNumber = -1;
      /// <summary>
      /// int.MinValue marks a coordinate as unset; PTZPresetFishEye needs all three coordinates to
      /// differ from it.
      /// </summary>
      private int _ptzPresetX = int.MinValue;
      private int _ptzPresetY = int.MinValue;
      private int _ptzPresetZ = int.MinValue;
      /// <summary>
      /// Only read and written through PTZPresetsWillBeSaved; PTZPresetClear does not reset it, and
      /// the copy constructor does not copy it, so a copy starts with false.
      /// </summary>
      private bool _ptzPresetSaved = false;

      /// <summary>
      /// Resets the number and all three coordinates to their sentinels, after which
      /// PTZPresetDefined returns false. This is the only way here to put the number back to -1,
      /// because the PTZPresetNumber setter ignores negative values.
      /// </summary>
      public void PTZPresetClear()
      {
         this._ptzPresetNumber = -1;
         this._ptzPresetX = int.MinValue;
         this._ptzPresetY = int.MinValue;
         this._ptzPresetZ = int.MinValue;
      }

      public bool PTZPresetsWillBeSaved
      {
         set
         {
            this._ptzPresetSaved = value;
         }
         get
         {
            return this._ptzPresetSaved;
         }
      }

      /// <summary>
      /// True for a preset number of 0 or more; otherwise it falls back to the coordinate check.
      /// For example, number -1 with X=10, Y=20, Z=30 still counts as defined.
      /// </summary>
      public bool PTZPresetDefined()
      {
         if (this._ptzPresetNumber > -1)
         {
            return true;
         }
         return this.PTZPresetFishEye();
      }
      /// <summary>
      /// Returns false as soon as any coordinate is still int.MinValue, so setting only X and Y
      /// leaves this false.
      /// </summary>
      public bool PTZPresetFishEye()
      {
         if (this._ptzPresetX == Int32.MinValue)
         {
            return false;
         }
         if (this._ptzPresetY == Int32.MinValue)
         {
            return false;
         }
         if (this._ptzPresetZ == Int32.MinValue)
         {
            return false;
         }
         return true;
      }

      public int PTZPresetNumber
      {
         get
         {
            return this._ptzPresetNumber;
         }
         set
         {
            // Negative values are dropped rather than stored: setting 5 and then -1 leaves 5.
            if (value > -1)
            {
               this._ptzPresetNumber = value;
            }
         }
      }

      public int PTZPresetX
      {
         get
         {
            return this._ptzPresetX;
         }
         set
         {
            this._ptzPresetX = value;
         }
      }
      public int PTZPresetY
      {
         get
         {
            return this._ptzPresetY;
         }
         set
         {
            this._ptzPresetY = value;
         }
      }
      public int PTZPresetZ
      {
         get
         {
            return this._ptzPresetZ;
         }
         set
         {
            this._ptzPresetZ = value;
         }
      }
      /// <summary>
      /// Sets the three coordinates together and leaves the preset number as it is.
      /// </summary>
      public void PTZPresetXYZ(int X, int Y, int Z)
      {
         this._ptzPresetX = X;
         this._ptzPresetY = Y;
         this._ptzPresetZ = Z;
      }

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
      public int PositionInGroup
      {
         set
         {
            this._positionInGroup = value;
         }
         get
         {
            return this._positionInGroup;
         }
      }

      public CameraInGroup()
      { }
      public CameraInGroup(int cameraID, int Position)
      {
         this._cameraID = cameraID;
         this._positionInGroup = Position;
      }
      public CameraInGroup(Camera Cam, int Position)
      {
         this._cameraID = Cam.ID;
         this._positionInGroup = Position;
      }
      /// <summary>
      /// Stores presetnumber directly, without the property setter's check for negative values.
      /// </summary>
      public CameraInGroup(Camera Cam, int Position, int presetnumber)
      {
         this._cameraID = Cam.ID;
         this._positionInGroup = Position;
         this._ptzPresetNumber = presetnumber;
      }
      public CameraInGroup(Camera Cam, int Positon, int X, int Y, int Z)
      {
         this._cameraID = Cam.ID;
         this._positionInGroup = Positon;
         this._ptzPresetX = X;
         this._ptzPresetY = Y;
         this._ptzPresetZ = Z;
      }
      public CameraInGroup(int cameraid, int Position, int presetnumber)
      {
         this._cameraID = cameraid;
         this._positionInGroup = Position;
         this._ptzPresetNumber = presetnumber;
      }
      public CameraInGroup(int cameraid, int Position, int X, int Y, int Z)
      {
         this._cameraID = cameraid;
         this._positionInGroup = Position;
         this._ptzPresetX = X;
         this._ptzPresetY = Y;
         this._ptzPresetZ = Z;
      }
      /// <summary>
      /// The preset number is copied only when the source has a preset defined, and the coordinates
      /// only when all three are set. A source with coordinates but no number therefore passes
      /// along its -1 unchanged.
      /// </summary>
      public CameraInGroup(CameraInGroup CopyMe)
      {
         this.CameraID = CopyMe.CameraID;
         this.PositionInGroup = CopyMe.PositionInGroup;
         if (CopyMe.PTZPresetDefined())
         {
            this._ptzPresetNumber = CopyMe.PTZPresetNumber;
            if (CopyMe.PTZPresetFishEye())
            {
               this.PTZPresetXYZ(CopyMe.PTZPresetX, CopyMe.PTZPresetY, CopyMe.PTZPresetZ);
            }
         }
      }
   }
}
