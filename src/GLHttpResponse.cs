using System.Net;


/// <summary>
/// The answer of a GLHttpRequest; subclasses read the body in Handle.
/// </summary>
public class GLHttpResponse
{
	protected HttpStatusCode m_eStatusCode;
	protected string m_strStatusDescription = string.Empty;

	public virtual HttpStatusCode statusCode
	{
		get { return m_eStatusCode; }
	}

	public virtual string statusDescription
	{
		get { return m_strStatusDescription; }
	}

	public virtual void Handle(HttpWebResponse response)
	{
		m_eStatusCode = response.StatusCode;
		m_strStatusDescription = response.StatusDescription;
	}
}
