/*
 * Handles clicks in the help dialog: BtnClose and BtnBack both hide the help panel, while BtnLeft
 * and BtnRight are matched but take no action.
 */
using UnityEngine;

public class UIHelpController : UIBaseDialogHandler
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void OnClick ()
	{
		switch (UICamera.selectedObject.name) {
		case "BtnClose":
			GuiManager.HidePanel (SingletonMono<GuiManager>.instance.guiHelpDialogHanger);
			break;
		case "BtnBack":
			GuiManager.HidePanel (SingletonMono<GuiManager>.instance.guiHelpDialogHanger);
			break;
		case "BtnLeft" :
			
			break;
		case "BtnRight" :
			
			break;
		}
	}
}
