/*
 * Adapts a WCF video-server proxy to the program's remote video interface. OpenLiveStream records
 * the requested camera, width and frame-rate settings and asks the proxy held in liveVideo to
 * start streaming, and CloseLiveStream closes that proxy and clears it. Stream data comes back
 * through the IRemoteVideo callbacks: SendRawData and CameraSignalMissing re-raise the bytes or
 * the loss of signal as events for subscribers.
 */
using System;

using BelriMex.VideoServer.WCFClientService;
using BelriMex.VideoServer.WCFClientService.DataObjects;
using System.ServiceModel;

namespace SmartCamHvr.Remoting.WcfService
{
    /// <summary>
    /// WCF stream
    /// </summary>
    public class WcfLiveVideo : IRemoteVideo
    {
        /// <summary>
        /// Backing delegate for RawDataArrivedEvent. The explicit add and remove accessors let
        /// SendRawData null-check and invoke it directly.
        /// </summary>
        private SendWcfMessageEventHandler m_RawDataArrivedEvent;
        public event SendWcfMessageEventHandler RawDataArrivedEvent
        {
            add{  m_RawDataArrivedEvent+= value; }
            remove{  m_RawDataArrivedEvent-= value; }
        }

        private EventHandler m_CameraSignalMissingEvent;
        public event EventHandler CameraSignalMissingEvent
        {
            add{  m_CameraSignalMissingEvent+= value; }
            remove{  m_CameraSignalMissingEvent-= value; }
        }

        #region ILiveVideo Members

        public int? MaxFrameRate
        {
            get;
            set;
        }

        public int RenderWidth
        {
            get;
            set;
        }

        #endregion

        private IVideoServer liveVideo;
        private string WcfString;

        public void Connect(string ServerIPAddress)
        {
        }

        private void Initialize()
        {
        }

        

        private void FrameAccess_Faulted(object sender, EventArgs e)
        {
        }

        int CameraID;
        bool UseSecondStream = false;
        /// <summary>
        /// Returns true only when a start call returns without throwing. Every exception from
        /// either start call is swallowed and reported as false. The settings are stored before the
        /// attempt, so they hold the new values even when it fails.
        /// </summary>
        public bool OpenLiveStream(int cameraId, int width, int? maxFPS, string username, string password,   bool useSecondStream)
        {
            CameraID = cameraId;
            this.MaxFrameRate = maxFPS;
            this.RenderWidth = width;
            
            this.UseSecondStream = useSecondStream;

            bool returnVal = false;
            try
            {
                // The two-stream start is tried first. A server without that operation answers
                // with ActionNotSupportedException, and the older call is used instead, which
                // takes no useSecondStream flag.
                try
                {
                    liveVideo.StartRemoteLiveVideo2ndStream(cameraId, username, password, width, useSecondStream);
                }
                catch (ActionNotSupportedException)
                {
                    liveVideo.StartRemoteLiveVideoStream(cameraId, username, password, width);
                }

                returnVal = true;
            }
            catch (Exception)
            {
            }

            return returnVal;
        }

        public void CloseLiveStream()
        {
            if (this.liveVideo == null)
                return;

            // Close waits up to 10 seconds. Any exception, including a timeout, is ignored so the
            // field is still cleared below.
            try
            {
                (this.liveVideo as ICommunicationObject).Close(TimeSpan.FromSeconds(10.0d));
            }
            catch (Exception)
            {
            }

            // Clearing the proxy makes repeat calls return at the null check.
            this.liveVideo = null;
        }

        #region IRemoteVideo Members

        /// <summary>
        /// Servers by calling render control to signal data missing.  THe data missing typically indicates that a
        ///  register write to the camera failed so stream is terminated.
        /// </summary>
        public void CameraSignalMissing()
        {
            // Skipped when there are no subscribers, since invoking a null delegate would throw.
            if (this.m_CameraSignalMissingEvent != null)
                this.m_CameraSignalMissingEvent(this, new EventArgs());
        }

        public void SendConfigData(byte[] configData, int cameraStreamType)
        {
        }

        public void SendFrame(RawFrame frame) 
        {
        }

        public void SendRawData(byte[] message)
        {
            // Skipped when there are no subscribers, since invoking a null delegate would throw.
            if (this.m_RawDataArrivedEvent != null)
            {
                //send event
                this.m_RawDataArrivedEvent( this, message);
            }
        }

        #endregion


        public void DownloadExportFileBytes(byte[] data)
        {
        }

        public void DownloadExportProgress(ushort percentComplete)
        {
        }

      
    }
}
