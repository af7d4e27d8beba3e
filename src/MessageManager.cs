/*
 * Sends game requests to one server URL, one at a time, and hands each decoded reply back from
 * Unity's update loop. SendMessageAsync encodes a request into a JSON body and queues a
 * MessageUnit on the MessageProcess component. MessageProcess.Update sends the head of the queue
 * and waits until the HTTP callback sets isReceivedMessage. Then it runs the caller's callback and
 * moves on. networkConfig and messageProcess are static and are set by their components' Awake and
 * Start, so requests must wait until both have run.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Framework.Network;
using System.Net.Security;
using UnityEngine;
using JsonFx.Json;
using System.Security.Cryptography.X509Certificates;

public class UnityEventStatus
{
	public const string OK = "ok";
	public const string ERROR = "error";
	public const string CANCELLED = "cancelled";
}

public class MessageUnit
{
	/// <summary>
	/// Set by the XHttp callback and polled by MessageProcess.Update. It is set true for empty
	/// replies and for send exceptions too, so a failed request still lets the queue move on.
	/// </summary>
	public bool isReceivedMessage;
	object messageReceived;
	Action<object> onReceivedMessage;
	Type objectType;
	string postData;
	int timeOut = 10000;
	
	public MessageUnit(string inPostData, int inTimeOut, Action<object> inReceivedMessage, Type inObjectType)
	{		
		isReceivedMessage = false;
		messageReceived = null;
		onReceivedMessage = inReceivedMessage;
		postData = inPostData;
		timeOut = inTimeOut;
		objectType = inObjectType; 
	}
	
	public void SendMessage()
	{
		XHttp XH = new XHttp();
		try
		{
			// The reply is only stored here. The user callback runs later from
			// MessageProcess.Update, not from inside XHttp's callback.
			XH.RequestAsync(MessageManager.networkConfig.ServerUrl, MessageManager.networkConfig.UserAgent, postData, timeOut , false,(result,mess)=>
			{
				Debug.Log("Response: " + result);
				if(!string.IsNullOrEmpty(result))
				{
					// Decode returns null both for a server error code and for a body it cannot
					// deserialize. Either way the unit counts as received and the callback gets
					// null.
					object messageObj = MessageManager.Decode(result, objectType);
					messageReceived = messageObj;
					isReceivedMessage = true;
					
					if(messageObj == null)
					{
						Debug.LogWarning("Message receive has no data");
					}
				}
				else{
					messageReceived = null;
					isReceivedMessage = true;
					Debug.LogWarning(MessageManager.networkConfig.ServerUrl+" \nNetwork Errorr:" + mess);
				}
			});
		}catch (Exception ex)
		{
			messageReceived = null;
			isReceivedMessage = true;
			Debug.LogError("Network error:" + ex.Message);
		}
	}
	
	/// <summary>
	/// Passes messageReceived, which is null on any failure, so callbacks must handle null. A null
	/// callback, such as the one the Gift button passes, skips delivery.
	/// </summary>
	public void Response ()
	{ 
		if(onReceivedMessage != null)
		{			
			Debug.Log("Response call back " + messageReceived);
			onReceivedMessage(messageReceived);
		}
	}
}

public class MessageManager {

	public static NetworkConfigComp networkConfig;
	public static MessageProcess messageProcess;
	
	/************************************************************************************/
	private static string Encode(RequestParams data, bool encrypt, string key , string iv)
	{
		// Builds {"request": inner}. The plain inner object holds method and params. The encrypted
		// one holds methodName execute_encrypt and a parameters list with the AES-encrypted class
		// name and params, each wrapped in quotes. For example, a LoginRequest goes out as method
		// LoginRequest.
		JSONObject body = new JSONObject (JSONObject.Type.OBJECT);
		JSONObject contentOBJ = new JSONObject (JSONObject.Type.OBJECT);
		JSONObject contentARR = new JSONObject (JSONObject.Type.OBJECT);
		
		if (encrypt)
		{
			contentOBJ.AddField("methodName", "execute_encrypt");
			XAes xAes = new XAes(key, iv);
			contentARR.Add("\"" + xAes.Encrypt(data.GetType().Name) + "\"");
			contentARR.Add("\"" + xAes.Encrypt(data.ConvertToJSON().ToString()) + "\"");
			contentOBJ.AddField("parameters", contentARR);
		}
		else
		{
			contentOBJ.AddField("method", data.GetType().Name);
			contentOBJ.AddField("params", data.ConvertToJSON());
			
			
		}
		// The inner object is added through its ToString text, so the outer JSON carries it as one
		// string value, not as a nested object.
		body.AddField ("request", contentOBJ.ToString());
		
		
		return body.ToString();
	}
	
	public static object Decode(string result, Type type)
	{
		
		string receivedResult = result;
		
		receivedResult = receivedResult.Trim();
		// All backslashes are stripped before parsing, so a reply sent as an escaped string, e.g.
		// {\"error\":0}, parses as {"error":0}.
		receivedResult = receivedResult.Replace("\\","");
		Debug.Log ("Decode result : " + receivedResult);
		
		JSONObject jobj = new JSONObject(receivedResult);
		
		// A reply that is not JSON or has no error field counts as an error.
		int error = jobj.HasField ("error") ? jobj ["error"].GetInt () : -1;
		
		// Only error 0 goes on. For example, error 3, or a missing field read as -1, returns null.
		if( error!=0 )
		{
			Debug.LogWarning("Co error roi ne : error code = " + error);
			return null;
		}
		
		// The data field is serialized back to text and handed to JsonFx with the caller's type,
		// so that type's public fields must match the keys the server returns.
		string dataStr = jobj["data"].ToString();
		
		try {
			
			return JsonReader.Deserialize(dataStr, type);
		}catch(Exception e)
		{
			Debug.LogWarning("Decode exception " + e.Message);
			return null;
		}
		
	}
	
	public static void SendMessageAsync(RequestParams request, Type resultType, Action<object> messageCallback)
	{
		// Overload that uses the same 10000 timeout as MessageUnit's default.
		SendMessageAsync(request, 10000, resultType, messageCallback);
	}
	
	public static void SendMessageAsync (RequestParams request, int timeout, Type resultType, Action<object> messageCallback)
	{
		// Encoding happens here, before queueing, so the request object can change afterwards
		// without affecting what is sent. If messageProcess is still null because
		// MessageProcess.Start has not run, this line throws.
		messageProcess.CreateMessageUnit(Encode(request, networkConfig.UseEncryptMessage, networkConfig.EncryptKey, networkConfig.EncryptIV), timeout, resultType, messageCallback);
	}
	
	
	
	public void getRequestData(RequestParams request, int timeout, Type resultType, Action<object> messageCallback)
	{
	}
	
	
	/// <summary>
	/// Form-field version of the plain body: the class name goes in method and the JSON text in
	/// params.
	/// </summary>
	public static WWWForm EncodeForm(RequestParams data, bool encrypt, string key , string iv)
	{
		WWWForm wf = new WWWForm();
		wf.AddField("method", data.GetType().Name);
		wf.AddField("params", data.ConvertToJSON().ToString());
		return wf;
	}
	
	
	private IEnumerator ReceiveResponseData(WWW gameService, Action<object> messageCallback)
	{
		yield return gameService;
		
		if (!string.IsNullOrEmpty(gameService.error)) {
			Debug.Log("error : " + gameService.data);
		}else{
			Debug.Log ("isDone: " + gameService.data);			
		}
	}
}


public class MessageProcess : MonoBehaviour {
	
	/// <summary>
	/// The unit that was sent and not yet answered. It also stays at the head of the queue, which
	/// is why Update dequeues only after its response is handled.
	/// </summary>
	private static MessageUnit waitToResponseUnit = null;
	private static Queue<MessageUnit> queueMessageUnit = new Queue<MessageUnit>();
	
	void Start()
	{
		DontDestroyOnLoad(this);
		MessageManager.messageProcess = this;
	}
	
	void Update () {
		if(queueMessageUnit.Count <= 0)
			return;
		
		if(waitToResponseUnit != null)
		{
			if(waitToResponseUnit.isReceivedMessage)
			{
				waitToResponseUnit.Response();
				waitToResponseUnit = null;
				queueMessageUnit.Dequeue();
			}
			
		}else
		{
			// Peek, not Dequeue: the unit stays queued while its request is out, so the Count
			// check above keeps Update running until its reply is handled.
			MessageUnit nextUnit = queueMessageUnit.Peek();
			nextUnit.SendMessage();
			waitToResponseUnit = nextUnit;
		}
		
	}
	
	public void CreateMessageUnit(string inPostData, int inTimeOut, Type inType, Action<object> inReceivedMessage)
	{		
		MessageUnit newUnit = new MessageUnit(inPostData, inTimeOut, inReceivedMessage,inType);
		queueMessageUnit.Enqueue(newUnit);
	}

    /// <summary>
    /// Drops the unit being waited on and every queued one without running their callbacks. A reply
    /// that arrives later only sets the dropped unit's own flag.
    /// </summary>
    public void ClearAllMessage()
    {
        waitToResponseUnit = null;
        queueMessageUnit.Clear();
    }
}
