using Framework;
using UnityEngine;

/// <summary>
/// The in-game panel: bet lines, bet amount, win and free spins on its labels, and its Help, Convert
/// and Inbox buttons. It credits the wins and opens the big-win panel and, in scene 100, the bonus
/// game.
/// </summary>
public class GameUIComponent : MonoBehaviour
{
    public UILabel betLineLabel;
    public UILabel betAmountLabel;
    public UILabel winLabel;
    public UILabel freeSpinLabel;

    private int currentBetLine;
    private float currentBetAmount;

    public int CurrentBetLine
    {
        get { return currentBetLine; }
        set
        {
            currentBetLine = value;
            betLineLabel.text = value.ToString();
        }
    }

    public float CurrentBetAmount
    {
        get { return currentBetAmount; }
        set
        {
            currentBetAmount = value;
            betAmountLabel.text = value.ToString();
        }
    }

    void Awake()
    {
        BaseSingleton<UIManager>.Instance.gameUI = this;
    }

    /// <summary>
    /// Turns on or off the buttons of this panel and of the machine.
    /// </summary>
    public void SetEnableAllButtons(bool enable)
    {
        foreach (UIButtonMessage button in GetComponentsInChildren<UIButtonMessage>())
        {
            button.enabled = enable;
        }
        MachineComponent machine = BaseSingleton<UIManager>.Instance.machineCom;
        if (machine != null)
        {
            foreach (UIButtonMessage button in machine.GetComponentsInChildren<UIButtonMessage>())
            {
                button.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Shows the win and credits it to the gold. A win of at least BIG_WIN_MULTIPLE times the total
    /// bet opens the big-win panel; in scene 100 a bonus line opens the bonus game with its count.
    /// </summary>
    public void SetWinAmount(WinGameData data, int freeSpinsLeft)
    {
        winLabel.text = data.TotalWinAmount.ToString();
        freeSpinLabel.text = freeSpinsLeft.ToString();
        SingletonMono<SGPlayerProfile>.instance.gold += data.TotalWinAmount;

        if (data.TotalWinAmount >= SGUtil.BIG_WIN_MULTIPLE * CurrentBetAmount * CurrentBetLine)
        {
            GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiBigWinHandler);
            BaseSingleton<UIManager>.Instance.machineCom.ShowEffectBigWin(data);
        }

        if (data.isMiniGameBonus && SingletonMono<SGPlayerController>.instance.CurrentScene == 100)
        {
            foreach (WinLineData line in data.winLines)
            {
                if (line.slot == GameLogic.BONUS)
                {
                    GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiMiniGameDialog, line.count);
                    break;
                }
            }
        }
    }

    public void SetNoWin()
    {
        winLabel.text = "0";
    }

    public void SetFreeSpin(int amount)
    {
        freeSpinLabel.text = amount.ToString();
    }

    public void OnClick()
    {
        switch (UICamera.selectedObject.name)
        {
            case "BtnHelp":
                GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiHelpDialogHanger, this);
                break;
            case "BtnConvert":
                GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiConvert);
                break;
            case "BtnInbox":
                GuiManager.ShowPanel(SingletonMono<GuiManager>.instance.guiInbox);
                break;
        }
    }
}
