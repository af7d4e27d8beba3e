/*
 * Stores the player's profile and the small records saved alongside it in PlayerPrefs.
 * SGProfileGroup and SGProfileProperty hold the key strings. SGPlayerInfo and SGGiftDataInfo write
 * themselves as hand-built JSON text and read it back through SimpleJSON, returning null when a
 * field fails to parse. SGPlayerProfile loads gold, diamond, level and xp in Awake and raises
 * onChangeProperties whenever a property setter runs. Server data reaches it through
 * setupUserDataStart, and its values feed outgoing requests such as UpdateUserInfoRequest and
 * PurchaseRequest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;


public class SGProfileGroup
{
	public const string BASIC = "basic";
	public const string SETTINGS = "settings";
	public const string QUEST = "quest";
	public const string ITEM = "item";
	public const string STATISTIC = "statistic";
	
}

/// <summary>
/// SGPlayerProfile saves under ID, GOLD, DIAMOND, LEVEL, XP and NAME, so changing one of those
/// strings leaves data already saved on a device unread.
/// </summary>
public class SGProfileProperty
{
	public const string GOLD = "gold";
	
	public const string PTS = "pts";
	
	public const string DIAMOND = "diamond";
	
	public const string CENT = "cent";
	
	public const string LEVEL = "level";
	
	public const string XP = "xp";
	
	public const string CASH = "cash";
	
	public const string INDEX_BET = "index_bet";
	
	public const string HIGHSCORE = "highscore";
	
	public const string IS_PA_TRACKING = "pa_tracking";
	
	public const string NAME = "name";
	
	public const string FBID = "fbid";
	
	public const string ID = "id";
	
	public const string TOTALRANKING = "totalRanking";
	
	public const string DAILYRANKING = "dailyRanking";
	
	public const string TOTALRANKINGSCORES = "totalRankingScores";
	
	public const string DAILYRANKINGSCORES = "dailyRankingScores";
	
	public const string MUSIC       = "music";
    public const string SOUND       = "sound";
    public const string NOTIFICATION    = "notification";

    public const string STAT_FIRST_PAY = "firstPay";

    public const string STAT_FIRST_LOGIN_FACEBOOK = "firstLoginFace";

    public const string STAT_NEXT_TIME_COLLECT = "nextTimeCollect";

    public const string STAT_NEXT_TIME_RANKING = "nextTimeRanking";


}
public class SGPlayerInfo
{
    public long id;
    public string name;
    public string url;
    public int level;
    public int bestScore;
    public bool isInit;
    
    /// <summary>
    /// Not written by ToJson, so its contents are lost when the info is saved and reloaded.
    /// </summary>
    public Dictionary<string, MessageViewObject> emailItemList = new Dictionary<string, MessageViewObject >();

    public SGPlayerInfo()
    {

    }

    public SGPlayerInfo(long _id, string _name, string _url, int _level, int _bestScore)
    {
        id = _id;
        name = _name;
        url = _url;
        level = _level;
        bestScore = _bestScore;
        // Only this constructor sets isInit; the empty one leaves it false until GetData reads it.
        isInit = true;
    }

    // chuyển về dạng JSON
    public string ToJson()
    {
        return "{" + GetStringElement() + "}";
    }

    // tra ve chuoi nguyen thuy sau khi join ca trường
    public string GetStringElement()
    {
        string str = string.Empty;
        str = str + "\"id\":\"" + id.ToString() + "\",";
        // name and url are escaped for a JavaScript string. id is written in quotes, while level
        // and bestScore are written as bare numbers.
        str = str + "\"name\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(name) + "\",";
        str = str + "\"url\":\"" + System.Web.HttpUtility.JavaScriptStringEncode(url) + "\",";
        str = str + "\"level\":" + level.ToString() + ",";
        str = str + "\"bestScore\":" + bestScore.ToString() + ",";
        // bool.ToString writes True or False unquoted, which GetData reads back with bool.Parse.
        str = str + "\"isInit\":" + isInit.ToString();
        return str;
    }

    public void SaveToPref(string _name)
    {
        PlayerPrefs.SetString(_name, ToJson());
    }

    public static SGPlayerInfo GetData(string _json)
    {
        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(_json);
        SGPlayerInfo friendInfo = null;
        try
        {
            friendInfo = new SGPlayerInfo();

            // Any field that fails to parse, e.g. a level of "abc", makes the whole result null
            // rather than a partly filled object.
            friendInfo.id = long.Parse(node["id"]);
            friendInfo.name = node["name"];
            friendInfo.url = node["url"];
            friendInfo.level = int.Parse(node["level"]);
            friendInfo.bestScore = int.Parse(node["bestScore"]);
            friendInfo.isInit = bool.Parse(node["isInit"]);
        }
        catch (Exception ex)
        {
            Debug.LogError("SGGiftDataInfo DeserializeJSON Error:" + ex.Message);
            friendInfo = null;
        }
        return friendInfo;
    }

    // Load thong tin tu pref
    public static SGPlayerInfo GetFromPref(string _name)
    {
        string strInfo = PlayerPrefs.GetString(_name);
        // PlayerPrefs.GetString returns an empty string for an unset key, and that is treated as
        // no saved info.
        if (strInfo == null || strInfo.Length < 1)
        {
            return null;
        }

        return GetData(strInfo);
    }

}

public class SGGiftDataInfo
{
    public bool isReceive;
    public string userName = string.Empty;
    public string userID = string.Empty;
    public string giftType = string.Empty;
    public string content = string.Empty;

    // khoi tao
    public SGGiftDataInfo()
    {

    }
    public SGGiftDataInfo(string _username, string _userId, string _giftType, string _content)
    {
        userID = _userId;

        if (!string.IsNullOrEmpty(_username))
        {
            // The ~#$ marker is removed from names. A null or empty name leaves userName at its
            // empty-string default.
            userName = _username.Replace("~#$", string.Empty);
        }
        giftType = _giftType;
        content = _content;
        isReceive = false;
    }


    // chuyển về dạng JSON
    public string ToJson()
    {
        return "{" + GetStringElement() + "}";
    }

    // tra ve chuoi nguyen thuy sau khi join ca trường
    public string GetStringElement()
    {
        string str = string.Empty;
        str = str + "\"userName\":\"" + userName + "\",";
        str = str + "\"userID\":\"" + userID + "\",";
        str = str + "\"giftType\":\"" + giftType + "\",";
        str = str + "\"content\":\"" + content + "\",";
        str = str + "\"isReceive\":" + isReceive.ToString();
        return str;
    }

    // chuyển từ chuỗi JSON về dạng Object
    // Convert JSON format to object
    public static SGGiftDataInfo DeserializeJSON(string _json)
    {
        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(_json);
        SGGiftDataInfo item = null;
        try
        {
            item = new SGGiftDataInfo();
            item.userName = node["userName"];
            item.userID = node["userID"];
            item.giftType = node["giftType"];
            item.content = node["content"];
            // isReceive must be present as True or False text; otherwise bool.Parse throws and the
            // result is null.
            item.isReceive = bool.Parse(node["isReceive"]);
        }
        catch (Exception ex)
        {
            Debug.LogError("SGGiftDataInfo DeserializeJSON Error:" + ex.Message);
            item = null;
        }
        return item;
    }

    public static SGGiftDataInfo GetData(string _json)
    {
        try
        {
            // A second catch around DeserializeJSON, so an exception from SimpleJSON's Parse,
            // which is outside the inner try, also yields null.
            return DeserializeJSON(_json);
        }
        catch (Exception ex)
        {
            return null;
        }
    }



}

/// <summary>
/// The player's profile, kept across scenes and saved in PlayerPrefs under the SGProfileProperty
/// keys. A change of gold, diamond, level or xp raises onChangeProperties.
/// </summary>
public class SGPlayerProfile : SingletonMono<SGPlayerProfile>
{
    /// <summary>
    /// Gold given on first launch, when no ID key has been saved yet.
    /// </summary>
    private const float START_GOLD = 20000;
    private const string LAST_SHARE_FACEBOOK = "lastShareFacebook";

    public string id;
    public int totalFreeGiftSpin;
    /// <summary>
    /// These timestamps live only in memory; ForceSave does not store them.
    /// </summary>
    public double stat_nextTimeCollectBonus;
    public double stat_nextTimeRanking;
    public SGUserAllGiftData sgUserAllGiftData = new SGUserAllGiftData();
    /// <summary>
    /// Called with true after every setter, even when the value is unchanged. The xp setter calls
    /// it once even when several levels are gained.
    /// </summary>
    public Action<bool> onChangeProperties;

    private float mGold;
    private float mDiamond;
    private int mLevel = 1;
    private int mXP;

    public float gold { get { return mGold; } set { mGold = value; Changed(); } }
    public float diamond { get { return mDiamond; } set { mDiamond = value; Changed(); } }
    public int level { get { return mLevel; } set { mLevel = value; Changed(); } }

    /// <summary>
    /// Total xp; the level rises while the xp reaches the next level's xp.
    /// </summary>
    public int xp
    {
        get { return mXP; }
        set
        {
            mXP = value;
            // Example: at level 1 with xp set to 250, if GetXPByLevel(2) is 100 and
            // GetXPByLevel(3) is 300, the loop stops at level 2. Without configLevel the level
            // stays as it is. The level only rises here; lowering xp never lowers it.
            while (ConfigManager.configLevel != null && mXP >= ConfigManager.configLevel.GetXPByLevel(mLevel + 1))
            {
                mLevel++;
            }
            Changed();
        }
    }

    void Awake()
    {
        // On first run the device id and starting gold are stored at once, so later launches take
        // the load path. Diamond, level and xp start at 0, 1 and 0.
        if (!PlayerPrefs.HasKey(SGProfileProperty.ID))
        {
            id = SystemInfo.deviceUniqueIdentifier;
            mGold = START_GOLD;
            ForceSave();
            return;
        }
        id = PlayerPrefs.GetString(SGProfileProperty.ID);
        // Values are stored as invariant-culture strings, so decimals parse the same under any
        // device locale. The backing fields are assigned directly, so loading raises no
        // onChangeProperties.
        mGold = float.Parse(PlayerPrefs.GetString(SGProfileProperty.GOLD), CultureInfo.InvariantCulture);
        mDiamond = float.Parse(PlayerPrefs.GetString(SGProfileProperty.DIAMOND), CultureInfo.InvariantCulture);
        mLevel = int.Parse(PlayerPrefs.GetString(SGProfileProperty.LEVEL));
        mXP = int.Parse(PlayerPrefs.GetString(SGProfileProperty.XP));
    }

    private void Changed()
    {
        if (onChangeProperties != null)
        {
            onChangeProperties(true);
        }
    }

    public void ForceSave()
    {
        // PlayerPrefs.Save is not called here, so when the values reach disk is left to Unity.
        PlayerPrefs.SetString(SGProfileProperty.ID, id);
        PlayerPrefs.SetString(SGProfileProperty.GOLD, mGold.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString(SGProfileProperty.DIAMOND, mDiamond.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString(SGProfileProperty.LEVEL, mLevel.ToString());
        PlayerPrefs.SetString(SGProfileProperty.XP, mXP.ToString());
    }

    /// <summary>
    /// Sharing is allowed once a day.
    /// </summary>
    public bool GetAllowShareFacebook()
    {
        // Compares the saved day with today in local time; e.g. a share stored under yesterday's
        // yyyy-MM-dd allows one now. No saved value reads as an empty string and also allows
        // sharing.
        return PlayerPrefs.GetString(LAST_SHARE_FACEBOOK) != DateTime.Today.ToString("yyyy-MM-dd");
    }

    public void SetShareFacebook()
    {
        PlayerPrefs.SetString(LAST_SHARE_FACEBOOK, DateTime.Today.ToString("yyyy-MM-dd"));
    }

    /// <summary>
    /// The player's own info, saved under SGProfileProperty.NAME on first use.
    /// </summary>
    public SGPlayerInfo GetSGPlayerInfoMe()
    {
        SGPlayerInfo me = SGPlayerInfo.GetFromPref(SGProfileProperty.NAME);
        if (me == null)
        {
            // The level is copied from the profile only when this record is first created; later
            // loads return the saved level.
            me = new SGPlayerInfo(0, "Slot Player", string.Empty, mLevel, 0);
            me.SaveToPref(SGProfileProperty.NAME);
        }
        return me;
    }

    public void ResetFreeSpin()
    {
        totalFreeGiftSpin = 0;
    }

    /// <summary>
    /// Takes the fields that the server's user data holds.
    /// </summary>
    public void setupUserDataStart(JSONObject data)
    {
        // Each present field goes through its property setter, so onChangeProperties fires once
        // per field. Because exp is set after level, xp can raise the level further when the
        // config allows it.
        if (data["id"].GetStr() != null)
        {
            id = data["id"].GetStr();
        }
        if (data["gold"].ToString() != "null")
        {
            gold = data["gold"].GetInt();
        }
        if (data["diamon"].ToString() != "null")
        {
            diamond = data["diamon"].GetInt();
        }
        if (data["level"].ToString() != "null")
        {
            level = data["level"].GetInt();
        }
        if (data["exp"].ToString() != "null")
        {
            xp = data["exp"].GetInt();
        }
        // Persists the merged values, with the server's fields replacing the local ones.
        ForceSave();
    }
}
