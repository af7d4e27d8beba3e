/*
 * Shows one inbox message. Awake instantiates the text content under the scroll panel and creates
 * an image widget under uiGrid. show switches to image or text mode by message type, and text mode
 * asks UIMessageHandler to load the message by id. BtnExit shows the inbox list again and hides
 * this view.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInboxMessageHandler : UIBaseDialogHandler
{
		
	public GameObject messageContent;
	public GameObject inboxDialog;
	public UIMessageHandler textHanler;
	public GameObject uiGrid;
	public GameObject textPanel;
	public GameObject scrollPanel;
	public UIScrollBar scrollBar;
	public UISprite loadingSprite;
	
	private UITexture imageContent;
	public UITexture avatarSprite;
	public UILabel titleLabel;
	public UILabel senderLabel;
	
	private Dictionary<string,Texture2D> saveImage = new Dictionary<string, Texture2D> ();
	
	private Dictionary<string,Texture2D> saveAvatar = new Dictionary<string, Texture2D> ();
		
	void Awake()
	{
		init();
	}
	
	void Start()
	{
		scrollBar.scrollValue = 0;
	}
	
	public void init ()
	{
		// The content is built once in Awake, and every later show reuses textPanel and
		// textHanler.
		textPanel = NGUITools.AddChild (scrollPanel, messageContent);
		
		textHanler = textPanel.GetComponentInChildren<UIMessageHandler>();
		
		GameObject obj = new GameObject();
			obj.name = "BG";
			obj.transform.parent = this.uiGrid.transform;
			// The holder sits at (20,120) in the grid, and the texture's top-left pivot is placed
			// at the holder's origin.
			obj.transform.localPosition = new Vector3(20,120,0);
			obj.transform.localScale = Vector3.one;
			obj.layer = uiGrid.layer;
			
			this.imageContent = NGUITools.AddWidget<UITexture> (obj);
			imageContent.shader = Shader.Find ("Unlit/Transparent Colored");
			imageContent.pivot = UIWidget.Pivot.TopLeft;
			imageContent.transform.localPosition = Vector3.zero;
		
	}
	
	public void OpenMessageText(MessageViewObject obj)
	{
		// If the content prefab has no UIMessageHandler, the text is not loaded.
		if(textHanler){			
			textHanler.InitMessage(obj.id);	
		}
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
			UIInboxDialogHandler handler = inboxDialog.GetComponent<UIInboxDialogHandler>();
			handler.show();
			this.hide();
			Debug.Log ("Exit");
			break;
		}
	}
	
	/// <summary>
	/// The name fills the sender label and the status fills the title; the avatar argument is not
	/// used.
	/// </summary>
	public void initSender(string avatar,string name,string status){
		senderLabel.text = name;
		titleLabel.text = status;
	}
		
	public void hide(){
		gameObject.SetActiveRecursively(false);
	}
	
	public void show(MessageViewObject obj){
		gameObject.SetActiveRecursively(true);
		// Image messages leave loadingSprite as it is; text messages hide it.
		if(obj.type == SGUtil.INBOX_IMAGE_TYPE){			
			uiGrid.SetActiveRecursively(true);
			textPanel.SetActiveRecursively(false);
		}else{
			loadingSprite.enabled = false;
			uiGrid.SetActiveRecursively(false);
			textPanel.SetActiveRecursively(true);
			OpenMessageText(obj);					
		}
		// Every opening scrolls back to the top.
		scrollBar.scrollValue = 0;
		updateBottom(obj);
	}
	
	private void updateBottom(MessageViewObject obj){
		
		
	}
}
