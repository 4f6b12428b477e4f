/*
 * Runs one HTTP exchange per Begin. Send does the blocking request on a thread-pool task, and a
 * shared pending list lets CompletePendingRequests finish it on the main thread, where the
 * response is read and Completed is raised. A request can be begun again only after it completes,
 * since running stays true until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;


/// <summary>
/// Sends an HttpWebRequest on a worker. Completion is raised on the frame loop: a request begun in
/// one frame completes in the next one's GLApplication.Update, which waits up to 10 s for it.
/// </summary>
public class GLHttpRequest
{
	#region Constants

	public const int kResult_OK = 0;
	public const int kResult_Error = 1;
	public const int kTimeoutMilliseconds = 10000;

	#endregion

	#region Variables

	private static List<GLHttpRequest> s_pendingRequests = new List<GLHttpRequest>();
	private static int s_nFrame;

	protected HttpWebRequest m_httpWebRequest;
	protected GLHttpResponse m_response;
	protected HttpWebResponse m_httpWebResponse;
	protected Exception m_exception;
	protected bool m_bRunning;
	protected int m_nResult = kResult_OK;
	protected int m_nBeginFrame;
	protected Task m_task;

	#endregion

	public event EventHandler Completed;

	#region Constructors

	public GLHttpRequest()
	{
	}

	public GLHttpRequest(HttpWebRequest httpWebRequest)
	{
		m_httpWebRequest = httpWebRequest;
	}

	#endregion

	#region Public properties

	public virtual Exception exception
	{
		get { return m_exception; }
	}

	public virtual HttpWebRequest httpWebRequest
	{
		get { return m_httpWebRequest; }
		set
		{
			if (m_bRunning)
			{
				throw new InvalidOperationException();
			}
			m_httpWebRequest = value;
		}
	}

	public virtual GLHttpResponse response
	{
		get { return m_response; }
	}

	public virtual int result
	{
		get { return m_nResult; }
	}

	public virtual bool running
	{
		get { return m_bRunning; }
	}

	#endregion

	#region Protected methods

	protected virtual GLHttpResponse CreateResponse()
	{
		return new GLHttpResponse();
	}

	protected virtual void OnRequestStreamReady(Stream stream)
	{
	}

	protected virtual void Send()
	{
		try
		{
			// Only methods with a body open the request stream; a subclass fills it in
			// OnRequestStreamReady, and it is closed even if that throws.
			if (m_httpWebRequest.Method != "GET" && m_httpWebRequest.Method != "HEAD")
			{
				Stream stream = m_httpWebRequest.GetRequestStream();
				try
				{
					OnRequestStreamReady(stream);
				}
				finally
				{
					stream.Close();
				}
			}
			m_httpWebResponse = (HttpWebResponse)m_httpWebRequest.GetResponse();
		}
		catch (WebException e)
		{
			m_exception = e;
			m_httpWebResponse = e.Response as HttpWebResponse;
		}
		catch (Exception e)
		{
			m_exception = e;
		}
	}

	protected virtual void Complete()
	{
		// Blocks the calling frame for up to kTimeoutMilliseconds; on timeout the request is
		// aborted and no response is read, so result becomes kResult_Error.
		if (!m_task.Wait(kTimeoutMilliseconds))
		{
			m_httpWebRequest.Abort();
			m_exception = new TimeoutException();
		}
		else if (m_httpWebResponse != null)
		{
			try
			{
				m_response = CreateResponse();
				m_response.Handle(m_httpWebResponse);
			}
			catch (Exception e)
			{
				m_exception = e;
				m_response = null;
			}
			finally
			{
				m_httpWebResponse.Close();
			}
		}
		// OK means only that a response object was built. An HTTP error status caught as a
		// WebException still carries a response, so result can be kResult_OK while exception is
		// set.
		m_nResult = (m_response != null) ? kResult_OK : kResult_Error;
		m_bRunning = false;

		if (Completed != null)
		{
			Completed(this, EventArgs.Empty);
		}
	}

	#endregion

	#region Public methods

	public virtual void Begin()
	{
		if (m_bRunning)
		{
			throw new InvalidOperationException();
		}
		if (m_httpWebRequest == null)
		{
			throw new InvalidOperationException();
		}

		m_bRunning = true;
		m_nResult = kResult_OK;
		m_response = null;
		m_httpWebResponse = null;
		m_exception = null;
		m_nBeginFrame = s_nFrame;
		m_task = Task.Run(new Action(Send));
		s_pendingRequests.Add(this);
	}

	/// <summary>
	/// Called once a frame by GLApplication: completes every request begun in an earlier frame.
	/// </summary>
	public static void CompletePendingRequests()
	{
		++s_nFrame;
		// A snapshot is walked, so Completed handlers may begin requests; those carry the current
		// frame and are skipped until the next call. E.g. Begin at s_nFrame 5, the next call
		// raises it to 6, 5 < 6, so the request completes.
		foreach (GLHttpRequest request in s_pendingRequests.ToArray())
		{
			if (request.m_nBeginFrame >= s_nFrame)
			{
				continue;
			}
			s_pendingRequests.Remove(request);
			request.Complete();
		}
	}

	#endregion
}
