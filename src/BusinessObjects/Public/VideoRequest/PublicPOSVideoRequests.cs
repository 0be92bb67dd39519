/*
 * A generic container that serializes a list of request objects as repeated Request elements,
 * holding them in an untyped ArrayList. The Add overloads store copies made by each type's copy
 * constructor, and Requests hands them back as a T[].
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
	[DataContract]
	[XmlRoot("Requests")]
   public class PublicPOSVideoRequests
		<T>
    {
		#region Member Variables
		ArrayList _requests;
		#endregion
       
		#region XML Props
		[XmlElement("Request")]
	
		public T[] Requests
		{
			get 
			{
				if (_requests == null) _requests = new ArrayList();

				T[] retlist = new T[_requests.Count];
				// Copies every stored item into a T[], which only works when each item is a T;
				// otherwise ArrayList.CopyTo throws InvalidCastException.
				_requests.CopyTo(retlist); 
				return retlist; }
			// A null array leaves the current contents untouched; any other array replaces them.
			set 
			{ 
				// error check
				if(value==null) return;
				if (_requests == null) _requests = new ArrayList();

				_requests.Clear();
				foreach (T r in value)
					_requests.Add(r); }
		}
		#endregion
		#region Methods
		public void Add(PublicVideoRequestStatus addMe)
		{
			if (_requests == null) _requests = new ArrayList();
			_requests.Add(new PublicVideoRequestStatus(addMe));
		}
		public void Add(PublicVideoRequestStatusData addMe)
		{
			if (_requests == null) _requests = new ArrayList();
			_requests.Add(new PublicVideoRequestStatusData(addMe));
		}
		public void Add(PublicPOSVideoRequest addMe)
		{
		
			if (_requests == null) _requests = new ArrayList();
			_requests.Add(new PublicPOSVideoRequest(addMe));
		}
		public void Add(PublicPOSVideoResponse addMe)
		{
			if (_requests == null) _requests = new ArrayList();
			_requests.Add(new PublicPOSVideoResponse(addMe));
		}

		#endregion
    }
}
