/*
 * Runs a pick-a-start mini game dialog. On show it fills six gift slots at random (one free-spin
 * gift, two left as constructed, three coin gifts), activates one randomly chosen pattern and
 * counts down TIME_CHOOSE seconds while the six buttons blink. A button click or the end of the
 * countdown calls prepareRun, which asks the pattern for a path from the chosen column, spawns one
 * line per pair of neighbouring nodes and starts the first. Each frame Update calls onRun, which
 * starts the next line when the current one stops and, after the last line, tells the gift at the
 * path's end column to run. Once that gift reports bFinish, the result panel is shown, and OKClick
 * closes the dialog and pays the prize.
 */
using GFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIMiniGameHandler : UIBaseDialogHandler
{
    /// <summary>
    /// Holds the gift for each slot (filled by InitGiftItem), the endGiftIndex chosen by the path,
    /// and the gift read back by showResult and OKClick.
    /// </summary>
    public MiniGameLogic gameLogic = new MiniGameLogic(NUMBER_ICON_MAX);

    private const int NUMBER_ICON_MIN = 6;
    private const int NUMBER_ICON_MAX = 6;
    /// <summary>
    /// Seconds the player has to pick a start button before prepareRun(-1) picks one at random.
    /// </summary>
    private const int TIME_CHOOSE = 5;
    private const int MAX_ITEM = 6;
    /// <summary>
    /// Not an alpha channel in practice: cast to byte and passed to btEffect as the level for the
    /// first three colour components, so the buttons alternate between dim and full brightness.
    /// </summary>
    private const float MIN_ALPHA = 125.0f;
    private const float MAX_ALPHA = 255.0f;
    private const float TIME_BUTTON_CHANGE = 0.5f;

    // Nhung id nay request tu server, vi truoc do gift toan la free spin
    private const int NUMBER_FREESPINGIFT = 1;
    private const int NUMBER_BOOMGIFT     = 2;
    private const int NUMBER_COINGIFT     = 3;

    public GameObject selectSprite;
    public GameObject linePrefab;
    public GameObject iconGrid;
    public GameObject giftGrid;
    public GameObject redLineContainer;
    public GameObject currentPatternObject;
    public GameObject patternList;

    //label nếu không chọn sẽ random sau delta seconds	
    public UILabel timeLabel;

    public UIImageButton btIcon1;
    public UIImageButton btIcon2;
    public UIImageButton btIcon3;
    public UIImageButton btIcon4;
    public UIImageButton btIcon5;
    public UIImageButton btIcon6;

    public UISprite titleSprite;
    public UITexture resultPanelBg;

    /// <summary>
    /// False while the player is choosing, true once prepareRun has built the path; it blocks the
    /// icon clicks and the countdown.
    /// </summary>
    private bool isRun;
    /// <summary>
    /// Seconds elapsed in the countdown, built up from Time.deltaTime.
    /// </summary>
    private float chooseTime = 0;
    /// <summary>
    /// Makes sure showResult runs only once per round, even though onRun keeps running every frame
    /// afterwards.
    /// </summary>
    private bool bShowResultPanel = false;

    /// <summary>
    /// Index into dynamicLines of the line that is animating now.
    /// </summary>
    private int dynamicCurrent = 0;
    public ArrayList dynamicLines = new ArrayList();

    public GameObject resultPanel;
    public UISprite resultSprite;
    public UILabel resultValueLable;
    public UISprite resultKindSprite;

    /// <summary>
    /// Null until the last line finishes; once set, onRun stops stepping lines and only waits for
    /// this gift's bFinish.
    /// </summary>
    private GiftItemHandler finalGift;
    private float colorButton = MIN_ALPHA;
    private float timeButtonEffect = 0;
    public static string[] giftSpriteName = new string[]{ "boom", "s", "freespins" };
    Dictionary<string, Texture2D> saveImages = new Dictionary<string, Texture2D>();
    private void Start()
    {
        
    }

    public override void InitTween(GUIDialogBase dialog)
    {
        // A 4:3 screen gives 1.333 and takes the 0.9 scale; 16:9 gives 1.78 and keeps the tween's
        // own scale.
        float ratio = (float)Screen.width / (float)Screen.height;
        // Phát hiện màn hình iPad mini .
        if (ratio < 1.34f)
        {
            // Only the Values of the first iTweenEvent named "show" are changed, so the scale
            // applies when that tween plays.
            var tween = dialog.gameObject.GetComponents<iTweenEvent>().Where((iTweenEvent tw) => { return tw.tweenName == "show"; }).FirstOrDefault();
            if (tween != null)
            {
                tween.Values["scale"] = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }
    }

    // Đổi giá trị
    private void swap(ref int i, ref int j)
    {
        int tmp = i;
        i = j;
        j = tmp;
    }

    // Random ra index in array và xóa đi phần tử đó.
    private int randomIndexInArray(ref List<int> a)
    {
        // Picks uniformly and removes the entry, so later calls never return the same slot. For
        // example, from [0,1,2,3,4,5] with tmpIndex 2 it returns 2 and leaves [0,1,3,4,5]. The
        // list must not be empty.
        int tmpIndex = SGUtil.rand.Next(a.Count);
        int returnInt = a[tmpIndex];
        a.RemoveAt(tmpIndex);
        return returnInt;
    }

    private void randomGift()
    {
        // 1 + 2 + 3 gifts take all six entries, so every slot gets exactly one gift.
        List<int> indexs = new List<int>();
        for (int i = 0; i < NUMBER_ICON_MAX; i++)
        {
            indexs.Add(i);
        }

        int index = randomIndexInArray(ref indexs);

        MiniGameGift iconItem = new MiniGameGift();
        iconItem.RanFreeSpin();
        SetGiftToGameObject(index, iconItem);

        // These two gifts get no Ran call and keep the kind the constructor gives them.
        for (int i = 0; i < 2; i++)
        {
            index = randomIndexInArray(ref indexs);
            iconItem = new MiniGameGift();
            SetGiftToGameObject(index, iconItem);
		}

        for (int i = 0; i < 3; i++)
        {
            index = randomIndexInArray(ref indexs);
            iconItem = new MiniGameGift();
            iconItem.RanCoin();
            SetGiftToGameObject(index, iconItem);
		}
    }

    // Tạo dữ liệu Tạo food cho từng gift item.
    private void SetGiftToGameObject(int i, MiniGameGift obj)
    {
        // The same i is the logic slot and the child index in giftGrid, so giftGrid needs at least
        // NUMBER_ICON_MAX children.
        gameLogic.InitGiftItem(obj, i);
        GiftItemHandler giftHandle = giftGrid.transform.GetChild(i).GetComponent<GiftItemHandler>();
        giftHandle.Init(obj);
        // Cleared so that onRun waits for this round's bounce and not a finished one from the last
        // round.
        giftHandle.bFinish = false;
    }

    // Khởi tạo
    private void Init(int bonusCount)
    {
        // Undoes the previous round: the gifts are shown again, old lines are destroyed, and
        // finalGift and the result panel are reset.
        giftGrid.SetActiveRecursively(true);
        Utils.DestroyAllChild(this.redLineContainer.transform);
        this.finalGift = null;
        resultPanel.SetActiveRecursively(false);
        bShowResultPanel = false;

        // Khi bonus bat dau se truy van xem machine dang nam state nao? qua scene nao
        // tu do lay thong tin bonus count
        ConfigBonusPayoutRecord configElement = null;
        // The payout record is looked up only for counts above 1. Otherwise the static field is
        // set to null before randomGift creates this round's gifts.
        if (bonusCount>1)
            configElement = ConfigManager.configBonusPayout.GetWinBonus(SingletonMono<SGPlayerController>.instance.CurrentScene, bonusCount);
        MiniGameGift.configElement = configElement;
        
        randomGift(); // Random Gift va dua data vao UI

        // Restarts the countdown; Update reads these on the next frame.
        this.isRun = false;
        this.chooseTime = 0;
        this.timeLabel.text = TIME_CHOOSE.ToString();
        this.timeLabel.enabled = true;

        this.selectSprite.SetActiveRecursively(true);
        Vector3 scale = this.selectSprite.transform.localScale;
        // The 0.7 scale is where ScaleLarge starts. CompleteTweenLarge and CompleteTweenSmall then
        // keep the pulse going.
        scale.x = 0.7f; // prepare to animation
        scale.y = 0.7f;
        this.selectSprite.transform.localScale = scale;
        SGUtil.DoTween("ScaleLarge", gameObject, selectSprite);

        int count = this.patternList.transform.GetChildCount();

        // Khởi tạo pattern item.
        for (int i = 0; i < count; ++i)
        {
            Transform tran = this.patternList.transform.GetChild(i);
            tran.gameObject.SetActiveRecursively(false);
        }

        // Next(count) returns 0 to count-1, so patternList needs at least one child.
        int index = SGUtil.rand.Next(count); // random pattern
        currentPatternObject = this.patternList.transform.GetChild(index).gameObject;
        currentPatternObject.GetComponent<MiniGamePatternHanlder>().Init();
        SingletonMono<SGAudioManager>.instance.PlayMusic("General/bonusbg");
    }

    // Bat dau bonus neu moi vao thi khong vao day.
    private void prepareRun(int _start)
    {
        // Stops the blink by putting every button back to full brightness.
        this.resetAlpha();

        this.currentPatternObject.SetActiveRecursively(true); // disa tat ca button.

        this.timeLabel.enabled = false;
        this.selectSprite.SetActiveRecursively(false);

        this.dynamicCurrent = 0;
        this.dynamicLines.Clear();

        // -1 means the countdown ran out, so a column from 0 to NUMBER_ICON_MAX-1 is drawn.
        if (_start == -1)
        {
            _start = SGUtil.rand.Next(NUMBER_ICON_MAX);
        }


        MiniGamePatternHanlder patternScript = this.currentPatternObject.GetComponent<MiniGamePatternHanlder>();

        // An ordered list of PointNode from the start column down to the end. The last node's
        // column picks the gift slot that wins.
        ArrayList findPath = patternScript.calculate(_start); // result pattern path

        PointNode lastNode = (PointNode)findPath[findPath.Count - 1];
        this.gameLogic.endGiftIndex = lastNode.getCol();

        // N nodes give N-1 lines, so 7 nodes give 6 lines. Only the first is started here, and
        // onRun starts the rest one after another.
        for (int i = 0; i < findPath.Count - 1; ++i)
        {
            GameObject line = NGUITools.AddChild(redLineContainer, linePrefab); // parent

            MiniGameLineHandler dynamicScript = line.GetComponent<MiniGameLineHandler>(); // line
            dynamicLines.Add(dynamicScript);

            PointNode start = (PointNode)findPath[i];
            PointNode end = (PointNode)findPath[i + 1];
            dynamicScript.Init(start, end);

        }

        if (this.dynamicLines.Count > 0)
        {
            MiniGameLineHandler dynamicScript = (MiniGameLineHandler)dynamicLines[0];

			dynamicScript.StartRun(); // play animation, calculate path 7 point of path.
        }

        // Hands control to onRun and stops both the countdown and further clicks.
        this.isRun = true;
    }

    public override void OnBeginShow(object parameter)
    {
        int bonusCount = 0;
        // The parameter is a boxed int. Null leaves 0, which skips the payout lookup in Init.
        if (parameter != null)
            bonusCount = (int) parameter;

        Init(bonusCount);
    }

    private void updateButtonAlpha()
    {
        // Every TIME_BUTTON_CHANGE seconds the level flips between 125 and 255.
        this.timeButtonEffect += Time.deltaTime;

        if ( this.timeButtonEffect > TIME_BUTTON_CHANGE)
        {
            this.timeButtonEffect = 0;
            if (this.colorButton == MIN_ALPHA )
            {
                this.colorButton = MAX_ALPHA;
            }
            else
            {
                this.colorButton = MIN_ALPHA;
			}
		}

        this.btEffect(this.btIcon1, (byte)this.colorButton);
        this.btEffect(this.btIcon2, (byte)this.colorButton);
        this.btEffect(this.btIcon3, (byte)this.colorButton);
        this.btEffect(this.btIcon4, (byte)this.colorButton);
        this.btEffect(this.btIcon5, (byte)this.colorButton);
        this.btEffect(this.btIcon6, (byte)this.colorButton);
    }

    // Random bonus selected. play animation game minigame.
    void Update()
    {
        // For example, after 1.2 s the label shows (int)(5 - 1.2) = 3. When chooseTime reaches 5,
        // prepareRun runs once because isRun then becomes true.
        if (this.isRun == false )
        {
            // effect it.
            if ( this.chooseTime < TIME_CHOOSE)
            {
                this.updateButtonAlpha();
                this.chooseTime += Time.deltaTime;
                this.timeLabel.text = ((int)(TIME_CHOOSE - this.chooseTime)).ToString();

                if (this.chooseTime >= TIME_CHOOSE)
                {
                    this.prepareRun( -1 );
                }
            }              
		} 

        // Called every frame; onRun returns early until there is a path or a final gift.
        this.onRun();
    }

    private void resetAlpha()
    {
        this.btEffect(this.btIcon1, 255);
        this.btEffect(this.btIcon2, 255);
        this.btEffect(this.btIcon3, 255);
        this.btEffect(this.btIcon4, 255);
        this.btEffect(this.btIcon5, 255);
        this.btEffect(this.btIcon6, 255);
    }

    private void btEffect(UIImageButton bt, byte alpha )
    {
        UISprite sprite = bt.GetComponentInChildren<UISprite>();
        // The first three components get the given level and the fourth is fixed at 255.
        GColor newColor = new GColor(alpha, alpha, alpha, 255);
        sprite.color = newColor.UnityColor;
    }

    // Vi co buf mo 2 dong hoac 4 dong
    private void onRun()
    {
        // Tien hanh chay //
        if (this.finalGift != null) // dong này check bonus trúng có phải gift free spin khong nếu qua minigame.
        {            
            // The return keeps the finished path from being stepped again while the result is on
            // screen.
            if( this.finalGift.bFinish == true && this.bShowResultPanel == false)
            {
                this.giftGrid.SetActiveRecursively(false);
                showResult();
            }

            return;
        }

        if (this.isRun == false)
            return;

        // Moves to the next line only when the current line's own isRun turns false.
        MiniGameLineHandler dynamicScript = (MiniGameLineHandler)dynamicLines[dynamicCurrent];
        if (dynamicScript.isRun == false)
        {
            ++dynamicCurrent;

            // After the last line, the gift child at the path's end column is made to run.
            if (dynamicCurrent > dynamicLines.Count - 1) // end thì tới gift phần thưởng
            {
                this.finalGift = this.giftGrid.transform.GetChild(this.gameLogic.endGiftIndex).GetComponent<GiftItemHandler>();
                this.finalGift.bRun = true; // dong nay goi ham onBounce in gift item
            }
            else
            {
                // bat dau dong goi tiep theo
                dynamicScript = (MiniGameLineHandler)dynamicLines[dynamicCurrent];
                dynamicScript.StartRun();
            }
		}
    }

    // Thay đổi nội dung popup, thôn báo free spin thì không login.
    void showResult()
    {
        this.bShowResultPanel = true;

        SingletonMono<SGAudioManager>.instance.StopMusic("General/bonusbg");

        MiniGameGift gift = this.gameLogic.getGiftObject();
        
        ConfigStateGameRecord configState = ConfigManager.configStateGame.GetStateID( SingletonMono<SGPlayerController>.instance.CurrentScene );

        // The background texture is loaded by name from the state record for the current scene,
        // under Textures/MiniGame/.
        resultPanelBg.mainTexture = Resources.Load("Textures/MiniGame/" + configState.minigameBG, typeof(Texture2D)) as Texture2D;
        resultPanelBg.MakePixelPerfect();

        // A gift still at the enum's default kind counts as a loss.
        if (gift.kind == default(MiniGameGift.MINIGAME_GIFT_KIND))
        {
            titleSprite.spriteName = configState.minigameOops;
            titleSprite.MakePixelPerfect();

            resultSprite.spriteName = "youlose";
            resultKindSprite.enabled = false;
            resultValueLable.enabled = false;
            SingletonMono<SGAudioManager>.instance.PlaySound("General/bonus_lose");
        }
        else
        {
            titleSprite.spriteName = configState.minigameCongra;
            titleSprite.MakePixelPerfect();

            // Active du lieu
            resultSprite.spriteName = "youwon";
            resultKindSprite.enabled = true;
            resultValueLable.enabled = true;
            // Any kind other than COIN shows the free-spins sprite.
            if (gift.kind == MiniGameGift.MINIGAME_GIFT_KIND.COIN)
                resultKindSprite.spriteName = "s";
            else
                resultKindSprite.spriteName = "freespins";

            resultKindSprite.MakePixelPerfect();

            resultValueLable.text = gift.value.ToString();
			SingletonMono<SGAudioManager>.instance.PlaySound("General/bonus_win");
		}


        // Hides the pattern and lines so that only the result panel is visible.
        this.patternList.SetActiveRecursively(false);
        this.redLineContainer.SetActiveRecursively(false);

        this.resultPanel.SetActiveRecursively(true);
    }

    // Button ok event
    void OKClick()
    {
		SingletonMono<SGAudioManager>.instance.StopSound("General/bonus_lose");
		SingletonMono<SGAudioManager>.instance.StopSound("General/bonus_win");
		
		MiniGameGift gift = this.gameLogic.getGiftObject();
        Debug.Log(gift.kind.ToString() + ", " + gift.value.ToString());

        // The dialog is hidden before the prize is applied to the machine.
        GuiManager.HidePanel(SingletonMono<GuiManager>.instance.guiMiniGameDialog);
        
		MachineComponent machine = GameObject.Find("UIMainGame").GetComponentInChildren<MachineComponent>();
		
		// Den day la Server da nhan lenh tra ve.
        if (gift.kind == MiniGameGift.MINIGAME_GIFT_KIND.FREE_SPIN && GameObject.Find("UIMainGame") != null)
        {
            // The free-spin value is cast to int for AddFreeSpin.
            machine.AddFreeSpin((int)gift.value);
        }

        if (gift.kind == MiniGameGift.MINIGAME_GIFT_KIND.COIN)
        {
            // Coins are added to gold and saved at once. When the machine is in free-spin mode,
            // the win is also passed to AddWinFreeBonus.
            SingletonMono<SGPlayerProfile>.instance.gold += gift.value;
            SingletonMono<SGPlayerProfile>.instance.ForceSave();

            // Check bonus start
            machine.AddFreeSpin(0);

            if (machine.isFreeSpinMode())
                machine.AddWinFreeBonus(gift.value);
        }
        else
        {
            // Check bonus start
            machine.AddFreeSpin(0);
        }
    }

    // Button icon 1 click
    void Icon1Click()
    {
        // Player has been miss click when tweening this button...
        if ( !this.isRun )
            this.prepareRun(0);
    }

    /// <summary>
    /// Button N starts the path at column N-1; clicks are ignored once the path is running.
    /// </summary>
    void Icon2Click()
    {
        if (!this.isRun)
            prepareRun(1);
    }

    void Icon3Click()
    {
        if (!this.isRun)
            prepareRun(2);
    }
    void Icon4Click()
    {
        if (!this.isRun)
            prepareRun(3);
    }
    void Icon5Click()
    {
        if (!this.isRun)
            prepareRun(4);
    }
    void Icon6Click()
    {
        if (!this.isRun)
            prepareRun(5);
    }

    // Bounce tween animation set value to first text label.
    public void CompleteTweenLarge()
    {
        // This and CompleteTweenSmall each start the other's tween, so selectSprite keeps pulsing
        // between the two scales.
        SGUtil.DoTween("ScaleSmall", this.gameObject, this.selectSprite);
    }

    public void CompleteTweenSmall()
    {
        SGUtil.DoTween("ScaleLarge", this.gameObject, this.selectSprite);
    }

}
