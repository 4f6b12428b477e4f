/// <summary>
/// Abstract base for commands that carry a user ID and a certification key through overridable
/// properties; its MakeRequestXml override returns an empty string unless a subclass overrides it
/// again.
/// </summary>
public abstract class CertificationRequiredCommand : Command
{
	protected long m_lnUserId;
    protected string m_sUserCertKey;
	
	public CertificationRequiredCommand(string sCommand) : base(sCommand)
	{
	}
	
	public virtual long userId {
		get { return m_lnUserId; }
		set { m_lnUserId = value; }
	}

    public virtual string userCertKey
    {
		get { return m_sUserCertKey; }
		set { m_sUserCertKey = value; }
	}

    protected override string MakeRequestXml()
    {
		string sRequestXml = string.Empty;

        return sRequestXml;
	}
}
