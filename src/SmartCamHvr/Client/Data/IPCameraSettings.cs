/*
 * Holds the network address, port and login name and password for one IP camera, with a copy
 * constructor and a constructor that sets all four values. Until set, the strings are null and the
 * port is 0. The setters store values as given.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
   [Serializable]
   public class IPCameraSettings
   {
      private string m_ipAddress = null;
      private uint m_port = 0;
      private string m_userName = null;
      private string m_password = null;

      public IPCameraSettings()
      {
      }

      /// <summary>
      /// Copies all four fields; the two objects then refer to the same string instances.
      /// </summary>
      public IPCameraSettings(IPCameraSettings obj)
      {
         m_ipAddress = obj.m_ipAddress;
         m_port = obj.m_port;
         m_userName = obj.m_userName;
         m_password = obj.m_password;
      }

      public IPCameraSettings(string ipAddress, uint port, string userName, string password)
      {
         m_ipAddress = ipAddress;
         m_port = port;
         m_userName = userName;
         m_password = password;
      }

      public string IPAddress
      {
         get { return m_ipAddress; }
         set { m_ipAddress = value; }
      }

      public uint Port
      {
         get { return m_port; }
         set { m_port = value; }
      }

      public string UserName
      {
         get { return m_userName; }
         set { m_userName = value; }
      }

      public string Password
      {
         get { return m_password; }
         set { m_password = value; }
      }
   }
}
