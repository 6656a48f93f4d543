/*
 * java.net.URLConnection over System.Net.Http: the request headers and the body written into OutputStream
 * are sent as they are, once the first response member is read (ResponseCode, InputStream, ContentType...).
 * The client neither decompresses nor keeps cookies: the callers set and read those headers themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using weldedex.brarivan.transfer;
using ByteArrayInputStream = com.selriro.brarivan.j2pcl.io.ByteArrayInputStream;
using ByteArrayOutputStream = com.selriro.brarivan.j2pcl.io.ByteArrayOutputStream;
using InputStream = com.selriro.brarivan.j2pcl.io.InputStream;
using IOException = com.selriro.brarivan.j2pcl.io.IOException;
using OutputStream = com.selriro.brarivan.j2pcl.io.OutputStream;

namespace com.selriro.brarivan.j2pcl.net
{
	/// <summary>
	/// Each instance makes one request. The body is buffered in memory, the response body is read
	/// completely before any getter returns, and every later getter serves that stored answer.
	/// </summary>
	public abstract class URLConnection
	{
		// one client per connect timeout, as SocketsHttpHandler holds the connect timeout for its pool
		private static readonly Dictionary<int, HttpClient> clients = new Dictionary<int, HttpClient>();

		private readonly URL url;
		private readonly Dictionary<string, string> requestProperties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private ByteArrayOutputStream body;
		/// <summary>
		/// Null until send succeeds. It is set only after the body is read, so a failed send leaves
		/// it null and the next getter tries again.
		/// </summary>
		private HttpResponseMessage response;
		private byte[] responseBody;

		public URLConnection(URL aurl, RPCInvoker ainvoker)
		{
			url = aurl;
			// GET unless the caller sets another method before the first response getter.
			RequestMethod = "GET";
		}

		public virtual bool DoInput { get; set; }

		public virtual bool DoOutput { get; set; }

		public virtual bool UseCaches { get; set; }

		/// <summary>
		/// Milliseconds; it selects which shared client is used, and 0 or less keeps the handler's
		/// default connect timeout.
		/// </summary>
		public virtual int ConnectTimeout { get; set; }

		/// <summary>
		/// Milliseconds; when above 0 it is added to ConnectTimeout to form one deadline for the
		/// whole exchange.
		/// </summary>
		public virtual int ReadTimeout { get; set; }

		public virtual string RequestMethod { get; set; }

		public virtual int FixedLengthStreamingMode { get; set; }

		public virtual void setRequestProperty(string key, string value)
		{
			requestProperties[key] = value;
		}

		public virtual void connect()
		{
		}

		public virtual OutputStream OutputStream
		{
			get
			{
				// Every call returns the same buffer, so writes from several calls accumulate into
				// one body.
				if (body == null)
				{
					body = new ByteArrayOutputStream();
				}
				return body;
			}
		}

		public virtual int ResponseCode
		{
			get
			{
				send();
				return (int) response.StatusCode;
			}
		}

		public virtual string ResponseMessage
		{
			get
			{
				send();
				return response.ReasonPhrase;
			}
		}

		public virtual string ContentType
		{
			get
			{
				send();
				return response.Content.Headers.ContentType != null ? response.Content.Headers.ContentType.ToString() : null;
			}
		}

		public virtual string ContentEncoding
		{
			get
			{
				send();
				return response.Content.Headers.ContentEncoding.Count > 0 ? string.Join(",", response.Content.Headers.ContentEncoding) : null;
			}
		}

		public virtual int ContentLength
		{
			get
			{
				send();
				return response.Content.Headers.ContentLength.HasValue ? (int) response.Content.Headers.ContentLength.Value : -1;
			}
		}

		public virtual InputStream InputStream
		{
			get
			{
				send();
				// Each call gives a new stream over the stored bytes, starting at their beginning.
				return new ByteArrayInputStream((sbyte[]) (object) responseBody);
			}
		}

		/// <summary>The body of an error response (code 400 and up), else null.</summary>
		public virtual InputStream ErrorStream
		{
			get
			{
				// Sends nothing. The answer is null before a response exists or for codes below
				// 400; a 404 gives its body, a 200 gives null.
				if (response == null || (int) response.StatusCode < 400)
				{
					return null;
				}
				return new ByteArrayInputStream((sbyte[]) (object) responseBody);
			}
		}

		public virtual void release()
		{
			if (response != null)
			{
				response.Dispose();
			}
		}

		public virtual void disconnect()
		{
			release();
		}

		private void send()
		{
			if (response != null)
			{
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(RequestMethod), url);
			if (body != null)
			{
				request.Content = new ByteArrayContent((byte[]) (object) body.toByteArray());
			}
			foreach (KeyValuePair<string, string> h in requestProperties)
			{
				// HttpClient keeps content headers on the content, apart from request headers, so
				// without a body they are dropped.
				if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
				{
					// Content-Length comes from the body itself
					if (request.Content != null && !h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				else
				{
					request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			using (CancellationTokenSource cts = new CancellationTokenSource())
			{
				if (ReadTimeout > 0)
				{
					// Example: ConnectTimeout 10000 and ReadTimeout 30000 cancel the request after
					// 40000 ms, covering connecting, sending and reading the body.
					cts.CancelAfter(ConnectTimeout + ReadTimeout);
				}
				try
				{
					HttpResponseMessage resp = getClient(ConnectTimeout).Send(request, HttpCompletionOption.ResponseContentRead, cts.Token);
					MemoryStream ms = new MemoryStream();
					resp.Content.ReadAsStream(cts.Token).CopyTo(ms);
					responseBody = ms.ToArray();
					response = resp;
				}
				catch (OperationCanceledException)
				{
					// A cancelled request, as by the deadline, becomes a SocketTimeoutException.
					throw new SocketTimeoutException("Read timed out: " + url);
				}
				catch (HttpRequestException e)
				{
					// Network failures become an IOException with the same message.
					throw new IOException(e.Message);
				}
			}
		}

		private static HttpClient getClient(int connectTimeout)
		{
			// The lock keeps concurrent callers with the same timeout from creating two clients;
			// clients are kept for the life of the process.
			lock (clients)
			{
				HttpClient client;
				if (!clients.TryGetValue(connectTimeout, out client))
				{
					SocketsHttpHandler handler = new SocketsHttpHandler();
					handler.UseCookies = false;
					handler.AutomaticDecompression = DecompressionMethods.None;
					if (connectTimeout > 0)
					{
						handler.ConnectTimeout = TimeSpan.FromMilliseconds(connectTimeout);
					}
					client = new HttpClient(handler);
					// Without this, the HttpClient default of 100 seconds would cut in, regardless
					// of ReadTimeout.
					client.Timeout = Timeout.InfiniteTimeSpan;
					clients[connectTimeout] = client;
				}
				return client;
			}
		}
	}
}
