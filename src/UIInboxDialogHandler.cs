/*
 * Lists the inbox messages kept by InboxManager as rows in a grid. On Start it creates a sample
 * message if nothing is stored, adds one row per message and shows the count. Rows call
 * updateAmount with -1 when a gift is accepted. The message view uses show and hide to switch with
 * this list.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIInboxDialogHandler : UIBaseDialogHandler
{
	public GameObject RootGrid;
	public GameObject InboxItem;
	public GameObject messageViewDialog;
	public GameObject composeDialog;
	public UILabel txtAmountItem;
	private int countItem;
	
	void Start ()
	{
		Dictionary <string,MessageViewObject> itemList = new Dictionary<string, MessageViewObject>();
		
		// With no stored inbox a sample message is created first, and the second check then loads
		// it.
		if(!PlayerPrefs.HasKey(SGUtil.SLOT_INBOX)){
			Singleton<InboxManager>.instance.createVirtualMessage();
		}
		
		if (PlayerPrefs.HasKey (SGUtil.SLOT_INBOX)) {
			itemList = Singleton<InboxManager>.instance.getItemData ();
		}
        
		foreach (KeyValuePair<string, MessageViewObject> Email in itemList) { 
			Debug.Log(" itemList Email value.Value ");
			AddItem(Email.Value);
		} 
		RootGrid.GetComponent<UIGrid> ().Reposition ();
		countItem = itemList.Count;
		updateAmount ();
	}
	
	public void updateAmount(int value = 0){
		countItem += value;
		// Zero or below shows the empty text, 1 uses the singular and larger counts use the
		// plural.
		if(countItem <=0){
			txtAmountItem.text = "You have no message.";
		}else if(countItem == 1){
			txtAmountItem.text = string.Format("You have {0} message",countItem);
		}else{
			txtAmountItem.text = string.Format("You have {0} messages",countItem);
		}
	}
	
	private void AddItem (MessageViewObject obj)
	{
		// Each row gets this dialog and the message view, so it can switch between them and update
		// the count.
		GameObject mailItem = NGUITools.AddChild (RootGrid, InboxItem);
		UIInboxItemHanler handler = mailItem.GetComponent<UIInboxItemHanler>();
		handler.ItemInit(obj);
		handler.setInboxDialog(this.gameObject);
		handler.setMessageDialog(this.messageViewDialog);
		handler.inboxDialogHandler = this;
	}
	
	void Update ()
	{
		
	}
	
	public override void OnBeginShow(object parameter)
	{
		
	}
	
	public void OnClick ()
	{
		switch (UICamera.selectedObject.name) {
		case "BtnExit":
			GuiManager.HidePanel (SingletonMono<GuiManager>.instance.guiInbox);
			break;
		}
	}

	public void hide(){
		gameObject.SetActiveRecursively(false);
	}
	
	public void show(){
		gameObject.SetActiveRecursively(true);
	}
	
	public void ComposeMailClick(){
		GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiMailFriendListDialog,composeDialog);
	}
}
