/*
 * Connects Unity to the current Android activity to run in-app purchases and applies their results
 * to the player profile. Init runs once: it makes sure a persistent InAppBillingBinding GameObject
 * exists, then calls the activity's InitPayment with the public key. BuyItem initializes on demand
 * and forwards the item ID to the activity. The instance methods receive string results and update
 * the static isSuccessInit flag, the player's diamonds or gift data.
 */
using UnityEngine;
using SG;

public class InAppBillingBinding : MonoBehaviour
{
    private const string SKU_BUY_TYPE_01 = "type01";
    private const string SKU_BUY_TYPE_02 = "type02";
    private const string SKU_BUY_TYPE_03 = "type03";
    private const string SKU_BUY_TYPE_04 = "type04";
    private const string SKU_BUY_TYPE_05 = "type05";
    private const string SKU_BUY_TYPE_06 = "type06";

    /// <summary>
    /// Set only by Init; if it stays null, BuyItem returns without doing anything.
    /// </summary>
    static AndroidJavaObject obj_Activity;
    static bool isInit = false;

    static string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";

    public static void CreateObject()
    {
        if (FindObjectOfType(typeof(InAppBillingBinding)) == null)
        {
            GameObject g = new GameObject("InAppBillingBinding");
            g.AddComponent<InAppBillingBinding>();
            DontDestroyOnLoad(g);
        }
    }

    /// <summary>
    /// Starts true, so purchases are allowed until InAppInitFinish reports a failed status.
    /// </summary>
    static bool isSuccessInit = true;
    public static void Init()
    {
        if (isInit)
            return;
        // The flag is set before any JNI work, so an exception below still blocks every later Init
        // call, and obj_Activity stays null.
        isInit = true;
        if (FindObjectOfType(typeof(InAppBillingBinding)) == null)
        {
            GameObject g = new GameObject("InAppBillingBinding");
            g.AddComponent<InAppBillingBinding>();
            DontDestroyOnLoad(g);
        }
        Debug.LogError("SG In app Billing in Unity Android Initial");
        // The thread must be attached to the JVM before the AndroidJavaClass calls below.
        AndroidJNI.AttachCurrentThread();
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            obj_Activity.Call("InitPayment", base64EncodedPublicKey);
            Debug.LogError("SG Unity :" + obj_Activity.GetRawClass().ToString() + "," + obj_Activity.GetRawObject().ToString());
        }
    }


    public static void Destroy()
    {
    }

    /// <summary>
    /// Buy item with define item ID
    /// </summary>
    /// <param name="itemID">mã sản phẩm</param>
    public static void BuyItem(string itemID)
    {
        if (!isInit)
            Init();
        if (obj_Activity == null)
            return;
        Debug.LogError("SG obj_InAppBilling ok !" + obj_Activity.ToString());
        // This stays true unless InAppInitFinish has already run with a failing status.
        if (!isSuccessInit)
        {
            GUIMessageDialog.Show(null, "You must add account for your device first"); 
        }
        else
        {
            GUIMessageDialog.Show(null, " BuyItem ");
            obj_Activity.Call("BuyItem", itemID);
        }
    }

    void InAppPurcharseFinish(string purchaseID)
    {
        
        GUIMessageDialog.Show(null,purchaseID, " InAppPurcharseFinish ");
        
        int goldBonus = 0;
        
        Debug.LogError("InAppPurcharseFinish");
        // A configured pack adds goldValue plus goldBonus, so 100 and 20 give 120; an unknown ID
        // gives a flat 2000.
        ConfigPaymentMethodRecord config = 
            ConfigManager.configPaymentMethod.GetPackByID(purchaseID);
        if (config != null)
            goldBonus = config.goldValue + config.goldBonus;
        else
            goldBonus = 2000;
        SingletonMono<SGPlayerProfile>.instance.diamond +=  goldBonus;
        GUIMessageDialog.Show(null,"Purchase successful. You got " + goldBonus + " diamond");
    }

    void InAppInitFinish(string status)
    {
        // This is a substring test, so any status text that contains "-101" counts as a failure.
        if (status.Contains("-101"))
        {
            isSuccessInit = false;
            GUIMessageDialog.Show(null, "You must add account for your device first");
        }
        else
        {
            Debug.LogError("SG Unity Init In App billing OK");
        }

    }

    void OnRequestData(string result)
    {
        Debug.Log("SG Receive request data:" + result);
        GUIMessageDialog.Show(null, result, "OnRequestData", SG.MessageBox.MessageBoxButtons.OK);
        // If GetData returns null, the profile is left unchanged.
        SGGiftDataInfo giftData = SGGiftDataInfo.GetData(result);
        if(giftData!=null)
            SingletonMono<SGPlayerProfile>.instance.sgUserAllGiftData.AddGiftData(giftData);

    }
}
