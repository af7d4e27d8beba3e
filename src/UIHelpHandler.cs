/*
 * Shows the current scene's help pages as textures in a grid, one page at a time, and pages
 * through them with a MySlider of width 1. OnBeginShow rebuilds the pages and button sprites only
 * when the scene differs from the last build. It also disables the main game buttons when a
 * GameUIComponent is passed, and onExitClick turns them back on. Left and right clicks shift the
 * slider, start a tween on the panel and swap the z of the old and new page. onCompleteMove must
 * then unlock the slider before another move can happen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIHelpHandler: UIBaseDialogHandler
{
	
	/// <summary>
	/// These suffixes are appended to the scene's help prefix to name the normal, pressed and
	/// disabled sprites.
	/// </summary>
	private const string BACKTOGAME_1 = "_backtogame_01";
	private const string BACKTOGAME_2 = "_backtogame_02";
	private const string BACKTOGAME_3 = "_backtogame_03";
	
	private const string BACK_1 = "_back_01";
	private const string BACK_2 = "_back_02";
	private const string BACK_3 = "_back_03";
	
	private const string NEXT_1 = "_next_01";
	private const string NEXT_2 = "_next_02";
	private const string NEXT_3 = "_next_03";
	
	public GameObject panel;
	
	public UIImageButton BtnLeft;
	public UIImageButton BtnRight;
	public UIImageButton BtnExit;
	
	public UIGrid uiGrid;

	public UITexture bgTeture;
	
	public GameUIComponent mainGameUI;
	
	/// <summary>
	/// Holds the scene the pages were last built for; -1 makes the first show build unless the
	/// scene id is itself -1.
	/// </summary>
	private int saveState = -1;
	
	/// <summary>
	/// Until the first build this slider has maxItem 0, so both check methods return false and both
	/// arrows start disabled.
	/// </summary>
	private MySlider slider = new MySlider ();
	
	private Dictionary<string,GameObject> saveImg = new Dictionary<string, GameObject> ();
	
	/// <summary>
	/// Holds the page widgets in load order, so a slider index selects its page.
	/// </summary>
	private ArrayList uiTextureList = new ArrayList ();
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	}
	
	public void onLeftClick ()
	{
		// The start index is saved before Back changes it, so the page being left can be found.
		int start = slider.startIndex;
		// Back returns 0 on the first page or while a previous move is still locked, and then
		// nothing happens.
		int indexBack = slider.Back (1);
		if (indexBack > 0) {
			SGUtil.DoTween ("Left", gameObject, panel);
			
			UITexture oldPage = (UITexture)uiTextureList [start];
			Vector3 localPos = oldPage.gameObject.transform.localPosition;
			localPos.z = 0;
			oldPage.gameObject.transform.localPosition = localPos;
			
			// The new current page gets z -0.1, and the page it replaces goes back to 0.
			UITexture newPage = (UITexture)uiTextureList [slider.startIndex];
			localPos = newPage.gameObject.transform.localPosition;
			localPos.z = -0.1f;
			newPage.gameObject.transform.localPosition = localPos;
			
		}
	}
	
	public void onRightClick ()
	{
		int start = slider.startIndex;
		
		int indexNext = slider.Next (1);
		
		if (indexNext > 0) {
			
			SGUtil.DoTween ("Right", gameObject, panel);
			
			
			UITexture oldPage = (UITexture)uiTextureList [start];
			Vector3 localPos = oldPage.gameObject.transform.localPosition;
			localPos.z = 0;
			oldPage.gameObject.transform.localPosition = localPos;
			
			UITexture newPage = (UITexture)uiTextureList [slider.startIndex];
			localPos = newPage.gameObject.transform.localPosition;
			localPos.z = -0.1f;
			newPage.gameObject.transform.localPosition = localPos;
			
		}
	}
	
	public void onCompleteMove ()
	{
		// This unlocks the slider; without this call, Next and Back keep returning 0.
		slider.isCanRun = true;
		
		
		// Each arrow stays enabled only while one more step in its direction fits.
		BtnLeft.isEnabled = slider.checkCanRunBack (1);
		BtnRight.isEnabled = slider.checkCanRunNext (1);
		
	}
	
	public void onExitClick ()
	{
		Debug.Log ("Back to game");
		if (mainGameUI != null) {
			mainGameUI.SetEnableAllButtons (true);
		}
		GuiManager.HidePanel (SingletonMono<GuiManager>.instance.guiHelpDialogHanger);
	
	}
	
	private void AddUItexture (string texture)
	{
		// The key includes the scene, so one texture name used in two scenes loads twice. Within
		// one build of the pages it loads once; a rebuild clears the keys with the pages.
		string key = SingletonMono<SGPlayerController>.instance.CurrentScene + "_" + texture;
		if (!saveImg.ContainsKey (key)) {

			// Loads the texture from a Resources path, for example the scene's help path joined
			// with a page name.
			Texture2D myTexture2D = (Texture2D)Resources.Load (texture, typeof(Texture2D));
			
			GameObject obj = new GameObject ();
			obj.name = "BG";
			obj.transform.parent = this.uiGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.layer = uiGrid.gameObject.layer;
			
			
			
			UITexture page = NGUITools.AddWidget<UITexture> (obj);
			page.shader = Shader.Find ("Unlit/Transparent Colored");
			page.mainTexture = myTexture2D;
			page.MakePixelPerfect ();
			Vector3 localScale = page.transform.localScale;
			
			// The x scale is set to 778, while y and z keep the pixel-perfect size.
			localScale.x =  778;
			float currRatio = (float)Screen.width / (float)Screen.height;
			
			// Screens narrower than 1.51:1 shrink the holder object to 0.9; 4:3 (1.33) shrinks,
			// while 16:9 (1.78) keeps full size.
			if(currRatio < 1.51f){
				obj.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			}
			
			page.transform.localScale = localScale;
			uiTextureList.Add (page);
			
			saveImg[key] = obj;
		}
	}
	
	private void updateButtonImage (ConfigStateGameRecord config)
	{
		string prefix = config.prefixHelp;
		
		float x = config.helpGridX;
		float y = config.helpGridY;
		
		float buttonY = config.helpButtonY;
		
		
		Vector3 localPos = uiGrid.transform.localPosition;
		localPos.x = x;
		localPos.y = y;
		uiGrid.transform.localPosition = localPos;
		
		
		BtnExit.normalSprite = prefix + BACKTOGAME_1;
		BtnExit.pressedSprite = prefix + BACKTOGAME_2;
		BtnExit.disableSprite = prefix + BACKTOGAME_3;
		BtnExit.target.spriteName = BtnExit.normalSprite;
		setLocationYUtil (BtnExit.gameObject, buttonY);
		
		BtnLeft.normalSprite = prefix + BACK_1;
		BtnLeft.pressedSprite = prefix + BACK_2;
		BtnLeft.disableSprite = prefix + BACK_3;
		BtnLeft.target.spriteName = BtnLeft.normalSprite;
		// Both arrows sit one unit below the exit button's y.
		setLocationYUtil (BtnLeft.gameObject, buttonY - 1);
		
		BtnRight.normalSprite = prefix + NEXT_1;
		BtnRight.pressedSprite = prefix + NEXT_2;
		BtnRight.disableSprite = prefix + NEXT_3;
		BtnRight.target.spriteName = BtnRight.normalSprite;
		setLocationYUtil (BtnRight.gameObject, buttonY - 1);
		
	}
	
	private void setLocationYUtil (GameObject go, float y)
	{
		Vector3 localPos = go.transform.localPosition;
		localPos.y = y;
		go.transform.localPosition = localPos;
	}
	
	
	
	
	public override void OnBeginShow (object param)
	{
		if (param != null) {
			mainGameUI = (GameUIComponent)param;
			mainGameUI.SetEnableAllButtons (false);
		}
		
		// The dialog is inactive during the rebuild and is reactivated below.
		gameObject.SetActiveRecursively (false);
		
		int currScene = SingletonMono<SGPlayerController>.instance.CurrentScene;
		if (currScene != saveState) {

			// Panel x goes back to 0, which undoes any scrolling left by earlier tweens.
			Vector3 localPos = panel.transform.localPosition;
			localPos.x = 0;
			panel.transform.localPosition = localPos;
			
			// saveState is updated even when no config is found; old pages and the old slider then
			// stay in place.
			saveState = currScene;
			
			ConfigStateGameRecord config = ConfigManager.configStateGame.GetStateID (currScene);
			
			if (config != null) {
				
				// Child objects, the page list and the keys are cleared together so that the
				// indexes stay aligned.
				SGUtil.DeleteAllChilds (uiGrid.gameObject);
				uiTextureList.Clear ();
				saveImg.Clear ();
				for (int i=0; i < config.GetListHelpName().Count; i++) {
					string textureName = config.PathHelp + config.GetListHelpName ()[i];
					AddUItexture (textureName);
				}
				int size = config.GetListHelpName().Count;
				// With a window of one page, 3 pages give maxItem 3, startIndex 0 and endIndex 0.
				slider = new MySlider (size, 1);
				
				uiGrid.Reposition ();
				updateButtonImage (config);
			}
		}
		
		gameObject.SetActiveRecursively (true);
		
		// The disabled image follows each arrow's enabled state.
		bool checkLeft = slider.checkCanRunBack (1);
		BtnLeft.isEnabled = checkLeft;
		BtnLeft.IsShowingDisableImg = !checkLeft;
		
		bool checkRight = slider.checkCanRunNext (1);
		BtnRight.isEnabled = checkRight;
		BtnRight.IsShowingDisableImg = !checkRight;
		
	}
}
