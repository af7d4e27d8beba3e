/*
 * Drives one slot machine: Init prepares the reels, the game logic and the bet, and StartSpin
 * charges the bet (skipped during free spins) and sets the reels spinning. Update then moves each
 * spin through two steps: after a short delay SetResultReels draws the symbols and stops the reels
 * one after another, and once every reel reports complete the win is checked and ShowResult picks
 * the scatter, win-line or no-win display. Those display coroutines lead back into StartFreeSpin,
 * which calls StartSpin again while free spins remain. The free-spin fields and genID are the
 * state shared along this path. Scene 100 plays with 3 reels and 3 lines instead of 5 reels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MachineComponent : MonoBehaviour
{
    /// <summary>
    /// Static so the value outlives a scene load: ShowAllWinLines stores the current bet here
    /// before loading the special scene, and Init applies it when CurrentScene is 100.
    /// </summary>
    public static float currentBetAmount = 1;
    
	/// <summary>
	/// Real-time seconds after StartSpin before Update draws the result and begins stopping the
	/// reels.
	/// </summary>
	const float TIME_TO_GET_RESULT = 0.25f;
	/// <summary>
	/// Stagger between reel stops: reel i stops after i * 0.15 s, so on 5 reels the last one waits
	/// 0.6 s.
	/// </summary>
	const float STOP_DELAY = 0.15f;

    // define game type
    public eGameType gameType;
    public GameObject numbersGroup;

    /// <summary>
    /// Paylines offered. OnBet walks this many entries of allLines and OnBetMax bets all of them.
    /// </summary>
    public int numOfLine = 9;
    public int numOfItem = 12;

    /// <summary>
    /// Filled in Awake. OnBet matches each button to a payline by its object name ("1" for the
    /// first line).
    /// </summary>
    private UIImageButton[] allLineBtns;
    

    /// <summary>
    /// False only from StartSpin until Update has shown that spin's result. Starting true keeps
    /// Update from checking wins before any spin.
    /// </summary>
    bool flagShowResult = true;
    /// <summary>
    /// Keyed by reel column plus sprite name, so each symbol gets one animation object per column.
    /// Emptied and destroyed by ResetAnimation.
    /// </summary>
    Dictionary<string, GameObject> animObject = new Dictionary<string, GameObject>();
    /// <summary>
    /// Uses the same column_sprite key scheme as animObject.
    /// </summary>
    Dictionary<string, GameObject> effectBigWin = new Dictionary<string, GameObject>();
    /// <summary>
    /// Generation counter that ResetAnimation increments. ShowAnimation captures it when started
    /// and quits if it has changed by the time its delay ends.
    /// </summary>
    int genID = 101;

    /// ===== VARIABLES =====
    // reels components
    public ReelComponent[] allReelsComp;
    public string spinSound;
    public string freeSpinSound;

	/// <summary>
	/// Payline objects indexed by line id. HideAllLinesAndFrames and OnBet switch them on and off.
	/// </summary>
	[HideInInspector]
    public GameObject[] allLines;
	/// <summary>
	/// Cell frames indexed row * reelCount + column; for example row 1, column 3 on 5 reels is 8.
	/// </summary>
	[HideInInspector]
	public UISprite[] allFrames;
	/// <summary>
	/// Optional per-cell masks. ShowEachLine checks the array length before using an index.
	/// </summary>
	[HideInInspector]
	public GameObject[] allMasks;

    
    public UITexture BG;

    /// <summary>
    /// Result grid as [row][column] with 3 rows. SetResultReels fills it, and CheckWin and the
    /// display coroutines read it.
    /// </summary>
    int[][] resultByLines;
    private MachineModel defaultMachineModel;
    /// <summary>
    /// Time of the last StartSpin (or Init), compared against TIME_TO_GET_RESULT in Update.
    /// </summary>
    private float startSpinTime;
    /// <summary>
    /// False only between StartSpin and the moment Update calls SetResultReels, so the result is
    /// drawn once per spin.
    /// </summary>
    private bool flagSetResult;
    private GameLogic gameLogic;

    // for free spin
    private float freeSpinWinAmount;
    /// <summary>
    /// Free spins still owed. ShowResult subtracts one as each free-spin result is shown.
    /// </summary>
    private int freeSpinAmount;
    private bool freeSpinMode;
    /// <summary>
    /// Counts StartFreeSpin calls in one free-spin run. The closing call with zero is also counted,
    /// so the dialog receives totalFreeSpin - 1.
    /// </summary>
    private int totalFreeSpin;

    #region DRIVE
    /// <summary>
    /// Registers this machine with the UI manager. In the mini-game scene (100) the payline buttons
    /// are hidden because the line count is fixed there.
    /// </summary>
    private void Awake()
    {
		Framework.BaseSingleton<UIManager>.Instance.machineCom = this;
        allLineBtns = GetComponentsInChildren<UIImageButton>();
        if (SingletonMono<SGPlayerController>.instance.CurrentScene == 100)
        {
            foreach (UIImageButton lineBtn in allLineBtns)
            {
                lineBtn.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Hides the left and right number groups. Outside scene 100 it also moves the background to x
    /// = 100, but only when a "Numbers" child exists.
    /// </summary>
    void Start()
    {
        Transform tfNumGroup = transform.FindChild("Numbers");
        if (tfNumGroup != null)
        {
            Transform trgtRightGroup = tfNumGroup.FindChild("RightGroup");
            if (trgtRightGroup != null)
            {
                trgtRightGroup.gameObject.SetActiveRecursively(false);
            }

            Transform trgtLeftGroup = tfNumGroup.FindChild("LeftGroup");
            if (trgtLeftGroup != null)
            {
                trgtLeftGroup.gameObject.SetActiveRecursively(false);
            }

            if (SingletonMono<SGPlayerController>.instance.CurrentScene != 100)
            {
                Transform trfBackground = transform.FindChild("Background");
                trfBackground.transform.localPosition = new Vector3(100, trfBackground.transform.localPosition.y, trfBackground.transform.localPosition.z);
            }
        }
    }
    /// <summary>
    /// Must run before the first spin, because it creates gameLogic and sets the bet that StartSpin
    /// and Update read.
    /// </summary>
    public void Init()
    {
        Application.targetFrameRate = 30;
        Application.runInBackground = true;
        // The reel count is 3 in scene 100 and 5 otherwise. A mismatch with allReelsComp is only
        // logged, and the loops below still index reels up to that count.
        int numOfReel = SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5;
        if (allReelsComp.Length != numOfReel)
        {
            Debug.LogError("num of reel does not match!!!");
        }

        HideAllLinesAndFrames();

        // init reels
        defaultMachineModel = new MachineModel();
        InitAllReels(defaultMachineModel);

        // init game logic
        gameLogic = Framework.BaseSingleton<GameLogicManager>.Instance.CreateGameLogic(gameType);
        // Starts with every payline bet. In the mini-game this is overridden further down.
        Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetLine = numOfLine;
        var levelCfg = ConfigManager.configLevel.GetLevel(SingletonMono<SGPlayerProfile>.instance.level);
        int maxBet = levelCfg.maxBet;

        // set bet data
        float betValue = ConfigManager.configStateGame.GetStateID(SingletonMono<SGPlayerController>.instance.CurrentScene).valueBetDefault;

        // The default bet comes from the state config of the current scene.
        Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetAmount = betValue;

        // Both flags are set true so Update stays idle until StartSpin clears them.
        startSpinTime = Time.realtimeSinceStartup;
        flagSetResult = true;
        flagShowResult = true;


        //if get free gift spin
        if (SingletonMono<SGPlayerProfile>.instance.totalFreeGiftSpin > 0) {
            // Pending gift spins become free spins, and the profile count is set to zero so they
            // are granted only once. AddFreeSpin starts the first spin after ShowWaitNoWin's 0.5 s
            // wait.
            AddFreeSpin (SingletonMono<SGPlayerProfile>.instance.totalFreeGiftSpin);
            SingletonMono<SGPlayerProfile>.instance.totalFreeGiftSpin = 0;
            Framework.BaseSingleton<UIManager>.Instance.gameUI.SetEnableAllButtons (false);
        }

        //if spin in mini game
        if (SingletonMono<SGPlayerController>.instance.CurrentScene == 100)
        {
            //set bet and bet line as Scene1 (normal game)
            Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetAmount = currentBetAmount;
            // The mini-game reuses the bet carried over in the static field and plays 3 lines.
            Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetLine = 3;
        }
        
    }

    /// <summary>
    /// Update runs one spin pipeline through two flag-guarded steps. The result step needs
    /// resultByLines, which SetResultReels fills after TIME_TO_GET_RESULT has passed.
    /// </summary>
    void Update()
    {
        // The check runs once per spin, only after every active reel reports complete. Spin sounds
        // stop before the result is shown.
        if (IsSpinComplete() && !flagShowResult)
        {
            SGAudioManager.instance.StopSound(spinSound);
            SGAudioManager.instance.StopSound(freeSpinSound);
            WinGameData winData = gameLogic.CheckWin(Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetLine, resultByLines, Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetAmount);
            ShowResult(winData);
            flagShowResult = true;
        }

        // Fires once, 0.25 s after StartSpin, to draw the result and stop the reels.
        if (Time.realtimeSinceStartup - startSpinTime > TIME_TO_GET_RESULT && !flagSetResult)
        {
            flagSetResult = true;
            SetResultReels();
        }
    }
    #endregion

    #region AI

    /// <summary>
    /// Hide all frames of slot and all lines
    /// </summary>
    void HideAllLinesAndFrames()
    {

        // Reverses BlinkLine. It disables the alpha tweens and gives each sprite of a line the
        // first sprite's color with alpha set back to 1, then deactivates the line.
        foreach (GameObject line in allLines)
        {
            UITweener[] tweens = line.GetComponentsInChildren<UITweener>();
            foreach (UITweener uit in tweens)
			{
				if (uit != null)
				{
					uit.enabled = false;
					if(line.GetComponentInChildren<UISprite>()!=null)
					{
					   Color temColor = line.GetComponentInChildren<UISprite>().color;
					   temColor.a = 1;	
					   UISprite[] alSprite= line.GetComponentsInChildren<UISprite>();
					    
					   for(int i = 0; i<alSprite.Length;i++)
					   {
					   	     alSprite[i].gameObject.GetComponent<UISprite>().color = temColor;
					   }
					   
					} 
				}
            }
            line.SetActiveRecursively(false);
        }


        // Frames and masks are hidden as well, so a new display starts from a blank grid.
        foreach (var frame in allFrames)
        {
            frame.gameObject.active = false;
        }

        foreach (var mask in allMasks)
        {
            mask.active = false;
        }
    }

	/// <summary>
	/// In free-spin mode one spin is used up before the branch is chosen. The branches are checked
	/// in this order: newly won free spins (scatter), then win lines, then no win.
	/// </summary>
	void ShowResult(WinGameData data)
	{
        if (freeSpinMode)
        {
            freeSpinAmount -= 1;
        }

        if (data.freeSpinsAmount > 0)
        {
            Debug.LogWarning("Get free win " +data.freeSpinsAmount);
            StartCoroutine("ShowAllScater", data);
        }
        else if (data.winLines.Count > 0)
        {
            // Buttons come back only in normal play without a mini-game bonus. During free spins
            // the coroutines chain the next spin instead.
            if (!freeSpinMode)
            {
                if (!data.isMiniGameBonus)
                {
                    Framework.BaseSingleton<UIManager>.Instance.gameUI.SetEnableAllButtons(true);
                }
            }
            else
            {
                // Free-spin winnings add up here for the dialog StartFreeSpin shows when the run
                // ends.
                freeSpinWinAmount += data.TotalWinAmount;
            }

            Framework.BaseSingleton<UIManager>.Instance.gameUI.SetWinAmount(data, freeSpinAmount);

            // The general win sound plays only when no free spins remain, including on the last
            // free spin.
            if (freeSpinAmount == 0)
            {
                SGAudioManager.instance.PlaySound("General/general_win");
            }

            StartCoroutine("ShowAllWinLines", data);

            // Receives the current genID, so a reset before its delay ends cancels it.
            StartCoroutine(ShowAnimation(data, genID));

        }
        else
        {
            StartCoroutine("ShowWaitNoWin");
            Framework.BaseSingleton<UIManager>.Instance.gameUI.SetNoWin();
        }
    }

    /// <summary>
    /// The while/break structure runs once. It marks every cell holding symbol 2, blinks its frame
    /// and animates it, waits, then starts free spins.
    /// </summary>
    IEnumerator ShowAllScater(WinGameData data)
    {
        while (true)
        {
            for (int h = 0; h < 3; h++)
            {
                for (int j = 0; j < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); j++)
                {
                    int slotVal = resultByLines[h][j];
                    if (slotVal == 2)
                    {

                        // Grid cell to frame index: row * columns + column. Row 2, column 4 on 5
                        // reels gives 14.
                        int frameIndex = h * (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5) + j;
                        allFrames[frameIndex].color = SGUtil.COLOR_SCATER.UnityColor;

                        GameObject frameGO = allFrames[frameIndex].gameObject;

                        BlinkLine(frameGO);

                        CreateAnimationObject(frameIndex);
                    }
                }
            }

            yield return new WaitForSeconds(SGUtil.DELAY_SHOW_SCATER);
            HideAllLinesAndFrames();

            Debug.LogWarning("Start free spin");

            // Spins already owed are kept. With 3 left (after ShowResult's decrement) and 10 won,
            // the run continues with 13.
            if (freeSpinMode)
            {
                StartFreeSpin(data.freeSpinsAmount + freeSpinAmount);
            }
            else
            {
                StartFreeSpin(data.freeSpinsAmount);
            }


            break;
        }
    }
    /// <summary>
    /// Blinks every winning line for 2 s. In free-spin mode it then moves on to the mini-game or
    /// the next free spin.
    /// </summary>
    IEnumerator ShowAllWinLines(WinGameData data)
    {
        while (true)
        {
            ShowAll(data);
            yield return new WaitForSeconds(2);

            HideAllLinesAndFrames();

            if (freeSpinMode)
            {
                if (data.isMiniGameBonus && SingletonMono<SGPlayerController>.instance.CurrentScene != 100)
                {
                    SingletonMono<SGPlayerController>.instance.CurrentScene = 100;
                     currentBetAmount = Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetAmount;
                    SceneManager.instance.LoadSceneWithLoading("Scene_Special");
                    break;
                }
                else
                {
                    StartFreeSpin(freeSpinAmount);
                    break;
                }
            }
            else
            {
                // In normal play it cycles the lines one at a time, each shown for 2 s after a 0.5
                // s gap. The loop repeats until StopAllCoroutines runs in ResetSpin or a scene
                // loads.
                yield return new WaitForSeconds(0.5f);
                // A mini-game bonus outside scene 100 switches to scene 100, saves the bet in the
                // static field and loads the special scene.
                if (data.isMiniGameBonus && SingletonMono<SGPlayerController>.instance.CurrentScene != 100)
                {
                    SingletonMono<SGPlayerController>.instance.CurrentScene = 100;
                     currentBetAmount = Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetAmount;
                    SceneManager.instance.LoadSceneWithLoading("Scene_Special");
                    break;
                }
                else
                {
                    foreach (WinLineData line in data.winLines)
                    {
                        yield return new WaitForSeconds(0.5f);
                        ShowEachLine(line);
                        yield return new WaitForSeconds(2);
                        HideAllLinesAndFrames();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Animates the winning symbols after a delay, unless ResetAnimation has bumped genID in the
    /// meantime.
    /// </summary>
    IEnumerator ShowAnimation(WinGameData data, int _genID)
    {
        yield return new WaitForSeconds(SGUtil.DELAY_SHOWANIM_IN_GAME);

        if (genID != _genID)
        {
            yield break;
        }

        foreach (WinLineData line in data.winLines)
        {
            // For lines with slot 1 it scans every column and animates only cells holding symbol
            // 1. Other lines animate their first line.count cells.
            if (line.slot == 1)
            {
                for (int j = 0; j < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); j++)
                {

                    int frameIndex = gameLogic.GetIndexOfCheckLine(line.lineId, j);
                    // Recovers the row from the frame index. On 5 reels, frameIndex 7 with j = 2
                    // gives (7 - 2) / 5 = 1.
                    int slotVal = resultByLines[(frameIndex - j) / (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)][j];
                    if (slotVal == 1)
                    {
                        CreateAnimationObject(frameIndex);
                    }
                }
            }
            else
            {
                for (int j = 0; j < line.count; j++)
                {
                    int frameIndex = gameLogic.GetIndexOfCheckLine(line.lineId, j);
                    CreateAnimationObject(frameIndex);
                }
            }
        }
    }

    /// <summary>
    /// Finds the sprite under a grid cell and attaches its animation. The column is frameIndex %
    /// columns and the row is frameIndex / columns, and the child is named "Slot" +
    /// (stopedSlotIndex + row). For example, on 5 reels frameIndex 11 is column 1, row 2, so a
    /// stopedSlotIndex of 4 gives "Slot6".
    /// </summary>
    void CreateAnimationObject(int frameIndex)
    {

        int slotIndex = allReelsComp[frameIndex % (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)].stopedSlotIndex + frameIndex / (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5);
        GameObject reelGo = allReelsComp[frameIndex % (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)].gameObject;
        Transform slotTrans = reelGo.transform.Find("Slot" + slotIndex.ToString());
        if (slotTrans != null)
        {
            UISprite sprite = slotTrans.gameObject.GetComponent<UISprite>();
            if (sprite != null)
            {
                string imageName = sprite.spriteName;
                string key = (frameIndex % (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)).ToString() + "_" + imageName;

                // add rocate effect
                iTween.ShakeScale(sprite.gameObject, new Vector3(30f, 30f, 1), 0.6f);

                // Only sprite names that have an entry in objForGame get an animation object. It
                // is placed as a sibling at the sprite's position.
                if (!animObject.ContainsKey(key) && SingletonMono<SGPlayerController>.instance.objForGame.ContainsKey(imageName))
                {

                    GameObject go = Instantiate(SingletonMono<SGPlayerController>.instance.objForGame[imageName]) as GameObject;
                    go.name = "AnimSlot" + slotIndex;

                    go.transform.parent = sprite.transform.parent;
                    go.transform.localPosition = sprite.transform.localPosition;
                    go.transform.localScale = new Vector3(1, 1, 1);

                    SGObjectElement animElement = go.GetComponent<SGObjectElement>();
                    animElement.ShowAnimation(sprite.gameObject);


                    animObject[key] = go;
                }
            }
        }
    }

    /// <summary>
    /// Public entry point that puts a big-win effect on the first line.count cells of each winning
    /// line.
    /// </summary>
    public void ShowEffectBigWin(WinGameData data)
    {
        foreach (WinLineData line in data.winLines)
        {
            for (int j = 0; j < line.count; j++)
            {
                int frameIndex = gameLogic.GetIndexOfCheckLine(line.lineId, j);
                CreateEffectItem(frameIndex);
            }
        }
    }

    /// <summary>
    /// Uses the same cell-to-slot lookup as CreateAnimationObject. The effect prefab is loaded from
    /// Resources and keyed per column and sprite so it is not duplicated.
    /// </summary>
    void CreateEffectItem(int frameIndex)
    {
        int slotIndex = allReelsComp[frameIndex % (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)].stopedSlotIndex + frameIndex / (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5);
        GameObject reelGo = allReelsComp[frameIndex % (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)].gameObject;
        Transform slotTrans = reelGo.transform.Find("Slot" + slotIndex.ToString());
        if (slotTrans != null)
        {
            UISprite sprite = slotTrans.gameObject.GetComponent<UISprite>();
            if (sprite != null)
            {
                string imageName = sprite.spriteName;
                string key = (frameIndex % (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)).ToString() + "_" + imageName;

                if (!effectBigWin.ContainsKey(key))
                {
                    GameObject go = Instantiate(Resources.Load(SGUtil.DEFAULT_EFFECT_BIGWIN)) as GameObject;
                    go.name = "EffectSlot" + slotIndex;
                    go.transform.parent = sprite.transform.parent;
                    go.transform.localScale = new Vector3(1, 1, 1);

                    // Offsets the effect from the symbol: 90 units left and 120 units up in the
                    // parent's local space.
                    var pos = sprite.transform.localPosition;
                    pos.y += 120;
                    pos.x -= 90;
                    go.transform.localPosition = pos;

                    effectBigWin[key] = go;
                }
            }
        }
    }

    void ShowScaterAnim()
    {
    }
    /// <summary>
    /// Destroys all animation and effect objects, clears both maps and bumps genID so any pending
    /// ShowAnimation quits. It then reactivates the active reels.
    /// </summary>
    void ResetAnimation()
    {
        foreach (var go in animObject)
        {
            GameObject.Destroy(go.Value);
        }

        foreach (var go in effectBigWin)
        {
            GameObject.Destroy(go.Value);
        }

        effectBigWin.Clear();

        animObject.Clear();
        genID++;

        for (int i = 0; i < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); i++)
        {
            allReelsComp[i].gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Runs once after 0.5 s. In free-spin mode it starts the next spin, otherwise it re-enables
    /// the buttons. AddFreeSpin also uses it to begin a free-spin run.
    /// </summary>
    IEnumerator ShowWaitNoWin()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);

            
            if (freeSpinMode)
            {
                StartFreeSpin(freeSpinAmount);
            }
            else
            {
                Framework.BaseSingleton<UIManager>.Instance.gameUI.SetEnableAllButtons(true);
            }

            break;
        }


    }

    /// <summary>
    /// Answers from the remaining count, not from freeSpinMode.
    /// </summary>
    public bool isFreeSpinMode()
    {
        if (freeSpinAmount > 0)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Adds bonus winnings to the free-spin total shown in the closing dialog.
    /// </summary>
    public void AddWinFreeBonus(float _amountAdd)
    {
        freeSpinWinAmount += _amountAdd;
    }


    /// <summary>
    /// Adds to the spins owed. If the total is positive it locks the buttons and starts spinning
    /// after 0.5 s. If the total is zero or below it turns free-spin mode off and unlocks the
    /// buttons.
    /// </summary>
    public void AddFreeSpin(int _freeSpin)
    {

        Debug.Log("AddFreeSpin");

        freeSpinAmount += _freeSpin;

        if (freeSpinAmount > 0)
        {
            Framework.BaseSingleton<UIManager>.Instance.gameUI.SetEnableAllButtons(false);
            freeSpinMode = true;
            StartCoroutine("ShowWaitNoWin");
        }
        else
        {
            Framework.BaseSingleton<UIManager>.Instance.gameUI.SetEnableAllButtons(true);
            freeSpinMode = false;
        }
    }


    /// <summary>
    /// Continues a free-spin run or ends it. An amount of zero or less closes the run: it shows the
    /// congratulation dialog when anything was won and resets the counters. The UI receives the
    /// amount in both cases.
    /// </summary>
    void StartFreeSpin(int amount)
    {
        Debug.Log("StartFreeSpin " + amount);
        totalFreeSpin++;

        SingletonMono<SGPlayerProfile>.instance.ResetFreeSpin();

        if (amount <= 0)
        {
            freeSpinMode = false;
            freeSpinAmount = 0;
            // stop free spin

            if (freeSpinWinAmount > 0)
            {
                // The UI component passed to the dialog is found through the parent's
                // StateControler.
                var uiHandler = gameObject.transform.parent.gameObject.GetComponent<StateControler>().gameUI.GetComponent<GameUIComponent>();

                GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiCongradHander, new UICongraDialogHandler.CongradElement(totalFreeSpin - 1, freeSpinWinAmount, uiHandler));

                SGAudioManager.instance.StopSound("General/general_win");
                SGAudioManager.instance.PlaySound("General/freespin_win");
            }

            Framework.BaseSingleton<UIManager>.Instance.gameUI.SetEnableAllButtons(true);
            freeSpinWinAmount = 0;
            totalFreeSpin = 0;
        }
        else
        {
            // The amount replaces freeSpinAmount rather than adding to it. Callers pass the full
            // remaining count.
            freeSpinAmount = amount;
            freeSpinMode = true;
            StartSpin();

        }

        Framework.BaseSingleton<UIManager>.Instance.gameUI.SetFreeSpin(amount);

    }
    /// <summary>
    /// Blinks one payline and its cells. For slot 1 outside scene 100, only cells holding symbol 1
    /// get a frame named by the line number (lineId 0 gives "frame_01"). Otherwise the first
    /// line.count cells are framed.
    /// </summary>
    void ShowEachLine(WinLineData line)
    {
	
        GameObject go = allLines[line.lineId].gameObject;
        BlinkLine(go);

        if (line.slot == 1 && SingletonMono<SGPlayerController>.instance.CurrentScene != 100) {
			
            for (int j = 0; j < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); j++) {
				
                int frameIndex = gameLogic.GetIndexOfCheckLine(line.lineId, j);
                int slotVal = resultByLines[(frameIndex - j) / (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5)][j];

                if (slotVal == 1) {
					
                    allFrames[frameIndex].spriteName = string.Format("frame_{0}", (line.lineId + 1).ToString("D2"));
					UISprite lineSprite = allLines[line.lineId].GetComponentInChildren<UISprite>();
					if (lineSprite != null)
					{
						// Frames take the line's color at full opacity, so each cell matches its
						// payline.
						Color c = lineSprite.color;
						c.a = 1f;
						allFrames[frameIndex].color = c;
					}

                    GameObject frameGO = allFrames[frameIndex].gameObject;
                    BlinkLine(frameGO);
#region mask
					if(allMasks.Length>frameIndex)
					{
						allMasks[frameIndex].active = true;
					}
#endregion
                    CreateAnimationObject(frameIndex);
                }
            }
        } else {

            for (int j = 0; j < line.count; j++) {
                int frameIndex = gameLogic.GetIndexOfCheckLine(line.lineId, j);

                UISprite lineSprite = allLines[line.lineId].GetComponentInChildren<UISprite>();
                if (lineSprite != null)
                {
                    Color c = lineSprite.color;
                    c.a = 1f;
                    allFrames[frameIndex].color = c;
                }

                GameObject frameGO = allFrames[frameIndex].gameObject;
                BlinkLine(frameGO);
#region mask
				if(allMasks.Length>frameIndex)
				{
					allMasks[frameIndex].active = true;
				}
#endregion
            }
        }
    }
    /// <summary>
    /// Activates the object and loops each sprite's alpha from 1 to 0 over one second.
    /// HideAllLinesAndFrames stops these tweens and restores the alpha.
    /// </summary>
    void BlinkLine(GameObject go)
    {
        go.SetActiveRecursively(true);
        UISprite[] arr = go.GetComponentsInChildren<UISprite>();
        foreach (UISprite s in arr)
        {
            TweenAlpha alpha = TweenAlpha.Begin(s.gameObject, 1f, 0f);
            alpha.from = 1f;
            alpha.style = UITweener.Style.Loop;
        }
    }



    void ShowAll(WinGameData data)
    {
        foreach (WinLineData line in data.winLines)
        {
            BlinkLine(allLines[line.lineId].gameObject);
        }
    }

    /// <summary>
    /// Draws one result set as [column][row], staggers the reel stops and gives each reel its
    /// column. It then transposes the result into rows, so dataAllRes[2][1] lands in
    /// resultByLines[1][2].
    /// </summary>
    void SetResultReels()
    {
        int[][] dataAllRes = gameLogic.RandomAllReelResult(numOfItem);

        for (int i = 0; i < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); i++)
        {
            allReelsComp[i].StopSpin(i * STOP_DELAY);
            allReelsComp[i].SetResult(dataAllRes[i]);
        }

        resultByLines = null;
        // match result to lines for next logic
        resultByLines = new int[3][];


        for (int i = 0; i < 3; i++)
        {
            int[] resultByRow = new int[SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5];
            for (int j = 0; j < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); j++)
            {
                resultByRow[j] = dataAllRes[j][i];
            }

            resultByLines[i] = resultByRow;
        }
    }

    /// <summary>
    /// Gives each reel a 10-symbol strip read from a random start on its model reel, wrapping at
    /// the end. With a reel of 8 symbols and a start of 6, it reads indices 6, 7, 0, 1 and so on.
    /// </summary>
    void InitAllReels(MachineModel machineModel)
    {
        for (int i = 0; i < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); i++)
        {
            int[] strip = new int[10];
            int[] reelArr = machineModel.allReelsToSpin[i];
            int index = UnityEngine.Random.Range(0, reelArr.Length);
            for (int j = 0; j < strip.Length; j++)
            {
                strip[j] = reelArr[index];
                index++;
                if (index >= reelArr.Length) index = 0;
            }
            allReelsComp[i].InitReel(strip);
        }
    }
    /// <summary>
    /// True only when every active reel reports its spin complete.
    /// </summary>
    bool IsSpinComplete()
    {

        for (int i = 0; i < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); i++)
        {
            if (!allReelsComp[i].IsSpinComplete)
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// Clears old animations even when the spin is then refused: either the reels are still moving,
    /// or outside free spins the gold is short. The cost is bet times lines, so a bet of 2 on 9
    /// lines takes 18 gold and adds 18 xp.
    /// </summary>
    public void StartSpin()
    {

        ResetAnimation();

        if (!IsSpinComplete())
        {
            return;
        }
        double gold = SingletonMono<SGPlayerProfile>.instance.gold;
        //check enough gold to spin
        double needGolds = Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetAmount * Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetLine;
        if ( !freeSpinMode && needGolds> gold)
        {
            return;
        }
        if (!freeSpinMode)
        {
            SingletonMono<SGPlayerProfile>.instance.gold -= (float)needGolds;
            SingletonMono<SGPlayerProfile>.instance.xp += (int)needGolds;
        }

        if (freeSpinAmount > 0)
        {
            // play this sound when have free spin
            SGAudioManager.instance.PlaySoundWithLoad(freeSpinSound);
        }
        else
        {
            // play this sound when have spin
            SGAudioManager.instance.PlaySoundWithLoad(spinSound);
        }

        // Stops running display coroutines and hides lines. Clearing the flags afterwards restarts
        // the Update pipeline for this spin.
        ResetSpin();

        startSpinTime = Time.realtimeSinceStartup;
        flagSetResult = false;
        flagShowResult = false;
        Debug.Log("StartSpin");
        for (int i = 0; i < (SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5); i++)
        {
            allReelsComp[i].StartSpin();
        }
    }
    public void ResetSpin()
    {
        HideAllLinesAndFrames();
        StopAllCoroutines();
    }

    /// <summary>
    /// Does nothing in the mini-game, where the line count is fixed.
    /// </summary>
    public void OnBetMax()
    {
        if (SingletonMono<SGPlayerController>.instance.CurrentScene != 100)
        {
            OnBet(numOfLine);
        }
    }

    public void OnBet(int line)
    {
        ResetAnimation();
        ResetSpin();
        Framework.BaseSingleton<UIManager>.Instance.gameUI.CurrentBetLine = line;

        Debug.Log("OnBet:" + line);
        for (int i = 0; i < numOfLine; i++)
        {
            if (i < line)
            {
                allLines[i].gameObject.SetActiveRecursively(true);
                foreach (UIImageButton btnLine in allLineBtns)
                {
                    if (btnLine.name == (i + 1).ToString())
                    {
                        btnLine.IsShowingDisableImg = false;
                    }
                }
            }
            else
            { 
	            allLines[i].gameObject.SetActiveRecursively(false);
                foreach (UIImageButton btnLine in allLineBtns)
                {
                    if (btnLine.name == (i + 1).ToString())
                    {
                        btnLine.IsShowingDisableImg = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The clicked object's name is parsed as the line count, so int.Parse throws if the name is
    /// not a number.
    /// </summary>
    void OnBtnLineClick(GameObject go)
    {
        Debug.Log("on bet line click " + go.name);
        OnBet(int.Parse(go.name));
    }
    #endregion
}
