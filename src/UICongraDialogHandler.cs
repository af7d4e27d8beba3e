using UnityEngine;

/// <summary>
/// The congratulations dialog at the end of free spins: how many were played and what they won.
/// </summary>
public class UICongraDialogHandler : UIBaseDialogHandler
{
    public class CongradElement
    {
        public int spins;
        public float win;
        public GameUIComponent gameUI;

        public CongradElement(int _spins, float _win, GameUIComponent _gameUI)
        {
            spins = _spins;
            win = _win;
            gameUI = _gameUI;
        }
    }

    public UILabel spinsLabel;
    public UILabel winLabel;

    public override void OnBeginShow(object parameter)
    {
        CongradElement element = (CongradElement)parameter;
        spinsLabel.text = element.spins.ToString();
        winLabel.text = element.win.ToString();
    }

    public void OnClick()
    {
        GuiManager.HidePanel(SingletonMono<GuiManager>.instance.guiCongradHander);
    }
}
