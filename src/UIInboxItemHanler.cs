/*
 * Runs one inbox row. ItemInit fills its labels from a message, and onNextClick opens the message
 * view and hides the inbox. Accept posts a getAward request. On success the reply handler adds the
 * amount to gold or diamond, reloads the profile from the reply and lowers the inbox count. It
 * also removes the message from InboxManager and destroys the row.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class UIInboxItemHanler : MonoBehaviour
{
	public UILabel txtSender;
	public UISprite imgIconRes;
	public UILabel txtValue;
	public UILabel txtDayLeft;
	public UIImageButton btnAccept;
	public UIInboxDialogHandler inboxDialogHandler;
	public UIInboxMessageHandler messageViewDialogHandler;
	public GameObject inboxDialog;
	public GameObject messageDialog;
	public MessageViewObject messageObj;

	void Start ()
	{
	
	}

void Update ()
	{
	
	}
	
	public bool GetAllowShareFacebook(){
		long lastShareToFacebook = 0;
		DateTime current = DateTime.Now;
		DateTime lastShare = new DateTime(lastShareToFacebook);
		
		
		if(current.DayOfYear == lastShare.DayOfYear && current.Year == lastShare.Year){
						
		}
		
		return true;
	}
	
	public void ItemInit(MessageViewObject obj)
	{
		Debug.Log ("Init");
		messageObj = obj;
		// Both dates are parsed with Convert.ToDateTime under the current culture; an unparsable
		// string throws here.
		DateTime create = Convert.ToDateTime (obj.created_date);
		
		DateTime expired = Convert.ToDateTime (obj.expired_date);
		
		
		TimeSpan createSpan = new TimeSpan (create.Ticks);
		TimeSpan expiredSpan = new TimeSpan(expired.Ticks);
		TimeSpan currentSpan = new TimeSpan (DateTime.Now.Ticks);
		 
		expiredSpan = expiredSpan - createSpan;
		
		// Days left equal the lifetime minus the days passed, floored at 0 and shown as at least
		// 1. A 7-day gift created 10 days ago gives 0, which displays "(1 days)".
		int dayleft = expiredSpan.Days;
		
		int dayPass = (currentSpan - createSpan).Days;
		
		int timeleft = Mathf.Max(0, dayleft - dayPass);
		
		txtDayLeft.text = string.Format("({0} days)",(Mathf.Max(timeleft,1)).ToString());
		txtValue.text = obj.gold.ToString();
		// Type 1 uses the coin sprite; other types keep the prefab's sprite.
		if(obj.type == 1){
			imgIconRes.spriteName = "coin";
		}
	
		txtSender.text = "System send you a Gift.";
	}
	
	public void onNextClick(){
		// Both handlers are looked up from the stored objects on every click.
		inboxDialogHandler = inboxDialog.GetComponent<UIInboxDialogHandler>();
		messageViewDialogHandler = messageDialog.GetComponent<UIInboxMessageHandler>();
		messageViewDialogHandler.show(messageObj);
		inboxDialogHandler.hide();
	}
	
	public void setInboxDialog(GameObject data){
		inboxDialog = data;
	}
	
	public void setMessageDialog(GameObject data){
		messageDialog = data;
	}
	
	public void onClickAccept(){
		fnGetGift ();
	}
		
	public void fnGetGift(){
		Debug.Log("fnGetGift: user_id="+SingletonMono<SGPlayerProfile>.instance.id+"\naward_id:"+messageObj.id);
		
		WWWForm form = new WWWForm();
		
		form.AddField("method", "getAward");
		
		JSONObject p = new JSONObject(JSONObject.Type.OBJECT);
		p.AddField("user_id", SingletonMono<SGPlayerProfile>.instance.id);
		// Quote characters are stripped from the message id before it is sent.
		p.AddField("award_id", messageObj.id.Replace("\"", string.Empty));
		form.AddField("params", p.ToString());
		
		WWW wwwLogin = new WWW(MessageManager.networkConfig.ServerUrl, form);
		
		StartCoroutine(ReceiveResponseData(wwwLogin));
	}
	
	IEnumerator ReceiveResponseData (WWW gameService)
	{
		yield return gameService;
		
		string temp = gameService.text;
		temp = temp.Trim ();
		
		temp = temp.Replace ("\\", "");
		
		
		
		StopCoroutine("gameService.erro");
		
		JSONObject root = new JSONObject(temp);
			
		int error = root.HasField("error") ? root["error"].GetInt() : -1;
		
		Debug.Log ("ReceiveResponseData Login : " + error );
		
		// On failure the reply is only logged; the row and the message stay.
		if (error != 0)	{
						
			Debug.Log ("ReceiveResponseData Login Data error " + error.ToString ());
			yield break;
		}
		
		// The amount is always read from the message's gold field: type 1 adds it to gold, and any
		// other type adds it to diamond.
		if(messageObj.type == 1){
			SingletonMono<SGPlayerProfile>.instance.gold += messageObj.gold;
		}else{
			SingletonMono<SGPlayerProfile>.instance.diamond += messageObj.gold;
		}
		
		
		JSONObject userdata = root ["data"];
			
		// The profile is reloaded from the reply's data whenever it holds an id.
		if (userdata["id"].GetStr() != null) {
				SingletonMono<SGPlayerProfile>.instance.setupUserDataStart(userdata);
			}
			
			
		this.inboxDialogHandler.updateAmount(-1);
			
		Singleton<InboxManager>.instance.Remove(this.messageObj.id);
				
		//remove item from grid and reposition
		UIGrid grid = transform.parent.GetComponent<UIGrid>();
		// The row is detached first so that Reposition lays out the grid without it; Destroy then
		// removes it after the frame.
		transform.parent = null;
		grid.Reposition();
		Destroy(gameObject);
	}
}
