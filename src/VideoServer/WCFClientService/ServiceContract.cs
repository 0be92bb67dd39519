/*
 * Declares the WCF contracts for a central-server ping and for data-mining queries over camera
 * data: path counts, stop counts, dwell, queue and wait times, customer presence, heat maps,
 * drill-downs, and storage of report templates and reports. IDataMining is the synchronous shape
 * of the service. IDataMiningClient carries the same contract name, so a client proxy can call the
 * same operations through Begin/End asynchronous pairs. Query time bounds are Int64 values, while
 * heat maps take lists of DateRange. CancelQuery is a separate request, so cancelling means
 * sending a second call while the first is outstanding.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ServiceModel;
using BelriMex.Utility;
using BelriMex.DataMining.WCFClientService.DataObjects;

namespace BelriMex.VideoServer.WCFClientService
{
	/// <summary>
	/// Name fixes the contract name used on the wire, independent of the .NET interface name.
	/// </summary>
	[ServiceContract(Name = "ICentralServer")]
	public interface ICentralServer
	{
		/// <summary>
		/// Takes nothing and returns a string, so it can serve as a light reachability check before
		/// heavier calls.
		/// </summary>
		[OperationContract]
		string Ping();
	}

	/// <summary>
	/// NOTE :
	/// THERE IS A SIMILAR INTERFACE ON THE CENTRAL SERVER
	/// KEEP THEM IN SYNC!! 
	/// </summary>
	[ServiceContract(Name = "IDataMining")]
	public interface IDataMining
	{
		/// <summary>
		/// source and target are System.Drawing.Rectangle values, copied by serialization. The
		/// caller gets a list of Int64 values rather than a number and must count or inspect it
		/// itself.
		/// </summary>
		[OperationContract]
		List<Int64> GetPathCountObjects(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target);

		/// <summary>
		/// The three path-count operations share their leading parameters. Each adds one trailing
		/// filter to the previous signature: first mustStartInSource, then a list of Rectangle
		/// filters.
		/// </summary>
		[OperationContract]
		List<Int64> GetPathCountObjectsWithRestriction(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target,
					bool mustStartInSource);

		/// <summary>
		/// For filters, an empty list and a null list are distinct on the wire, and the contract
		/// does not say how each is treated.
		/// </summary>
		[OperationContract]
		List<Int64> GetPathCountObjectsWithFilter(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target,
					bool mustStartInSource, List<Rectangle> filters);

		/// <summary>
		/// GetStopCount returns an int, while GetStopCountObjects, with identical parameters,
		/// returns a list of Int64. minFrames and minPercentMoved are passed through unchanged.
		/// </summary>
		[OperationContract]
		int GetStopCount(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, int minFrames, double minPercentMoved);

		[OperationContract]
		List<Int64> GetStopCountObjects(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, int minFrames, double minPercentMoved);

		/// <summary>
		/// buckets is sent in and a List&lt;DwellBucket&gt; comes back. WCF serializes arguments
		/// one way only, so changes the service makes to the incoming list reach the caller only
		/// through the return value.
		/// </summary>
		[OperationContract]
		List<DwellBucket> GetDwellTime(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, List<DwellBucket> buckets);

		/// <summary>
		/// Adds innerSource to GetDwellTime. GetAverageTimeInAreaInnerBox, GetLineQueue and
		/// GetCustomerWaitTimes take the same extra Rectangle.
		/// </summary>
		[OperationContract]
		List<DwellBucket> GetDwellTimeWithInnerBox(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle innerSource, List<DwellBucket> buckets);

		/// <summary>
		/// Returns ObjectTimeInBox items instead of buckets. minSeconds and trackUniqueOnly are
		/// passed through unchanged.
		/// </summary>
		[OperationContract]
		List<ObjectTimeInBox> GetSplitTimeInArea(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle innerSource, int minSeconds, bool trackUniqueOnly);

		[OperationContract]
		List<Int64> GetAdvancedPathObjects(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target, int minDwellTime, bool countExits);

		/// <summary>
		/// useIntersectionMethod is only carried by the contract; the calculation it selects lives
		/// in the service.
		/// </summary>
		[OperationContract]
		List<ObjectTimeReturnValue> GetAverageTimeInArea(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, int minDwellTime, bool useIntersectionMethod);

		[OperationContract]
		List<ObjectTimeReturnValue> GetAverageTimeInAreaInnerBox(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, Rectangle innerSource, int minDwellTime, bool useIntersectionMethod);

		/// <summary>
		/// Parameter order differs here: minDwellSeconds comes before target, while in
		/// GetAverageTimeInArea minDwellTime follows the rectangles. Positional callers must match
		/// each signature exactly.
		/// </summary>
		[OperationContract]
		List<DwellBucket> GetLineQueue(int cameraId, Int64 startDate, Int64 endDate, int minDwellSeconds, Rectangle target, Rectangle innerSource, List<DwellBucket> buckets);

		/// <summary>
		/// Same shape as GetLineQueue except that minDwellSeconds is dropped and a third Rectangle,
		/// compareSource, follows innerSource.
		/// </summary>
		[OperationContract]
		List<DwellBucket> GetCustomerWaitTimes(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, Rectangle innerSource, Rectangle compareSource, List<DwellBucket> buckets);

		/// <summary>
		/// The input list and the result are both List&lt;PosDataShell&gt;, so the answer comes
		/// back per element as PosDataShell items rather than as a single bool.
		/// </summary>
		[OperationContract]
		List<PosDataShell> IsCustomerPresent(int cameraId, List<PosDataShell> transactionIds, Rectangle source);

		/// <summary>
		/// Same shape as IsCustomerPresent, but a byte array replaces the source Rectangle. The
		/// layout of aMotionBlocks is not defined by this contract.
		/// </summary>
		[OperationContract]
		List<PosDataShell> IsCustomerPresentNonAnalytics(int cameraId, List<PosDataShell> transactionIds, byte[] aMotionBlocks);

		/// <summary>
		/// Heat maps take a List&lt;DateRange&gt; instead of one Int64 start/end pair, so several
		/// separate periods go into one request. imageSize is a Rectangle rather than a Size.
		/// </summary>
		[OperationContract]
		HeatMapReturnValue GetHeatMap(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime);
        /// <summary>
        /// numberOfSectionsInColorKey is passed through. All four heat-map operations return
        /// HeatMapReturnValue.
        /// </summary>
        [OperationContract]
        HeatMapReturnValue GetHeatMapWithPercentages(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime, int numberOfSectionsInColorKey);
        [OperationContract]
		HeatMapReturnValue GetHeatMapWithTarget(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime, Rectangle target);

		[OperationContract]
		HeatMapReturnValue GetPathHeatMap(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime);

		/// <summary>
		/// objectId has the same Int64 type as the values returned by the path and stop queries.
		/// The WithTime overload below adds Int64 bounds, and both return a DateRange.
		/// </summary>
		[OperationContract]
		DateRange DwellTimeDrillDown(int cameraId, Int64 objectId);

		[OperationContract]
		DateRange DwellTimeDrillDownWithTime(int cameraId, Int64 objectId, Int64 startDate, Int64 endDate);

		/// <summary>
		/// Takes no query identifier, so the service decides which query is stopped. The bool reply
		/// is its only outcome.
		/// </summary>
		[OperationContract]
		bool CancelQuery();

		/// <summary>
		/// Templates and reports share the DataMiningReport type but are listed, saved and deleted
		/// through separate operations, each deletion keyed by Guid.
		/// </summary>
		[OperationContract]
		List<DataMiningReport> GetDataMiningTemplates();

		[OperationContract]
		List<DataMiningReport> GetDataMiningReports();

		/// <summary>
		/// Save operations take whole lists and return nothing, so a failure reaches the caller
		/// only as a fault.
		/// </summary>
		[OperationContract]
		void SaveDataMiningTemplates(List<DataMiningReport> templates);

		[OperationContract]
		void SaveDataMiningReports(List<DataMiningReport> reports);

		[OperationContract]
		void DeleteDataMiningTemplate(Guid id);

		[OperationContract]
		void DeleteDataMiningReport(Guid id);

		/// <summary>
		/// Takes and returns nothing, but it is request-reply rather than one-way, so the client
		/// still waits for it to finish.
		/// </summary>
		[OperationContract]
		void CheckReportsDirectory();

		/// <summary>
		/// This gets the raw snapshot for a camera
		/// </summary>
		[OperationContract]
		byte[] GetMetaDataSnapshotImage(int cameraId, DateTime date);
    }

	/// <summary>
	/// Uses the same contract Name as IDataMining, so a proxy built on this interface addresses the
	/// same contract. Each BeginX/EndX pair maps to the operation named X.
	/// </summary>
	[ServiceContract(Name = "IDataMining")]
	public interface IDataMiningClient
	{
		/// <summary>
		/// To call asynchronously, pass BeginX a callback and userState, then pass the returned
		/// IAsyncResult to EndX to get the result or the service's fault. EndX carries no
		/// OperationContract because WCF pairs it with BeginX by name.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetPathCountObjects(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target, AsyncCallback callback, object userState);
		/// <summary>
		/// Calling this before the operation completes blocks until the reply arrives.
		/// </summary>
		List<Int64> EndGetPathCountObjects(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetPathCountObjectsWithRestriction(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target,
				bool mustStartInSource, AsyncCallback callback, object userState);
		List<Int64> EndGetPathCountObjectsWithRestriction(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetPathCountObjectsWithFilter(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target,
				bool mustStartInSource, List<Rectangle> filters, AsyncCallback callback, object userState);
		List<Int64> EndGetPathCountObjectsWithFilter(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetStopCountObjects(int cameraId, Int64 startDate, Int64 endDate, Rectangle target,
				int minFrames, double minPercentMoved, AsyncCallback callback, object userState);
		List<Int64> EndGetStopCountObjects(System.IAsyncResult asyncResult);

		/// <summary>
		/// Adds trackUniqueOnly after minPercentMoved to the GetStopCountObjects parameters.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetStopCountObjectsAdvanced(int cameraId, Int64 startDate, Int64 endDate, Rectangle target,
				int minFrames, double minPercentMoved, bool trackUniqueOnly, AsyncCallback callback, object userState);
		List<Int64> EndGetStopCountObjectsAdvanced(System.IAsyncResult asyncResult);

		/// <summary>
		/// The filled buckets arrive only through EndGetDwellTime; the list passed to Begin is not
		/// updated.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetDwellTime(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, List<DwellBucket> buckets, AsyncCallback callback, object userState);
		List<DwellBucket> EndGetDwellTime(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetDwellTimeWithInnerBox(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle innerSource, List<DwellBucket> buckets, AsyncCallback callback, object userState);
		List<DwellBucket> EndGetDwellTimeWithInnerBox(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetSplitTimeInArea(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle innerSource, int minSeconds, bool trackUniqueOnly, AsyncCallback callback, object userState);
		List<ObjectTimeInBox> EndGetSplitTimeInArea(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetAdvancedPathObjects(int cameraId, Int64 startDate, Int64 endDate, Rectangle source, Rectangle target, int minDwellTime, bool countExits, AsyncCallback callback, object userState);
		List<Int64> EndGetAdvancedPathObjects(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetAverageTimeInArea(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, int minDwellTime, bool useIntersectionMethod, AsyncCallback callback, object userState);
		List<ObjectTimeReturnValue> EndGetAverageTimeInArea(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetAverageTimeInAreaInnerBox(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, Rectangle innerSource, int minDwellTime, bool useIntersectionMethod, AsyncCallback callback, object userState);
		List<ObjectTimeReturnValue> EndGetAverageTimeInAreaInnerBox(System.IAsyncResult asyncResult);

		/// <summary>
		/// Keeps the synchronous order, with minDwellSeconds before target.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetLineQueue(int cameraId, Int64 startDate, Int64 endDate, int minDwellSeconds, Rectangle target, Rectangle innerSource, List<DwellBucket> buckets, AsyncCallback callback, object userState);
		List<DwellBucket> EndGetLineQueue(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetCustomerWaitTimes(int cameraId, Int64 startDate, Int64 endDate, Rectangle target, Rectangle innerSource, Rectangle compareSource, List<DwellBucket> buckets, AsyncCallback callback, object userState);
		List<DwellBucket> EndGetCustomerWaitTimes(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginIsCustomerPresent(int cameraId, List<PosDataShell> transactionIds, Rectangle source, AsyncCallback callback, object userState);
		List<PosDataShell> EndIsCustomerPresent(System.IAsyncResult asyncResult);

		/// <summary>
		/// The heat-map Begin methods keep the List&lt;DateRange&gt; argument of their synchronous
		/// versions, followed by the callback and userState.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetHeatMap(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime, AsyncCallback callback, object userState);
		HeatMapReturnValue EndGetHeatMap(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetHeatMapWithPercentages(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime, int numberOfSectionsInColorKey, AsyncCallback callback, object userState);
		HeatMapReturnValue EndGetHeatMapWithPercentages(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetHeatMapWithTarget(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime, Rectangle target, AsyncCallback callback, object userState);
		HeatMapReturnValue EndGetHeatMapWithTarget(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginGetPathHeatMap(int cameraId, List<DateRange> dates, Rectangle imageSize, int minDwellTime, AsyncCallback callback, object userState);
		HeatMapReturnValue EndGetPathHeatMap(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginDwellTimeDrillDown(int cameraId, Int64 objectId, AsyncCallback callback, object userState);
		DateRange EndDwellTimeDrillDown(System.IAsyncResult asyncResult);

		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginDwellTimeDrillDownWithTime(int cameraId, Int64 objectId, Int64 startDate, Int64 endDate, AsyncCallback callback, object userState);
		DateRange EndDwellTimeDrillDownWithTime(System.IAsyncResult asyncResult);

		/// <summary>
		/// Because it is asynchronous, the client can issue this while another Begin call is still
		/// pending. Whether the service handles it concurrently depends on the service's
		/// configuration.
		/// </summary>
		[OperationContract(AsyncPattern = true)]
		System.IAsyncResult BeginCancelQuery(AsyncCallback callback, object userState);
		/// <summary>
		/// Returns the bool reply of CancelQuery.
		/// </summary>
		bool EndCancelQuery(System.IAsyncResult asyncResult);
	}
}
