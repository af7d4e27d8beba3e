/*
 * Runs a timed big-win panel. On each enable it scales the panel in and restarts a clock, starts
 * the coin machine at 0.8 seconds, and swings two lights from 1.2 to 5 seconds. It then scales the
 * panel out and parks the clock at -1. scaleComplete hides the panel and, with a valid Facebook
 * session and sharing allowed, shows a yes/no dialog whose callback posts a localized message with
 * the player's name.
 */
using UnityEngine;
using SG.MessageBox;
using GFramework;
public class LightRotate : MonoBehaviour {
	
	float lifeTime=0;
	public float timeStartRotate=0;
	float timeRotate=0;
	public GameObject light1;
	public GameObject light2;
	public GameObject coinMachine;
	
	/// <summary>
	/// Degrees per second, with its sign flipped every 0.9 seconds in rotateLight, so the two
	/// lights swing back and forth in opposite directions.
	/// </summary>
	float angleVelocity = 8;
	
	// Runs the whole sequence each time the panel is shown
	void OnEnable () 
	{
		timeStartRotate=0;
		SGUtil.DoTween("Scale_L",this.gameObject,this.gameObject);
	}
	// Update is called once per frame
	void Update () 
	{
		// The branches are tried in order, so the >= 5 test comes before the < 5 one, and clock
		// values from 1.2 up to 5 fall through to rotation. Setting -1 at 5 seconds stops the
		// sequence from repeating until OnEnable resets the clock to 0.
		if(timeStartRotate < 0)
		{
			lifeTime+=Time.deltaTime;
		}
		else if(timeStartRotate < 0.8f)
		{
			// play pokey after 0.8s
			timeStartRotate+=Time.deltaTime;
			if(timeStartRotate>=0.8f)
			{
				CoinHandler coinHandler = coinMachine.GetComponent<CoinHandler>();
				coinHandler.StartMachine();
			}
		}
		else if(timeStartRotate < 1.2f)
		{
			timeStartRotate+=Time.deltaTime;
		}
		else if(timeStartRotate >= 5 ) 
		{		
			SGUtil.DoTween("Scale_S",this.gameObject,this.gameObject);
			timeStartRotate=-1;
		}
		else if(timeStartRotate < 5)
		{
			rotateLight();
			timeStartRotate+=Time.deltaTime;					
		}
	}
	
	void rotateLight()
	{
		timeRotate+=Time.deltaTime;
		if(timeRotate>0.9f)
		{
			timeRotate=0;
			angleVelocity=-angleVelocity;
		}
		light1.transform.Rotate(0f, 0f, -angleVelocity*Time.deltaTime);
		light2.transform.Rotate(0f, 0f, +angleVelocity*Time.deltaTime);
	}
	public void scaleComplete()
	{		
		GuiManager.HidePanel(SingletonMono<GuiManager>.instance.guiBigWinHandler);
		if(!FacebookAndroid .isSessionValid())
		{
			return;
		}		
		if(SingletonMono<SGPlayerProfile>.instance.GetAllowShareFacebook() == true)
		{		
			GUIMessageDialog.Show(OnShareFacebook, ManualSingletonMono<SGLocalization>.instance.GetString(2030), "Information", MessageBoxButtons.YesNo);
		}
		
	}
	
	public bool OnShareFacebook(SG.MessageBox.DialogResult result)
	{
		Debug.Log("OnShareFacebook:" + result);
		SingletonMono<SGPlayerProfile>.instance.SetShareFacebook();
		
		// The caption is a localized lead-in, then the player's name, then a localized ending.
		string caption="";
		caption+=ManualSingletonMono<SGLocalization>.instance.GetString(2031);
		caption+=SingletonMono<SGPlayerProfile>.instance.GetSGPlayerInfoMe().name;
		caption+=ManualSingletonMono<SGLocalization>.instance.GetString(2032);
		
		Facebook.instance.postMessageWithLinkAndLinkToImage(caption,
		                                                    ManualSingletonMono<SGLocalization>.instance.GetString(2042),
		                                                    ManualSingletonMono<SGLocalization>.instance.GetString(2043),
		                                                    ManualSingletonMono<SGLocalization>.instance.GetString(2041),
		                                                    ManualSingletonMono<SGLocalization>.instance.GetString(2043),
		                                                    CompletionHandler);
		
		return true;
	}
	
	
	void CompletionHandler(string error, object result)
	{
		if(error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			Debug.Log("completionHandler completionHandler");
		}
	}
}
