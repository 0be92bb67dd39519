/*
 * Holds one camera's capture settings as plain values with no checks: PTZ values, enabled state,
 * pre and post alarm and motion values, frame rate, quality, frame size, board and channel IDs,
 * key-frame frequency, audio, analytics, rotation and a list of PTZ presets. Every property is a
 * direct get and set of its field. The copy constructor and the value constructors are the only
 * places that fill several fields at once.
 */
using System;
using System.Collections.Generic;

namespace BelriMex.SmartCamHvr.Client.Data
{
   [Serializable]
   public class CameraSettings
   {
      private short m_ptz = 0;
      private short m_ptzid = 0;
      private bool m_enabled = false;
      private short m_preAlarm = 0;
      private short m_postAlarm = 0;
      private short m_preMotion = 0;
      private short m_postMotion = 0;
      /// <summary>
      /// Null until set; FrameRate and FrameSize are strings, so callers must handle a null result.
      /// </summary>
      private string m_frameRate = null;
      private short m_quality = 0;
      private string m_frameSize = null;
      private int m_boardID = 0;
      private int m_channelID = 0;
      private short m_keyFrameFrequency = 0;
      private short m_Audio = 0;
      private bool m_Analytics = false;
      private int m_RotateType = 0;
      /// <summary>
      /// Neither value constructor sets this, so it stays null unless assigned through PTZPresets
      /// or the copy constructor.
      /// </summary>
      private List<CameraPTZPresets> m_PTZPresets = null;

      public CameraSettings()
      {
      }

      /// <summary>
      /// Copies every field from obj. The PTZ preset list is shared, not duplicated, so adding to
      /// or removing from it through either object changes both.
      /// </summary>
      public CameraSettings(CameraSettings obj)
      {
         m_ptz = obj.m_ptz;
         m_ptzid = obj.m_ptzid;
         m_enabled = obj.m_enabled;
         m_preAlarm = obj.m_preAlarm;
         m_postAlarm = obj.m_postAlarm;
         m_preMotion = obj.m_preMotion;
         m_postMotion = obj.m_postMotion;
         m_frameRate = obj.m_frameRate;
         m_quality = obj.m_quality;
         m_frameSize = obj.m_frameSize;
         m_boardID = obj.m_boardID;
         m_channelID = obj.m_channelID;
         m_keyFrameFrequency = obj.m_keyFrameFrequency;
         m_Audio = obj.m_Audio;
         m_Analytics = obj.m_Analytics;
         m_RotateType = obj.RotateType;
         if (obj.PTZPresets != null)
         {
            m_PTZPresets = obj.PTZPresets;
         }
      }

      /// <summary>
      /// Leaves RotateType at 0 and PTZPresets at null; use the overload that follows to set the
      /// rotation as well.
      /// </summary>
      public CameraSettings(short ptz, short ptzid, bool enabled, short preAlarm, short postAlarm, short preMotion,
         short postMotion, string frameRate, short quality, string frameSize, int boardID, int channelID,
         short keyFrameFrequency, short audio, bool analytics)
      {
         m_ptz = ptz;
         m_ptzid = ptzid;
         m_enabled = enabled;
         m_preAlarm = preAlarm;
         m_postAlarm = postAlarm;
         m_preMotion = preMotion;
         m_postMotion = postMotion;
         m_frameRate = frameRate;
         m_quality = quality;
         m_frameSize = frameSize;
         m_boardID = boardID;
         m_channelID = channelID;
         m_keyFrameFrequency = keyFrameFrequency;
         m_Audio = audio;
         m_Analytics = analytics;
      }

      /// <summary>
      /// Same as the constructor above, plus the rotation type.
      /// </summary>
      public CameraSettings(short ptz, short ptzid, bool enabled, short preAlarm, short postAlarm, short preMotion,
        short postMotion, string frameRate, short quality, string frameSize, int boardID, int channelID,
        short keyFrameFrequency, short audio, bool analytics, int rotatetype)
      {
         m_ptz = ptz;
         m_ptzid = ptzid;
         m_enabled = enabled;
         m_preAlarm = preAlarm;
         m_postAlarm = postAlarm;
         m_preMotion = preMotion;
         m_postMotion = postMotion;
         m_frameRate = frameRate;
         m_quality = quality;
         m_frameSize = frameSize;
         m_boardID = boardID;
         m_channelID = channelID;
         m_keyFrameFrequency = keyFrameFrequency;
         m_Audio = audio;
         m_Analytics = analytics;
         m_RotateType = rotatetype;
      }

      public short Ptz
      {
         get { return m_ptz; }
         set { m_ptz = value; }
      }

      public short PtzID
      {
         get { return m_ptzid; }
         set { m_ptzid = value; }
      }

      public bool Enabled
      {
         get { return m_enabled; }
         set { m_enabled = value; }
      }

      public short PreAlarm
      {
         get { return m_preAlarm; }
         set { m_preAlarm = value; }
      }

      public short PostAlarm
      {
         get { return m_postAlarm; }
         set { m_postAlarm = value; }
      }

      public short PreMotion
      {
         get { return m_preMotion; }
         set { m_preMotion = value; }
      }

      public short PostMotion
      {
         get { return m_postMotion; }
         set { m_postMotion = value; }
      }

      public string FrameRate
      {
         get { return m_frameRate; }
         set { m_frameRate = value; }
      }

      public short Quality
      {
         get { return m_quality; }
         set { m_quality = value; }
      }

      public string FrameSize
      {
         get { return m_frameSize; }
         set { m_frameSize = value; }
      }

      public int BoardID
      {
         get { return m_boardID; }
         set { m_boardID = value; }
      }

      public int ChannelID
      {
         get { return m_channelID; }
         set { m_channelID = value; }
      }

      public short KeyFrameFrequency
      {
         get { return m_keyFrameFrequency; }
         set { m_keyFrameFrequency = value; }
      }

      /// <summary>
      /// Returns the stored list itself, which may be null; callers modify that same instance.
      /// </summary>
      public List<CameraPTZPresets> PTZPresets
      {
         get { return m_PTZPresets; }
         set { m_PTZPresets = value; }
      }
      public short Audio
      {
         get { return m_Audio; }
         set { m_Audio = value; }
      }

      public bool Analytics
      {
         get { return m_Analytics; }
         set { m_Analytics = value; }
      }
      public int RotateType
      {
         get { return m_RotateType; }
         set { m_RotateType = value; }
      }
   }
}
