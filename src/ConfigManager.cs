/*
 * Loads each config table from its asset path into a static field that the rest of the game reads;
 * ConfigPayoutRate, for example, reads configLevel through ConfigManager. Init runs Init1 through
 * Init4 in that order, and each group can also be called on its own. Each table is loaded by
 * LoadDataConfig, which creates the table and appends the listed paths between the begin and end
 * append calls.
 */
using System;
using UnityEngine;
using FileHelpers;

public class ConfigManager : Singleton<ConfigManager>
{

    #region Thong tin config
    /// <summary>
    /// These static fields are shared by every ConfigManager instance. Each one stays null until
    /// its table loads without throwing.
    /// </summary>
    public static ConfigString configString;
    public static ConfigPaymentMethod configPaymentMethod;
    public static ConfigLevel configLevel;
    public static ConfigPayoutRate configPayoutRate;
    public static ConfigBonusPayout configBonusPayout;
    public static ConfigStateGame configStateGame;
    #endregion
    #region Load Config


    /// <summary>
    /// Loads a table only while its static field is still null, so repeated Init calls keep the
    /// first load; a load that fails leaves the field null again. All given paths are appended
    /// into one table.
    /// </summary>
    void LoadDataConfig<TConfigTable>(ref TConfigTable configTable, params string[] dataPaths) where TConfigTable : GFramework.IConfigDataTable, new()
    {
        try
        {
            if (configTable == null)
            {
                configTable = new TConfigTable();

                // Append all specified configs
                configTable.BeginLoadAppend();

                foreach (string dataPath in dataPaths)
                {
                    configTable.LoadFromAssetPath(dataPath);
                }

                configTable.EndLoadAppend();
                Debug.LogWarning("Config loaded:" + configTable.GetName());
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Load Config Error:" + configTable.GetName() + ", " + e.ToString());
            configTable = default(TConfigTable);
        }

    }
    #endregion

    /// <summary>
    /// ConfigPayoutRate looks up levels through configLevel, so Init2 must have run before any
    /// payout draw is made.
    /// </summary>
    public void Init()
    {
        Init1();
        Init2();
        Init3();
        Init4();
    }
    public void Init1()
    {
        LoadDataConfig<ConfigString>(ref configString, "Config/ConfigString");
    }
    public void Init2()
    {
        LoadDataConfig<ConfigPaymentMethod>(ref configPaymentMethod, "Config/ConfigPaymentMethod");
        LoadDataConfig<ConfigLevel>(ref configLevel, "Config/ConfigLevel");
    }
    public void Init3()
    {
        LoadDataConfig<ConfigPayoutRate>(ref configPayoutRate, "Config/ConfigPayoutRate");
        LoadDataConfig<ConfigBonusPayout>(ref configBonusPayout, "Config/ConfigBonusPayout");
        LoadDataConfig<ConfigStateGame>(ref configStateGame, "Config/ConfigStateGame");
      
    }
    public void Init4()
    {
       
    }

    public void UnLoad()
    {
    }
}
