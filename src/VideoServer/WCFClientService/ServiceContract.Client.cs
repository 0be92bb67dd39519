/*
 * Defines the sessionful WCF contract a video server exposes for frames, live streams, audio,
 * metadata, exports, events and site information. It also defines the IRemoteVideo callback
 * contract, whose operations let the server push frames, raw data, export bytes and progress to
 * the client over the same session. A binding that supports sessions and callbacks is therefore
 * required. IInvestigationExporter is an ordinary in-process interface for running an export for
 * one callback client.
 */
using System.Collections.Generic;
using System.ServiceModel;
using BelriMex.VideoServer.WCFClientService.DataObjects;
using System.Drawing;
using System;

namespace BelriMex.VideoServer.WCFClientService {

	/// <summary>
	/// NOTE :
	/// THERE IS A SIMILAR INTERFACE ON THE CENTRAL SERVER :
	/// KEEP THEM UP TO DATE
	/// </summary>
	[ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IRemoteVideo))]
	public interface IVideoServer 
	{
		[OperationContract]
		string GetFrameAt(int cameraId, DateTime imageDate, int width);

		[OperationContract]
		string GetAllFrames(int cameraId, DateTime startDate, DateTime endDate, int imageWidth);

		[OperationContract]
		RawFrame GetLiveFrameForWeb(int cameraId, int? width);

		[OperationContract]
		string GetMetaData(int cameraId, DateTime startDate, DateTime endDate);

		/// <summary>
		/// filetime is an Int64 timestamp, unlike the DateTime arguments of the other frame calls.
		/// GetRawFrames takes a list of such values and returns a list of RawFrame.
		/// </summary>
		[OperationContract]
		RawFrame GetRawFrame(int cameraId, Int64 filetime, bool remote);

		[OperationContract]
		List<RawFrame> GetRawFrames(int cameraId, List<Int64> filetimes, bool remote);

		[OperationContract]
		byte[] GetAudio(int cameraId, DateTime startDate, DateTime endDate);

		/// <summary>
		/// FaultContract lets the service return a typed AccessDeniedException fault, which the
		/// client can catch as FaultException&lt;AccessDeniedException&gt;. The credentials are
		/// passed as operation arguments.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(AccessDeniedException))]
		List<Camera> GetDvrCameras(string username, string password);

		[OperationContract]
		[FaultContract(typeof(AccessDeniedException))]
		List<CameraGroup> GetDvrCameraGroups(string username, string password);

		/// <summary>
		/// One-way, so the client does not wait for a reply and gets no result or service-side
		/// fault back. It cannot tell from this call whether streaming started, unlike with the
		/// bool-returning local variant below.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void StartRemoteLiveVideoStream(int cameraId, string username, string password, int width);

		[OperationContract]
		bool StartLocalLiveVideoStream(int cameraId, string username, string password, int width, bool useUncompressed);

		[OperationContract(IsOneWay = true)]
		void StartRemoteLiveVideo2ndStream(int cameraId, string username, string password, int width, bool useSecondStream);

		[OperationContract]
		bool StartLocalLiveVideo2ndStream(int cameraId, string username, string password, int width, bool useUncompressed, bool useSecondStream);

		/// <summary>
		/// Takes no camera id or credentials, so which stream stops can only come from state kept
		/// for the session.
		/// </summary>
		[OperationContract]
		void StopLiveVideoStream();

		[OperationContract]
		string GetHeaderNarrativeTemplateXML();

		[OperationContract]
		bool SaveHeaderNarrativeTemplateXML(string xml);

		[OperationContract]
		bool ArchiveVideo(int cameraId, DateTime start, DateTime end);

		[OperationContract]
		List<VcaWcf> GetVcaMetaData(int cameraId, long start, long end);

		[OperationContract]
		SiteInfoWcf GetSiteInfo();

		[OperationContract]
		bool IsAdminUser(string username, string password);

		[OperationContract]
		bool IsAlive();

		[OperationContract]
		Int64 EstimateExportSize(int cameraId, DateTime start, DateTime end);

		/// <summary>
		/// The reply carries no data. The callback contract's DownloadExportFileBytes and
		/// DownloadExportProgress are the channel the contract provides for sending export output
		/// back. CancelExport takes no arguments.
		/// </summary>
		[OperationContract]
		void ExportVideoWMV(IEnumerable<int> cameraIds, DateTime startDate, DateTime endDate, int width, int height, int fps);

		[OperationContract]
		void ExportVideoH264(IEnumerable<int> cameraIds, DateTime startDate, DateTime endDate, int width, int height, int fps);

		[OperationContract]
		void CancelExport();

		[OperationContract]
		List<Int64> SmartSearch(int cameraID, DateTime Start, DateTime End,Rectangle imageSize, Rectangle searchRectangle);

		[OperationContract]
		string GetFileData(string server_address, DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID, bool ArchivedOnly, bool SingleCamera);

		[OperationContract]
		List<CameraEventWcf> GetAllEvents(DateTime Start, DateTime End);

        [OperationContract]
		string GetTimeZoneId();

	}

	/// <summary>
	/// Callback contract implemented by the client. It mixes one-way operations with request-reply
	/// ones such as SendFrame, whose server-side call blocks until the client's handler returns.
	/// </summary>
	[ServiceContract]
	public interface IRemoteVideo
	{
		// IMP :If you are changing anything here, make sure you also do a similar thing in 
		// the RemoteVideo service on the central server

        [OperationContract(IsOneWay = true)]
        void SendConfigData(byte[] configData, int cameraStreamType);

		[OperationContract]
		void SendFrame(RawFrame frame);

		[OperationContract(IsOneWay = true)]
		void CameraSignalMissing();

		[OperationContract]
		void SendRawData(byte[] message);

		[OperationContract]
		void DownloadExportFileBytes(byte[] data);

		[OperationContract]
		void DownloadExportProgress(ushort percentComplete);
	}

	/// <summary>
	/// Carries no WCF attributes, so it is a plain .NET interface used inside the process rather
	/// than a service contract.
	/// </summary>
	public interface IInvestigationExporter
	{
		/// <summary>
		/// Handlers receive two strings, a bool and the IRemoteVideo client the export was started
		/// for, so a result can be routed back to that client.
		/// </summary>
		event Action<string, string, bool, IRemoteVideo> AviMP4ExportedFiles;

		/// <summary>
		/// The IRemoteVideo argument is the callback client to report to. width and height arrive
		/// combined as a Size, and the h264 flag mirrors the split between ExportVideoWMV and
		/// ExportVideoH264.
		/// </summary>
		void Export(IEnumerable<int> cameras, DateTime utcStartDate, DateTime utcEndDate, Size resolution, int frameRate, bool h264, IRemoteVideo client);
	}
}

namespace SmartCamHvr.Remoting.WcfService {

    /// <summary>
    /// Use this event type for any WCF event that does NOT use
    /// the standard (object source, EventArgs e) signature
    /// </summary>
    public delegate void SendWcfMessageEventHandler(object sender, byte[] message);
}
