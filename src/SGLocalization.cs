/*
 * Serves localized text by numeric id. The singleton loads the string config once in Awake.
 * GetString then picks the text for currLang and turns each literal backslash-n into a real line
 * break.
 */
using UnityEngine;

public class SGLocalization : ManualSingletonMono<SGLocalization> {

    public enum Language 
    {
        English,
        Vietnamese,
        Japanese,
        korea
    }

    public Language currLang;

    private ConfigString configString;

    protected override void Awake() {
	    base.Awake();
        LoadDataString();
    }

    public string GetString(int id)
    {
	    // Returns a visible marker instead of throwing when the config is absent or not yet
	    // loaded.
	    if(configString == null || !configString.isLoaded) return "@error: config not loaded@";
	    ConfigStringItem item = configString.GetStringItem(id);
	    if (item == null)
	    {
		    // An unknown id comes back as itself in parentheses; for example, 42 gives "(42)".
		    return string.Format("({0})", id);
	    }
	    // English is preset, so any language without a case below, such as korea, keeps the
	    // English text.
	    string strLang = item.en;
	    switch (currLang)
	    {
		    case Language.English:
			    strLang = item.en;
			    break;
		    case Language.Vietnamese:
			    strLang = item.vn;
			    break;
		    case Language.Japanese:
			    strLang = item.jp;
			    break;
	    }
	    //xu ly show ra man hinh: thay the "\\n" bang "\n" (xuong dong)
	    string[] sParts = strLang.Split(new string[]{"\\n"}, System.StringSplitOptions.None);
	    strLang = string.Empty;
	    // Rejoins the parts with a newline between them and none at the end; for example, "A\nB"
	    // as stored splits into A and B and becomes A, a line break, then B.
	    for (int i = 0; i < sParts.Length; ++i)
	    {
		    if (i == sParts.Length - 1)
		    {
			    strLang += sParts[i];
			    break;
		    }
		    strLang += sParts[i] + "\n";
	    }
	    return strLang;
    }

    private void LoadDataString()
    {
	    try
	    {
	        // The null check means the config loads only once, and later calls keep what is
	        // already loaded.
	        if (configString == null)
	        {
	            configString = new ConfigString();
	            configString.BeginLoadAppend();
	            //load file mac dinh game
	            configString.LoadFromAssetPath("Config/ConfigString");
	            configString.EndLoadAppend();
			    Debug.Log("Config [" + configString.GetName() + "] loaded");
	        }
	    }
	    catch (System.Exception e)
	    {
		    Debug.Log("Load Config [" + configString.GetName() + "] Error = " + e);
	    }	    
    }
}
