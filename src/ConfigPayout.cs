/*
 * Defines tab-delimited FileHelpers row layouts, each skipping one header line and lines starting
 * with "//", together with table classes for payment packs, payout rates and per-state game
 * settings. Each table builds its lookup indexes in OnDataLoaded and queries them by field name.
 * ConfigPayoutRate adjusts each object's percentage by the level's payout rate to get a final
 * weight, caching the last scene and level pair. It then runs cumulative-weight draws over those
 * weights to pick column objects, or over totalRate to pick a reward and its win tier.
 */
using System.Collections.Generic;
using FileHelpers;
using System;
using UnityEngine;
#region Định nghĩa 1 dòng trong file cấu hình gói tiền và gold của game
/// <summary>
/// Class định nghĩa định dạng file 
/// </summary>
[DelimitedRecordAttribute("\t"),
 IgnoreFirst(1),
 IgnoreCommentedLines("//")
]
public class ConfigPaymentMethodRecord
{
    /// <summary>
    /// An empty id cell loads as "" rather than null.
    /// </summary>
    [FieldNullValue(typeof(string), "")]
    public string id;
    public string sku;
    public int packID;
    public string payPortID;
    public int goldValue;
    public int goldBonus;
    public string cashValue;
    public string cashType;
    [FieldNullValue(typeof(string), "")]
    public string tag;
}

/// <summary>
/// Class  load file Config gói tiền
/// </summary>
public class ConfigPaymentMethod : GFramework.GConfigDataTable<ConfigPaymentMethodRecord>
{

    #region Constructor
    public ConfigPaymentMethod()
        : base("ConfigPaymentMethod")
    {

    }
    #endregion

    protected override void OnDataLoaded()
    {
        // The index names must match field names exactly, because the lookups below query by these
        // strings.
        RebuildIndexField<string>("id");
        RebuildIndexField<string>("payPortID");
    }

    public ConfigPaymentMethodRecord GetPackByID(string ID)
    {
        return FindRecordByIndex<string>("id", ID);
    }

    public List<ConfigPaymentMethodRecord> GetPacksByPayPortID(string payPortID)
    {
        return FindRecordsByIndex<string>("payPortID", payPortID);
    }
    

}
#endregion

#region Kết quả trả thưởng
/// <summary>
/// Class chứa kết quả trả thưởng
/// </summary>
public class AppearPayoutObject
{
    /// <summary>
    /// A value of -1 marks a field that has not been set. GetRewardRandom fills objectID,
    /// countElement and coEffPayout only when a record is picked, and returns null otherwise.
    /// </summary>
    public int objectID = -1;
    public int countElement = -1;
    public int coEffPayout = -1;
    public int PayOutValue = 0;
   
}

#endregion


#region Định nghĩa 1 dòng trong file cấu hình tỉ lệ trả thưởng của mini game

/// <summary>
/// Class định nghĩa định dạng file 
/// </summary>
[DelimitedRecord("\t"),
IgnoreFirst(1),
IgnoreCommentedLines("//")]
public class ConfigPayoutRateRecord
{
    public int stateID;
    public string nameState;
    public int objectID;
    [FieldNullValue(typeof(string), "")]
    public string objectName;
    public float percentObject;
    /// <summary>
    /// Only the sign of groupType matters in SetupFinalPercentObject. Positive means scaled by the
    /// level payout rate, negative means sharing the weight that scaling removed, and zero means
    /// kept as is.
    /// </summary>
    public float groupType;
    /// <summary>
    /// An empty win cell loads as 0, so that tier pays nothing.
    /// </summary>
    [FieldNullValue(typeof(int), "0")]
    public int win5;
    [FieldNullValue(typeof(int), "0")]
    public int win4;
    [FieldNullValue(typeof(int), "0")]
    public int win3;
    [FieldNullValue(typeof(int), "0")]
    public int win2;

    /// <summary>
    /// GetRewardRandom treats these rates as widths of the win tiers within a record's slot. It
    /// treats totalRate as the slot width before scaling by the level payout rate.
    /// </summary>
    public float win5rate;
    public float win4rate;
    public float win3rate;
    public float win2rate;
    public float totalRate;

    /// <summary>
    /// finalPercent is not read from the file. SetupFinalPercentObject computes it, and the draws
    /// read it.
    /// </summary>
    [FieldIgnored]
    private float finalPercent;

     
    /// <summary>
    /// Maps a match count to its payout coefficient: 2 to 5 return win2 to win5, and any other
    /// count returns 0.
    /// </summary>
    public int getWin(int index)
    {
        int count = 0;
        if(index < 2)
        {
            return count;
        }
        switch (index)
        {
            case 2:
                count = win2;
                break;
            case 3:
                count = win3;
                break;
            case 4:
                count = win4;
                break;
            case 5:
                count = win5;
                break;
            default:
                break; 
               
        }
        return count;
    }

    public float GetFinalPercentObject()
    {
        return finalPercent;
    }
    public void SetFinalPercentObject(float _finalPercent)
    {
        finalPercent = _finalPercent;
    }
}

/// <summary>
///Class load file tỉ lệ trả thưởng của mini game 
/// </summary>
public class ConfigPayoutRate : GFramework.GConfigDataTable<ConfigPayoutRateRecord>
{
    #region Constructor
    public ConfigPayoutRate()
        : base("ConfigPayoutRate")
    {

    }
    #endregion

    /// <summary>
    /// These hold the last scene and level pair used for setup. Both start at 0, so a first call
    /// with scene 0 and level 0 skips setup.
    /// </summary>
    int level;
    int sceneid;
    protected override void OnDataLoaded()
    {
        RebuildIndexField<int>("stateID");
        RebuildIndexField<int>("objectID");
      
    }

    /// <summary>
    /// Returns the records whose stateID equals the scene, in the order the index yields them. The
    /// draws walk this order.
    /// </summary>
    public List<ConfigPayoutRateRecord> GetAllObjectIDsByScene(int _sceneID)
    {
        return FindRecordsByIndex<int>("stateID", _sceneID);
    }

    /// <summary>
    /// Adds up final weights until the sum passes r in [0,1). For example, weights 0.2, 0.5, 0.3
    /// with r = 0.6 give sums 0.2001 then 0.7001, so the second object is picked. If the weights
    /// never pass r, the method logs an error and returns the last record. It depends on
    /// SetupFinalPercentObject having run for this scene.
    /// </summary>
    public int GetObjectIDByPercent(int _sceneID)
    {
        List<ConfigPayoutRateRecord> StateItems = GetAllObjectIDsByScene(_sceneID);

        float fMin = 0.0001f;
        float r = (float)SGUtil.rand.NextDouble();
        for (int i = 0; i < StateItems.Count; i++)
        {
            fMin += StateItems[i].GetFinalPercentObject();
            if (fMin > r)
            {
                return StateItems[i].objectID;
            }
        }
        Debug.LogError("Xem lai cach random !");
        return StateItems[StateItems.Count - 1].objectID;
    }

    /// <summary>
    /// For example, with payoutRate 120, a positive item with percent 0.1 gets f = 0.1 × 0.2 = 0.02
    /// and a final weight of 0.12. positivePercent becomes −0.02, so two negative items each get
    /// their percent minus 0.01, and the total weight stays the same.
    /// </summary>
    public void SetupFinalPercentObject(int _sceneID, int _level)
    {
        if(level != _level || sceneid != _sceneID)
        {
            level = _level;
            sceneid = _sceneID;
            ConfigLevelRecord configLevel = ConfigManager.configLevel.GetLevel(_level);
            List<ConfigPayoutRateRecord> StateItems = GetAllObjectIDsByScene(_sceneID);
            float positivePercent = 0;
            int negativeCount = 0;
            for (int i = 0; i < StateItems.Count; i++)
            {
                ConfigPayoutRateRecord item = StateItems[i];
                if (item.groupType > 0)
                {
                    float f = item.percentObject * (configLevel.payoutRate / 100f - 1);
                    item.SetFinalPercentObject(item.percentObject + f);
                    positivePercent -= f;
                }
                else if (item.groupType < 0)
                {
                    negativeCount++;
                }
                else
                {
                    item.SetFinalPercentObject(item.percentObject);
                }
            }
            // With no negative items, the changes to positive items are not offset, and the
            // weights no longer keep their original sum.
            if (negativeCount > 0)
            {
                float deltaPositive = positivePercent / negativeCount;
                for (int i = 0; i < StateItems.Count; i++)
                {
                    ConfigPayoutRateRecord item = StateItems[i];
                    if (item.groupType < 0)
                    {
                        item.SetFinalPercentObject(item.percentObject + deltaPositive);
                    }
                }
            }
        }
        

    }

    /// <summary>
    /// Draws until it has three distinct object IDs. When the hit object is already taken, continue
    /// moves to the next record, whose cumulative sum is also above r. If no record is left, the
    /// while loop draws again. The loop ends only once three distinct IDs are found.
    /// </summary>
    public int[] GetRandomColObjectID(int _sceneID, int _level)
    {
        SetupFinalPercentObject(_sceneID,_level);
        List<ConfigPayoutRateRecord> StateItems = GetAllObjectIDsByScene(_sceneID);
        List<int> ColPos = new List<int>();
        while (ColPos.Count < 3)
        {
            float fMin = 0.00001f;
            float r = (float)SGUtil.rand.NextDouble();
            for (int i = 0; i < StateItems.Count; i++)
            {
                fMin += StateItems[i].GetFinalPercentObject();
                if (fMin > r)
                {
                    
                    if (ColPos.Contains(StateItems[i].objectID))
                        continue;
                    ColPos.Add(StateItems[i].objectID);
                    break;
                }
            }
        }
        int[] rs = new int[3];
        for (int i = 0; i < 3; i++)
            rs[i] = ColPos[i];
        return rs;
    }
    /// <summary>
    /// Only the first three records take part in the weighted draw. When the draw passes them, or
    /// lands only on taken IDs, a record from index 3 onward is picked uniformly instead.
    /// </summary>
    public int[] GetRandomColExpertObjectID(int _sceneID, int _level)
    {
        SetupFinalPercentObject(_sceneID,_level);
        List<ConfigPayoutRateRecord> StateItems = GetAllObjectIDsByScene(_sceneID);
        ConfigLevelRecord configLevel = ConfigManager.configLevel.GetLevel(_level);
        List<int> ColPos = new List<int>();
        while (ColPos.Count < 3)
        {
            float fMin = 0.00001f;
            float r = (float)SGUtil.rand.NextDouble();
            bool isSet = false;
            for (int i = 0; i < 3; i++)
            {
                fMin += StateItems[i].GetFinalPercentObject();
                if (fMin > r)
                {
                    if (ColPos.Contains(StateItems[i].objectID))
                        continue;
                    ColPos.Add(StateItems[i].objectID);
                    isSet = true;
                    break;
                }
            }
            if (!isSet)
            {
                // Next's upper bound is exclusive, so the index runs from 3 to Count−1. This needs
                // more than three records.
                int i = SGUtil.rand.Next(3, StateItems.Count);
                if (!ColPos.Contains(StateItems[i].objectID))
                    ColPos.Add(StateItems[i].objectID);
            }
        }
        int[] rs = new int[3];
        for (int i = 0; i < 3; i++)
            rs[i] = ColPos[i];
        return rs;
    }
    /// <summary>
    /// A linear search within the scene. It returns null when the scene has no records or none has
    /// that objectID.
    /// </summary>
    public ConfigPayoutRateRecord GetIDObjectIDsByScene(int _sceneID, int _objectID)
    {
        List<ConfigPayoutRateRecord> StateItems = GetAllObjectIDsByScene(_sceneID);
        if(StateItems != null && StateItems.Count > 0)
        {
            for(int i =0; i < StateItems.Count; i++)
            {
                if(StateItems[i].objectID == _objectID)
                {
                    return StateItems[i];
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Uses totalRate scaled by the level's payout rate instead of final weights, so it does not
    /// depend on SetupFinalPercentObject.
    /// </summary>
    public AppearPayoutObject GetRewardRandom(int _sceneID, int _level)
    {
        AppearPayoutObject result = null;
        List<ConfigPayoutRateRecord> StateItems = GetAllObjectIDsByScene(_sceneID);
        float percent = (float)SGUtil.rand.NextDouble();//random sẽ gen ra số trong khoảng 0-1
        ConfigPayoutRateRecord Reward = null;
        float offsetlevel = 0;
        float Payoutrate = ConfigManager.configLevel.GetPayoutRateByLevel(_level);
        // For example, with totalRates 0.19 and 0.3, a payout rate of 1 and a draw of 0.25: 0.25
        // is not below 0.19, so the offset becomes 0.19. The draw is below 0.49, so the second
        // record is picked with 0.06 into its slot. A draw past every slot leaves Reward null.
        for (int i = 0; i < StateItems.Count; ++i)
        {
            if (percent < (offsetlevel + StateItems[i].totalRate * Payoutrate)) // percent = 0.001 rate=0.19 -> offsetlevel 0+0.19 
            { Reward = StateItems[i]; break; }
            offsetlevel += StateItems[i].totalRate * Payoutrate;
        }
      
        if (Reward != null)
        {
            result = new AppearPayoutObject();
            result.objectID = Reward.objectID;
            // The tiers compare the draw's place in the slot, past its start, to cumulative win
            // rates. Example: win5rate 0.01, win4rate 0.02, 0.025 into the slot gives 4; anything
            // past the first three tiers gives 2.
            percent -= offsetlevel;
            if (percent < Reward.win5rate)
            {
                result.coEffPayout = Reward.win5;
                result.countElement = 5;
            }
            else if (percent < Reward.win5rate + Reward.win4rate)
            {
                result.coEffPayout = Reward.win4;
                result.countElement = 4;
            }
            else if (percent < Reward.win5rate + Reward.win4rate + Reward.win3rate)
            {
                result.coEffPayout = Reward.win3;
                result.countElement = 3;
            }
            else
            {
                result.coEffPayout = Reward.win2;
                result.countElement = 2;
            }
        }
       
        return result;
    }
}
#endregion
#region  Định nghĩa 1 dòng trong file cấu hình game config
[DelimitedRecordAttribute("\t"),
 IgnoreFirst(1),
 IgnoreCommentedLines("//")
]
public class ConfigStateGameRecord
{
    /// <summary>
    /// Blank cells load as stateID 1, levelUnlock "1", numLine 9 and numObject 12.
    /// </summary>
    [FieldNullValue(typeof(int), "1")]
    public int stateID;
 
    [FieldNullValue(typeof(string), "1")]
    public string levelUnlock;//level unlock

    [FieldNullValue(typeof(int), "9")]
    public int numLine;//số dòng thưởng

    [FieldNullValue(typeof(int), "12")]
    public int numObject;//số vật phẩm

    public float valueBetDefault;// giá trị mặc đinh
    
    public string pathResource;
    public string namePrefab;//tên prefab gốc cho từng scene
    public string nameBG;//tên bg cho từng scene
    public string pathMachine;
    public string nameMachine;
    public string nameLine;//từng game cần thay đổi

    public string PathHelp;
    public string nameHelp;//từng game cần thay đổi
    public string prefixHelp;//từng game cần thay đổi

    public float helpGridX;
    public float helpGridY;
    public float helpButtonY;

    public float congraPanelX;
    public float congraPanelY;
    public float congraTextY;
    public float congraButtonY;

    // ------------audio
    public string audioFolder;

//mini game resource
    public string minigameBG;
    public string minigameCongra;
    public string minigameOops;

    /// <summary>
    /// Filled on the first GetListHelpName call and reused afterwards, so later changes to nameHelp
    /// are not reflected.
    /// </summary>
    [FieldIgnored]
    private List<string> listHelpName;

    /// <summary>
    /// tên các logo help cách nhau bằng ";" hoặc ","
    /// </summary>
    public List<string> GetListHelpName()
    {
        if(listHelpName == null)
        {
            string[] delimiters = new string[] { ";", "," };
            listHelpName = SGUtil.GetSplitString(nameHelp, delimiters);
        }
       
        return listHelpName;
    }
  
}

/// <summary>
///Class load config 
/// </summary>
public class ConfigStateGame : GFramework.GConfigDataTable<ConfigStateGameRecord>
{
    #region Constructor
    public ConfigStateGame()
        : base("ConfigStateGame")
    {

    }
    #endregion

    protected override void OnDataLoaded()
    {
        RebuildIndexField<int>("stateID");
      
    }

    /// <summary>
    /// Falls back to the first record when no row has the requested stateID. An empty table makes
    /// records[0] throw.
    /// </summary>
    public ConfigStateGameRecord GetStateID(int stateID)
    {
        ConfigStateGameRecord rs = FindRecordByIndex<int>("stateID", stateID);
        if (rs == null)
            rs = records[0];
        return rs;
    }

}

#endregion
