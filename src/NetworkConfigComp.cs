/*
 * Holds the network settings that MessageManager reads statically: server URL, user agent, and the
 * encryption and hash options. Awake publishes this component as MessageManager.networkConfig and
 * picks the URL from Environment, so a request sent before this Awake runs fails on a null config.
 */
using UnityEngine;

public class NetworkConfigComp : MonoBehaviour
{
    public enum EnvironmentType
    {
        DEV, TEST, REAL
    }
    
	public bool UseEncryptMessage;
	public bool UseHashMessage;

    public EnvironmentType Environment = EnvironmentType.TEST;
	

	private string serverUrl =string.Empty;
	/// <summary>
	/// MessageUnit reads this at send time, so changing it affects queued units that have not been
	/// sent yet.
	/// </summary>
	public string ServerUrl { get{return serverUrl;} set{serverUrl = value;}  }

	public string UserAgent = "client_0.0.1";
	
	public string EncryptKey = "<ENCRYPT_KEY>";
	
	public string EncryptIV = "<ENCRYPT_IV>";
	
	public string HashKey = "<HASH_KEY>";
	
	void Awake ()
	{
		DontDestroyOnLoad (this);
		
		MessageManager.networkConfig = this;
        if(Environment==EnvironmentType.DEV)
        {
            serverUrl = "http://203.0.113.10:81/webservice/index.php";
        }
        else if(Environment==EnvironmentType.TEST)
        { 
            serverUrl = "http://203.0.113.10:81/webservice/index.php";
        }
        else
        { 
            serverUrl = "http://203.0.113.10:81/webservice/index.php";
        }
	}
}
