/*
 * Runs a dialog that converts gold to diamonds at 1500 gold per diamond, and diamonds to gold at
 * 1000 gold per diamond. OnBeginShow shows the option group and sets no direction. DiamondGold or
 * GoldDiamond then picks a direction and shows its picker. BtnUp, BtnDown or a vertical touch drag
 * changes the pending amount, kept within what the profile holds. BtnDone shows the confirmation
 * text, and BtnConfirm posts the request, changes the profile at once and returns to the options.
 * The reply coroutine either keeps the change or undoes it.
 */
using UnityEngine;
using System.Collections;

public class UIConvertController : UIBaseDialogHandler
{

	/// <summary>
	/// With none selected, Update, BtnUp and BtnDown change nothing. BtnDone and BtnConfirm treat
	/// every value other than gold as diamond.
	/// </summary>
	public enum ConvertType{
		none,
		diamond,
		gold
	}
	/// <summary>
	/// These are the pending amounts; confirm and cancel both reset them to zero.
	/// </summary>
	private int currConvertGold = 0;
	private int currConvertDiamond = 0;
	public GameObject groupDiamondGold;
	public GameObject groupGoldDiamond;
	public GameObject groupOption;
	public GameObject groupConfirm;
	public ConvertType convertType = ConvertType.none;
	public UILabel txtConfirm;
	public UILabel lbConvertGold;
	public UILabel lbCurrGold;
	public UILabel lbCurrDiamond;
	public UILabel lbConvertDiamond;
	
	
	// Use this for initialization
	void Start ()
	{
		// World x and y are copied into the local position, and z is flattened to 0.
		this.transform.localPosition = new Vector3 (transform.position.x, transform.position.y, 0);
	}

	public void OnClick ()
	{
		// The clicked object's name chooses the action; any other name does nothing.
		switch (UICamera.selectedObject.name) {
		case "BtnClose":
			GuiManager.HidePanel (SingletonMono<GuiManager>.instance.guiConvert);
			break;
		case "BtnDiamondGold":
			DiamondGold();
			Debug.Log("here");
				break;
		case "BtnGoldDiamond":
			GoldDiamond();
			Debug.Log("here");
				break;
		case "BtnUp":
			BtnUp();
			break;
		case "BtnDown":
			BtnDown();
			break;
		case "BtnDone":
			BtnDone();
			break;
		case "BtnConfirm":
			BtnConfirm();
			break;
		case "BtnCancel":
			BtnCancel();
			break;
		}
	}

	public void BtnConfirm(){
		if(convertType == ConvertType.gold){
			convertMoney(SingletonMono<SGPlayerProfile>.instance.id,"gold",currConvertGold);
			// The profile changes at once; a successful reply later overwrites gold and diamond
			// with the server's totals, and any other reply undoes the change. The gold amount is
			// always a whole multiple of 1500, so the division is exact: 4500 gold gives 3 diamonds.
			SingletonMono<SGPlayerProfile>.instance.gold -= currConvertGold;
			SingletonMono<SGPlayerProfile>.instance.diamond += currConvertGold / 1500;

		}else{
			convertMoney(SingletonMono<SGPlayerProfile>.instance.id,"diamond",currConvertDiamond);
			// 3 diamonds add 3000 gold; the reply handler undoes this unless the server reports
			// success.
			SingletonMono<SGPlayerProfile>.instance.gold += currConvertDiamond * 1000;
			SingletonMono<SGPlayerProfile>.instance.diamond -= currConvertDiamond;
		}
		
		currConvertDiamond= 0;
		currConvertGold = 0;
		// Resetting the amounts and calling OnBeginShow returns the dialog to the option screen.
		OnBeginShow(null);
	}
	public void BtnCancel(){
		currConvertDiamond= 0;
		currConvertGold = 0;
		OnBeginShow(null);
	}
	public void BtnDone(){
		groupGoldDiamond.SetActiveRecursively(false);
		groupDiamondGold.SetActiveRecursively(false);
		groupConfirm.SetActiveRecursively(true);
		if(convertType == ConvertType.gold){
			string txt = "Are you want to convert [FFFF00]{0} gold [FFFFFF]to [FFFF00]{1} diamond ?";
			// The text shows both sides of the trade: 3000 gold reads as 2 diamonds.
			txt = string.Format(txt,currConvertGold,currConvertGold / 1500);
			txtConfirm.text = txt;
		}else{
			string txt = "Are you want to convert [FFFF00]{0} diamond [FFFFFF]to [FFFF00]{1} gold ?";
			txt = string.Format(txt,currConvertDiamond,currConvertDiamond * 1000);
			txtConfirm.text = txt;
		}
	}
	/// <summary>
	/// The form carries a method name and a JSON params string, and is posted to the configured
	/// server. Type and quantity go to the coroutine so it can undo the local change.
	/// </summary>
	public void convertMoney (string user_id_ , string type_ , int quantity_)
	{
		WWWForm form = new WWWForm ();
		
		form.AddField ("method", "convertMoney");
		
		JSONObject md = new JSONObject (JSONObject.Type.OBJECT);
		
		md.AddField ("user_id_", user_id_);
		md.AddField ("type", type_);
		md.AddField ("quantity", quantity_);
		
		form.AddField ("params", md.ToString ());
		
		WWW gameService = new WWW (MessageManager.networkConfig.ServerUrl, form);
		
		StartCoroutine (ReceiveConvertData (gameService, type_, quantity_));
	}
	
	IEnumerator ReceiveConvertData (WWW gameService, string type_, int quantity_)
	{
		yield return gameService;
		string temp = gameService.text;
		temp = temp.Trim ();
		
		// Backslashes are removed from the reply before it is parsed as JSON.
		temp = temp.Replace ("\\", string.Empty);
	
		JSONObject root = new JSONObject (temp);
		
		// A reply without an error field counts as -1, so it is handled as a failure.
		int error = root.HasField ("error") ? root ["error"].GetInt () : -1;
		
	
		
		Debug.Log ("ReceiveConvertData  : " + error);
		
		if (error != 0) {
			// This reverses exactly what BtnConfirm applied for the same type and quantity.
			if (type_ == "gold") {
				SingletonMono<SGPlayerProfile>.instance.gold += quantity_;
				SingletonMono<SGPlayerProfile>.instance.diamond -= quantity_ / 1500;
			} else {
				SingletonMono<SGPlayerProfile>.instance.gold -= quantity_ * 1000;
				SingletonMono<SGPlayerProfile>.instance.diamond += quantity_;
			}
			
			StopCoroutine("gameService.erro");
			
			yield break;
		}
		
		StopCoroutine("gameService.erro");
		
		JSONObject userdata = root ["data"];
		
		// On success the server's totals replace the locally adjusted values.
		SingletonMono<SGPlayerProfile>.instance.gold = userdata ["gold"].GetInt ();
		SingletonMono<SGPlayerProfile>.instance.diamond = userdata ["diamond"].GetInt ();
	}

	void Update(){
		if (Input.touchCount > 0) {
			
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				Vector2 deltaPos = Input.GetTouch (0).deltaPosition;
				
				// Every 3 pixels of vertical finger movement make one step, and integer division
				// truncates toward zero. A move of 8 pixels gives 2 steps, which is 2 diamonds or
				// 3000 gold. Moves under 3 pixels change nothing.
				int delta = (int)deltaPos.y/3;
				
				if(convertType == ConvertType.diamond){
					int temp = currConvertDiamond + (1 * delta);
					// A step that would exceed the holdings or go below zero is dropped as a
					// whole. A fast drag near the limit can therefore leave the amount unchanged.
					if(temp <= SingletonMono<SGPlayerProfile>.instance.diamond && temp >=0){
						currConvertDiamond = temp;
						lbConvertDiamond.text = currConvertDiamond.ToString("#,0");
					}
				}else if(convertType == ConvertType.gold){
					int temp = currConvertGold + (1500 * delta);
					if(temp <= SingletonMono<SGPlayerProfile>.instance.gold && temp >=0){
						currConvertGold = temp;
						lbConvertGold.text = currConvertGold.ToString("#,0");
					
					}
				}
				
			
			}
		}
	}
	public void BtnUp(){
			if(convertType == ConvertType.diamond){
				if(currConvertDiamond + 1 <= SingletonMono<SGPlayerProfile>.instance.diamond){
					currConvertDiamond +=1;
					lbConvertDiamond.text = currConvertDiamond.ToString("#,0");
				}
			}else if(convertType == ConvertType.gold){
				// The amount grows by 1500 only while the player holds at least the new total.
				if(currConvertGold + 1500 <= SingletonMono<SGPlayerProfile>.instance.gold){
					currConvertGold +=1500;
					lbConvertGold.text = currConvertGold.ToString("#,0.00");
				}
			}

	}
	public void BtnDown(){
		if(convertType == ConvertType.diamond){
			if(currConvertDiamond > 0){
				currConvertDiamond-=1;
				lbConvertDiamond.text = currConvertDiamond.ToString("#,0");
			}
		}else if(convertType == ConvertType.gold){
			// The amount never goes below zero, since it only shrinks when a full 1500 is present.
			if(currConvertGold >= 1500){
				currConvertGold -=1500;
				lbConvertGold.text = currConvertGold.ToString("#,0.00");
			}
		}
	}

	public override void OnBeginShow (object parameter)
	{
		// Only the option group stays visible, and the direction is cleared until the player picks
		// one.
		groupOption.SetActiveRecursively(true);
		groupGoldDiamond.SetActiveRecursively(false);
		groupDiamondGold.SetActiveRecursively(false);
		groupConfirm.SetActiveRecursively(false);
		convertType = ConvertType.none;
	}
	public void DiamondGold(){
		groupOption.SetActiveRecursively(false);
		groupGoldDiamond.SetActiveRecursively(false);
		groupDiamondGold.SetActiveRecursively(true);
		convertType = ConvertType.diamond;
		
		lbCurrDiamond.text = SingletonMono<SGPlayerProfile>.instance.diamond.ToString("#,0");
		// The picker starts at 1 diamond when the player has any, otherwise at 0.
		if(SingletonMono<SGPlayerProfile>.instance.diamond == 0){
			currConvertDiamond = 0;
			lbConvertDiamond.text = "0";
		}else{
			currConvertDiamond = 1;
			lbConvertDiamond.text = "1";
		}
	}
	public void GoldDiamond(){
		groupOption.SetActiveRecursively(false);
		groupGoldDiamond.SetActiveRecursively(true);
		groupDiamondGold.SetActiveRecursively(false);
		convertType = ConvertType.gold;
		Debug.Log("gold "+SingletonMono<SGPlayerProfile>.instance.gold);
		lbCurrGold.text = SingletonMono<SGPlayerProfile>.instance.gold.ToString("#,0.00");
		// The picker starts at 1500 when the player can afford one diamond, otherwise at 0.
		if(SingletonMono<SGPlayerProfile>.instance.gold < 1500){
			currConvertGold = 0;
			lbConvertGold.text = "0";
		}else{
			currConvertGold = 1500;
			lbConvertGold.text = "1500";
		}
	}
}
