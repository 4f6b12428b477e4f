/*
 * Adapts GLHttpRequest for these commands. PHRequest can write an optional XML body when the
 * request stream is ready and always creates a PHResponse. PHResponse reads the whole reply body
 * into a string, logs it and exposes it for Command to parse. Command.Send never sets data, so its
 * requests carry no body.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;

using UnityEngine;

public class PHRequest : GLHttpRequest 
{
    private XElement m_data = null;
    
    public PHRequest() {
    }
    
    public PHRequest(HttpWebRequest httpWebRequest) : base(httpWebRequest) {
    }
    
    public XElement data {
        get {
            return m_data;
        }
        set {
            // Changing the body while the request is running throws, so what was written cannot
            // differ from data.
            if (m_bRunning) {
				throw new InvalidOperationException();
			}
			m_data = value;
        }
    }
    
    protected override GLHttpResponse CreateResponse() {
        return new PHResponse(); 
    }
    
    protected override void OnRequestStreamReady(Stream stream) 
	{
        // No body is written when data is null.
        if (m_data == null) {
			return;
		}
		
        StreamWriter sw = null;
		try
		{
	        sw = new StreamWriter(stream);
			m_data.Save(sw, SaveOptions.None);
		}
		finally
		{
			// Closing the writer also closes the request stream, including when Save throws.
			if (sw != null) {
	            sw.Close();
				sw = null;
			}
		}
    }
    
}

public class PHResponse : GLHttpResponse 
{
    private string m_content = string.Empty;
    
    public PHResponse() {
    }
    
    public string content {
        get {
            return m_content;
        }
    }
    
    public override void Handle(HttpWebResponse response) 
	{
        base.Handle(response);
        
        StreamReader sr = null;
		try
		{
	        // The full body is read into memory at once. content stays empty until Handle has run.
	        sr = new StreamReader(response.GetResponseStream());
			m_content = sr.ReadToEnd();
            
            Debug.Log(m_content);
		}
		finally
		{
			if (sr != null) {
	            sr.Close();
				sr = null;
			}
		}
    }
}
