/*
 * Carries the request and response Property lists of one call through DataContract serialization,
 * along with session ids, timings and content sizes. Before sending, the caller runs
 * prepareTransfer so that each Property fills its typed transfer form. After reading, the
 * OnDeserialized hook runs finishTransfer on both lists to restore the values. failed reports
 * whether an error message came back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace weldedex.brarivan.transfer
{
	/// <summary>
	/// The transfer object of one servlet call: the ordered request list (commands) and the ordered
	/// response list (queries, answered in place), plus session and timing data.
	/// </summary>
	[DataContract]
	public class Container
	{
		[DataMember]
		public List<Property> requestList { get; set; }

		[DataMember]
		public List<Property> responseList { get; set; }

		/// <summary>
		/// EmitDefaultValue=false leaves null or zero members out of the serialized form, so an
		/// absent errorMsg reads back as null and failed() returns false.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string errorMsg { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string sessionid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string ucid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string ucid64 { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public long uuid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string jvm { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public long appletExecutionTime { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public long servletExecutionTime { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public long connectDelay { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int uploadContentLength { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int downloadContentLength { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int previousDownloadContentLength { get; set; }

		public Container() : this(null, null)
		{
		}

		/// <summary>
		/// A null array gives an empty list, and a non-null one is copied into a new list.
		/// DataContractSerializer does not run constructors when reading, so after deserialization
		/// the lists hold whatever the data held.
		/// </summary>
		public Container(Property[] aRequest, Property[] aResponse)
		{
			requestList = aRequest != null ? new List<Property>(aRequest) : new List<Property>();
			responseList = aResponse != null ? new List<Property>(aResponse) : new List<Property>();
		}

		public virtual void addRequestElement(Property p)
		{
			requestList.Add(p);
		}

		/// <summary>
		/// index must lie in 0..Count, or List.Insert throws ArgumentOutOfRangeException; for
		/// example, index 3 on a two-element list throws.
		/// </summary>
		public virtual void insertRequestElement(Property p, int index)
		{
			requestList.Insert(index, p);
		}

		public virtual void clearRequestList()
		{
			requestList.Clear();
		}

		/// <summary>
		/// Appends the elements of p in their order; a null array makes AddRange throw
		/// ArgumentNullException.
		/// </summary>
		public virtual void addResponseElement(Property[] p)
		{
			responseList.AddRange(p);
		}

		/// <summary>
		/// Builds a new array on each read, so changes to the returned array do not reach
		/// responseList.
		/// </summary>
		public virtual Property[] ResponseArray
		{
			get
			{
				return responseList.ToArray();
			}
		}

		public virtual bool failed()
		{
			return errorMsg != null;
		}

		public virtual void setUCID(string aUcid, string aUcid64)
		{
			ucid = aUcid;
			ucid64 = aUcid64;
		}

		/// <summary>
		/// Puts Param and Value of each element into their typed transfer form (Property.paramT/valueT).
		/// </summary>
		public virtual void prepareTransfer()
		{
			prepareTransfer(requestList);
			prepareTransfer(responseList);
		}

		/// <summary>
		/// Null entries are skipped, so a list may contain nulls without failing here.
		/// </summary>
		private static void prepareTransfer(List<Property> list)
		{
			foreach (Property p in list)
			{
				if (p != null)
				{
					p.prepareTransfer();
				}
			}
		}

		/// <summary>
		/// Restores Param and Value of each element once the container has been read.
		/// </summary>
		[OnDeserialized]
		private void onDeserialized(StreamingContext context)
		{
			// Runs after the serializer has filled every member. Each element of both lists gets
			// its Param and Value back before any caller sees the container.
			finishTransfer(requestList);
			finishTransfer(responseList);
		}

		private static void finishTransfer(List<Property> list)
		{
			foreach (Property p in list)
			{
				if (p != null)
				{
					p.finishTransfer();
				}
			}
		}
	}
}
