/*
 * Looks up bonus payout rows from the "ConfigBonusPayout" table by scene and draws a random payout
 * coefficient for a scene and bonus pair. OnDataLoaded registers the sceneID index that
 * GetAllObjectIDsByScene queries. GetWinBonus filters that scene's rows by bonus ID, and
 * GetRandomCoefficient picks a tier from the row's rates.
 */
using UnityEngine;
using System.Collections.Generic;

using GFramework;

public class ConfigBonusPayout : GConfigDataTable<ConfigBonusPayoutRecord>
{
	public ConfigBonusPayout() : base("ConfigBonusPayout")
	{
	}

    protected override void OnDataLoaded()
    {
        // Registers the sceneID index that FindRecordsByIndex reads in GetAllObjectIDsByScene.
        RebuildIndexField<int>("sceneID");
    }

    public List<ConfigBonusPayoutRecord> GetAllObjectIDsByScene( int _sceneID )
    {
        return FindRecordsByIndex<int>("sceneID", _sceneID);
    }

    public ConfigBonusPayoutRecord GetWinBonus (int _sceneID, int _bonusID)
    {
        List<ConfigBonusPayoutRecord> records = GetAllObjectIDsByScene (_sceneID);
        // Stays null when no row in the scene has the bonus ID; the first matching row wins.
        ConfigBonusPayoutRecord returnConfig = null;
        for (int i = 0; i < records.Count; ++i)
        {
            if (records[i].bonusID == _bonusID)
            {
                returnConfig = records[i];
                break;
            }
        }
        return returnConfig;
    }

    public int GetRandomCoefficient(int _sceneID, int _bonusID)
    {
        ConfigBonusPayoutRecord item = GetWinBonus(_sceneID, _bonusID);
        if (item != null)
        {
            string coefficientString = string.Empty;
            // One roll in [0,1) is checked against running sums of the rates: with big 0.1, medium
            // 0.2 and small 0.3, r = 0.25 picks winMedium and r = 0.7 falls through to winLittle.
            float r = (float)SGUtil.rand.NextDouble();
            if (r < item.winBigRate)
            {
                coefficientString = item.winBig;
            }
            else if(r < item.winBigRate + item.winMediumRate)
            {
                coefficientString = item.winMedium;
            }
            else if (r < item.winBigRate + item.winMediumRate + item.winSmallRate)
            {
                coefficientString = item.winSmall;
            }
            else
            {
                coefficientString = item.winLittle;
            }
            return SGUtil.GetRandomFromDistance(coefficientString);
        }
        Debug.LogError("Bonus Item null");
        return 0;
    }
}
