/*
 * Keeps the HUD's gold, diamond and level widgets in step with the shared player profile. Start
 * subscribes to profile changes and adds a repeating scheduler job, and both call UpdateProfile,
 * which refreshes all three widgets and forces a profile save. Gold and diamond count toward the
 * new value in a one-second linear HOTween instead of jumping.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Framework;

public class ProfileHubControl : MonoBehaviour {

	public UILabel 		goldLabel;
	public UILabel 		levelLabel;
	public UISlider 	levelProcessUI;
	public UILabel 		diamondLabel;
	float uiTargetGold = -1f;
	/// <summary>
	/// HOTween finds this field by the string passed to Prop, so renaming it breaks the count-up;
	/// -1 means nothing has been shown yet.
	/// </summary>
	public float uiCurGold = -1f;

	float uiTargetDiamond = -1f;
	public float uiCurDiamond = -1f;
	int curXP = -1;
	protected GFramework.JobScheduler scheduler = new GFramework.JobScheduler();
	SGPlayerProfile profile;
	void Start () 
	{
		BaseSingleton<UIManager>.Instance.hudProfile = this;
		profile = SingletonMono<SGPlayerProfile>.instance;
		profile.onChangeProperties += UpdateProperties;
		UpdateProfile();	
		
		scheduler.AddJob("update_coin", OnUpdateProfileInterval, 200, 200, null);
	}
	protected bool OnUpdateProfileInterval(object param)
	{
		UpdateProfile();				
		return true;
	}

	private void UpdateProperties(bool changed)
	{
		UpdateProfile();
	}
	void OnDestroy () 
	{
		// The profile lives on across scenes and stops calling this panel.
		if (profile)
			profile.onChangeProperties -= UpdateProperties;
	}
	

	void Update () 
	{
	}
	public void SetGold(float gold)
	{
		// Two decimals with group separators, so 1234567.5 shows as 1,234,567.50.
		goldLabel.text = ((double)gold).ToString("#,0.00");
	}
	public void SetDiamond(float diamond)
	{
		diamondLabel.text = diamond.ToString("#,0");
	}											 
	
	public void UpdateProfile()
	{
		UpdateGold();
		UpdateDiamond();
		UpdateLevel();
		SingletonMono<SGPlayerProfile>.instance.ForceSave();
	}
	
	public void UpdateGold()
	{
		if(goldLabel == null)
			return;
		
		uiTargetGold = SingletonMono<SGPlayerProfile>.instance.gold;
		// A value within 0.001 of the target counts as unchanged, so repeated refreshes start no
		// new tween.
		if(Math.Abs(uiCurGold - uiTargetGold) < 0.001f)
			return;
		
		if(uiTargetGold < 0.001f)
		{
			uiCurGold = uiTargetGold;
			SetGold(uiCurGold);
			return;
		}
		
		
		TweenParms parms = new TweenParms()
				.Prop("uiCurGold", uiTargetGold)
				.Delay(0)
				.Ease(EaseType.Linear)				
				.OnUpdate(()=>{SetGold(uiCurGold);});
		HOTween.To(this, 1f, parms);
	}
	
	public void UpdateDiamond()
	{
		if(diamondLabel == null)
			return;
		
		uiTargetDiamond = SingletonMono<SGPlayerProfile>.instance.diamond;
		
		// Unlike gold, there is no unchanged check here, so each call with a non-negative value
		// starts a new tween.
		if(uiTargetDiamond < 0f)
		{
			uiCurDiamond = uiTargetDiamond;
			SetDiamond(uiCurDiamond);
			return;
		}
		
		TweenParms parms = new TweenParms()
				.Prop("uiCurDiamond", uiTargetDiamond)
				.Delay(0)
				.Ease(EaseType.Linear)				
			.OnUpdate(()=>{SetDiamond(uiCurDiamond);});
		HOTween.To(this, 1f, parms);
	}
	public void UpdateLevel()
	{
		if(ConfigManager.configLevel==null)
			return;
		
		if(levelLabel == null)
			return;
		
		// The label must hold a plain integer, or int.Parse throws.
		int showlevel = int.Parse(levelLabel.text);
		
		
		if(curXP == SingletonMono<SGPlayerProfile>.instance.xp && showlevel == SingletonMono<SGPlayerProfile>.instance.level)
		{
			return;
		}			
		
		// The level-up panel opens only when the shown level is positive and below the profile's
		// level, so a label showing 0 gives no popup.
		if(showlevel < SingletonMono<SGPlayerProfile>.instance.level && showlevel > 0)
		{
			GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiLevelUpHander, SingletonMono<SGPlayerProfile>.instance.level);
		}
		
		showlevel = SingletonMono<SGPlayerProfile>.instance.level;
		curXP = SingletonMono<SGPlayerProfile>.instance.xp;
		
		int maxXP = ConfigManager.configLevel.GetXPByLevel(showlevel+1);
		
		levelLabel.text = showlevel.ToString();
		// Progress is the current XP over the next level's XP, capped at 1. For example, 150 of
		// 200 gives 0.75.
		float process = (float)curXP/(float)maxXP;
		if(process > 1f)
			process = 1f;
		levelProcessUI.sliderValue = process;
	}
	
	public Vector3 GetTargetPos(string type)
	{
		return new Vector3(0, 0, 0);
	}
}
