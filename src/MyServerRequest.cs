/*
 * Declares the request and reply payloads for profile sync, leaderboards, purchases, ping, money
 * conversion and rankings, plus the BaseRequest and BaseResponse classes they extend.
 * MessageManager.Encode sends each request under its class name, so the lowercase classes such as
 * ping and login name different server methods from PingRequest and LoginRequest. JsonFx fills the
 * reply classes from the server's data field, so their field names and types decide which keys are
 * read.
 */
using System.Collections.Generic;
using Framework.Network;
using SimpleJSON;

public class UpdateUserInfoRequest : BaseRequest
{
    public string id;
    public string sns_type;
    public string user_name;
    public string sns_id;
    public int status;
    public int exp;
    public int level;
    public double gold;
    public int pts;
    public double diamon;
    public double bonustime;
    public double totalranking;
    public double dailyranking;
    public int count_login;
    public double created_date;
    public double last_login;
    public double rankingTimes;

    /// <summary>
    /// Takes a snapshot of the profile when the request is built, so the SGPlayerProfile singleton
    /// must exist. Fields not set here, such as sns_type, user_name, pts and the ranking values,
    /// keep their defaults.
    /// </summary>
    public UpdateUserInfoRequest()
    {
        id  = SingletonMono<SGPlayerProfile>.instance.id;
        // The profile's xp is sent under the server key exp, and its diamond under diamon.
        exp = SingletonMono<SGPlayerProfile>.instance.xp;
        gold = SingletonMono<SGPlayerProfile>.instance.gold;
        level = SingletonMono<SGPlayerProfile>.instance.level;
        diamon = SingletonMono<SGPlayerProfile>.instance.diamond;
        bonustime = SingletonMono<SGPlayerProfile>.instance.stat_nextTimeCollectBonus;
        rankingTimes = SingletonMono<SGPlayerProfile>.instance.stat_nextTimeRanking;

        
    }
}

public class UpdateUserInfoResponse : BaseResponse
{
    public string id;
    public string sns_type;
    public string user_name;
    public string sns_id;
    public int status;
    public int exp;
    public int level;
    public float gold;
    public int pts;
    public float diamon;
    public double bonustime;
    public double totalranking;
    public double dailyranking;
    public int count_login;
    public double created_date;
    public double last_login;
    public double rankingTimes;
}

public class LeaderBoardRequest : BaseRequest
{
    /// <summary>
    /// Carries only the inherited device userid; the class name alone selects the server method.
    /// </summary>
    public LeaderBoardRequest()
    {
    }
}


public class LeaderBoardResponse : BaseResponse
{
    public List<LeaderInfo> leaders;
}

public class PurchaseRequest : BaseRequest
{
    public int os;
    public string receipt;
    public string productid;
    public string transactionid;
    public float curgold;
    public float addgold;


    public PurchaseRequest(int _os , string _receipt, string _productid,string _transactionid,float _addgold)
    {
        os = _os;
        receipt = _receipt;
        productid = _productid;
        transactionid = _transactionid;
        // curgold is read from the profile at construction. Whether it already includes this
        // purchase depends on whether gold was credited before the request was built.
        curgold = SingletonMono<SGPlayerProfile>.instance.gold;
        addgold = _addgold;
        
    }
}

public class PurchaseResponse : BaseResponse
{
    public int status;
    public float gold;
}

public class PingRequest : BaseRequest
{
    public PingRequest()
    {
    }
}

public class PingResponse : BaseResponse
{
    public int status;
}


//////////////////////////////////////////////////////////////////////////////////////////////////

public class ping : BaseRequest
{
    /// <summary>
    /// Unlike PingRequest, this request sends an explicit user_id alongside the inherited device
    /// userid, and it goes out under the method name ping.
    /// </summary>
    public string user_id;

    public ping(string user_id_)
    {
        user_id = user_id_;
    }
}

public class pingResponse : BaseResponse
{
    public int status;
}

public class login : BaseRequest
{
    public string sns_type;
    public string access_token;


    public login(string sns_type_, string access_token_)
    {
        sns_type = sns_type_;
        access_token = access_token_;

        
    }
}

/// <summary>
/// The numeric fields here are doubles, while UpdateUserInfoResponse uses int and float for the
/// same keys. Copying them into the profile's int level and xp needs a cast.
/// </summary>
public class loginResponse : BaseResponse
{
    public string id;
    public string sns_type;
    public string user_name;
    public string sns_id;
    public int status;
    public double exp;
    public double level;
    public double gold;
    public double pts;
    public double diamon;
    public double bonustime;
    public double totalranking;
    public double dailyranking;
    public int count_login;
    public double created_date;
    public double last_login;
    public double rankingTimes; 

}

public class updateUserInfo : BaseRequest
{
    public string user_id;
    public double exp;
    public double level;
    public double pts;
    public double bonustime;

    public updateUserInfo(string user_id_, double exp_, double level_, double pts_, double bonustime_)
    {
        user_id = user_id_;
        exp = exp_;
        level = level_;
        pts = pts_;
        bonustime = bonustime_;
    }
}

public class updateUserInfoResponse : BaseResponse
{
    public string user_id;
    public double exp;
    public double level;
    public double pts;
    public double bonustime;
}


public class covertMoney : BaseRequest
{
    public string user_id;
    public string type;
    public double quantity;

    /// <summary>
    /// type and quantity are passed through as given. The reply class carries level as a string and
    /// gold and diamond as doubles.
    /// </summary>
    public covertMoney(string user_id_, string type_, double quantity_)
    {
        user_id = user_id_;
        type = type_;
        quantity=quantity_;
    }
}

public class covertMoneyResponse : BaseResponse
{
    public string level;
    public double gold;
    public double diamond;
}


public class RankingInfoUser
{
    public string user_id;      //SDK ID mapping voi user_id cua server game
    public string user_name; //Name khi facebook ,google, ...
    public float gold;
    public int level;
    public double pts;
    public double diamond;
    public double totalranking;
}


public class dailyRanking : BaseRequest
{
    public string user_id;
    public dailyRanking(string user_id_)
    {
        user_id = user_id_;
    }
}
public class dailyRankingResponse : BaseResponse
{
    /// <summary>
    /// The player's own rank is kept as text. ranking lists the users in the order of the server's
    /// array.
    /// </summary>
    public string myRanking;
    public List<RankingInfoUser> ranking;
}
//////////////////////////////////////////////
//totalRanking
public class TotalRankingUser
{
    /// <summary>
    /// Same fields as RankingInfoUser, declared separately for totalRankingResponse.
    /// </summary>
    public string user_id;      //SDK ID mapping voi user_id cua server game
    public string user_name; //Name khi facebook ,google, ...
    public float gold;
    public int level;
    public double pts;
    public double diamond;
    public double totalranking;
} 
public class totalRanking : BaseRequest
{
    public string user_id;
    public totalRanking(string user_id_)
    {
        user_id = user_id_;
    }
}
public class totalRankingResponse : BaseResponse
{

    public string myRanking;
    public List<TotalRankingUser> ranking;
}

///////////////////////////////////////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////////// Request ////////////////
/////////////////////////////////////////////////////////////////////////////////////////
public class BaseRequest : RequestParams
{
    public string userid;  //SystemInfo.deviceUniqueIdentifier
    /// <summary>
    /// Every request subclass runs this constructor, so the device identifier is sent as userid
    /// even when a subclass also carries its own id or user_id.
    /// </summary>
    public BaseRequest()
    {
        userid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }
}


///////////////////////////////////////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////////// Response ////////////////
/////////////////////////////////////////////////////////////////////////////////////////
public class BaseResponse : ResponseParams
{
}
