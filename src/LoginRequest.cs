/*
 * Declares the login and gift request payloads, the friend and leader records, and the login
 * reply. Request classes extend BaseRequest, so each one also carries the device userid.
 * MessageManager.Encode uses the C# class name as the server method, so renaming a class changes
 * which call it makes.
 */
using System.Collections.Generic;
using Framework.Network;
///////////////////////////////////////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////////// Request ////////////////
/////////////////////////////////////////////////////////////////////////////////////////

public class FriendInfo
{
    public string user_id;      //SDK ID mapping voi user_id cua server game
    public float gold;
    public int level;
}

public class LeaderInfo
{
    public int sns_type;      //facebook ,google, ...
    public string user_id;    //SDK ID
    public string username;
    public float gold;
    public int level;
}

public class LoginRequest : BaseRequest
{
    public int sns_type1;
    public string access_token1;

    public LoginRequest(int sns_type_, string access_token_)
    {
       
        sns_type1 = sns_type_;
        access_token1 = access_token_;
    }
}

public class SendGiftRequest : BaseRequest
{
    public List<long> listfriendID;
    public string requestID;
    public int sns_type;

    /// <summary>
    /// Keeps the caller's list itself, not a copy. MessageManager.SendMessageAsync encodes the
    /// request at once, so later changes to the list do not reach a request that is already queued.
    /// </summary>
    public SendGiftRequest(List<long> _listfriendID, string _requestID ,int _sns_type)
    {
        requestID = _requestID;
        listfriendID = _listfriendID;
        sns_type = _sns_type;
    }
}

///////////////////////////////////////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////////// Response ////////////////
/////////////////////////////////////////////////////////////////////////////////////////
public class LoginResponse : BaseResponse
{
    /// <summary>
    /// JsonReader fills this class from the reply's data field, so status, friends and requests
    /// must match the server's key names.
    /// </summary>
    public int status;
    public List<FriendInfo> friends;
    public List<string> requests;
}
