/*
 * Requests the version code. The path is the fixed route alone, with no session or user segment,
 * and CreateResponse pairs it with HEROAuthVersionCodeResponse.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROAuthVersionCodeCommand : CertificationRequiredCommand
{
    public HEROAuthVersionCodeCommand()
        : base("hero_authentication/version_code/")
    {
    }
    public override Response CreateResponse()
    {
        return new HEROAuthVersionCodeResponse();
    }

    protected override string MakeRequestXml()
    {
        string xml = base.MakeRequestXml();

        xml = "hero_authentication/version_code/";

        Debug.Log(xml);
        return xml;
    }
}
