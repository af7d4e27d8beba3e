/*
 * Registers a builder for each of the three scenes, which makes that scene's object tree in code
 * when it is loaded. Prefabs are registered first because the builders load prefabs through
 * Build.Prefab. Both machine scenes go through Machine. Machine sets the current scene number,
 * takes the GuiManager and UIRoot that Common makes, and adds the game panel and the dialogs,
 * linking each dialog into a GuiManager field. Hide then deactivates every dialog. Menu uses
 * Common plus the menu and test objects.
 */
using System.Collections.Generic;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>The game's scenes, built as the Unity editor would hold them: only the objects, names
    /// and field links that the game's code looks up.</summary>
    public static class Scenes
    {
        public static void Register()
        {
            Prefabs.Register();
            Engine.AddScene(SGScenes.MainGame, MainGame);
            Engine.AddScene(SGScenes.Special, Special);
            Engine.AddScene(SGScenes.MainMenu, Menu);
        }

        /// <summary>Scene 1: the five-reel machine, the profile panel and the dialogs.</summary>
        static void MainGame()
        {
            // Scene 1 gets 15 cells. Hide runs only after every dialog exists, so none is shown at
            // the start.
            Hide(Machine(1, 15));
        }

        /// <summary>Scene 100: the three-reel machine of the bonus, the dialogs and its bonus game.</summary>
        static void Special()
        {
            // Scene 100 gets 9 cells. The mini game is added before Hide so it starts hidden too.
            GuiManager gui = Machine(100, 9);
            // UIRoot is found by name under GuiManager, as Common created it.
            MiniGame(gui.transform.Find("UIRoot").gameObject, gui);
            Hide(gui);
        }

        /// <summary>What both machine scenes hold: the machine with its cells, the profile panel and the dialogs.</summary>
        static GuiManager Machine(int scene, int cells)
        {
            // The scene number is set before any of the scene's objects are made.
            SGPlayerController.instance.CurrentScene = scene;
            GuiManager gui = Common();
            GameObject root = gui.transform.Find("UIRoot").gameObject;
            // The dialogs are added under UIRoot in this order, after the game panel and the
            // profile hub.
            Game(root, cells);
            ProfileHub(root, gui);
            BigWin(root, gui);
            Congratulations(root, gui);
            Convert(root, gui);
            Help(root, gui);
            Inbox(root, gui);
            return gui;
        }

        /// <summary>The menu scene with the network test panel shown, as in a debug build.</summary>
        static void Menu()
        {
            GuiManager gui = Common();
            GameObject root = gui.transform.Find("UIRoot").gameObject;
            SceneMenuUI menu = Add<SceneMenuUI>("MenuUI", root);
            // ConnectOK holds the friends label and starts inactive together with its children.
            menu.objConnectOK = Node("ConnectOK", menu.gameObject);
            menu.friendsLabel = Label("Friends", menu.objConnectOK, string.Empty);
            menu.objConnectOK.SetActiveRecursively(false);
            Node("TestNetWork", null).AddComponent<TestNetWork>();
            // Show is set after the component is added, so the test panel is shown in this scene.
            TestNetWork.Show = true;
            Node("StoreExample", null).AddComponent<Soomla.Store.Example.Example>();
        }

        /// <summary>What every scene holds: the network objects (kept), GuiManager with its camera and
        /// UI root, the message box and the localization.</summary>
        static GuiManager Common()
        {
            // Once MessageManager.networkConfig is set, later scene loads skip this block. The
            // network objects are made once, and the address Host.Start wrote stays in use.
            if (MessageManager.networkConfig == null)
            {
                GameObject network = Node("Network", null);
                network.AddComponent<NetworkConfigComp>();
                network.AddComponent<MessageProcess>();
            }
            // A localization object is made for every scene.
            Node("SGLocalization", null).AddComponent<SGLocalization>();
            GuiManager gui = Add<GuiManager>("GuiManager", null);
            // The camera and UIRoot are children of GuiManager. Machine and Menu look UIRoot up by
            // that name.
            gui.uiCamera = Add<Camera>("Camera", gui.gameObject);
            GameObject root = Add<UIRootBase>("UIRoot", gui.gameObject).gameObject;
            Add<UIAnchor>("Anchor", root);
            GUIMessageDialog box = Add<GUIMessageDialog>("MessageBox", root);
            box.captionLabel = Label("Caption", box.gameObject, string.Empty);
            box.textLabel = Label("Text", box.gameObject, string.Empty);
            // The three buttons all send the default OnClick to the message box object.
            box.BtnOK = Button("BtnOK", box.gameObject, box.gameObject);
            box.BtnYes = Button("BtnYes", box.gameObject, box.gameObject);
            box.BtnNo = Button("BtnNo", box.gameObject, box.gameObject);
            return gui;
        }

        static void Hide(GuiManager gui)
        {
            // GetComponentsInChildren skips objects that are already inactive. Only objects made
            // by Build.Dialog carry GUIDialogBase, so MessageView is hidden in Inbox instead.
            foreach (GUIDialogBase dialog in gui.GetComponentsInChildren<GUIDialogBase>()) dialog.gameObject.SetActiveRecursively(false);
        }

        /// <summary>"UIMainGame" (StateControler, its own transform the machine's parent) with lines,
        /// frames and masks, and the in-game panel.</summary>
        static GameUIComponent Game(GameObject root, int cells)
        {
            StateControler state = Add<StateControler>("UIMainGame", root);
            // uiRoot is StateControler's own transform, so UIMainGame is the parent the machine is
            // placed under.
            state.uiRoot = state.transform;
            state.uiLine = Node("Lines", state.gameObject).transform;
            state.frames = Node("Frames", state.gameObject);
            state.mask = Node("Mask", state.gameObject);
            // Each cell gets a frame and a mask sprite named by its index. With 15 cells, "0" to
            // "14" appear under both Frames and Mask, so a path such as "Frames/3" picks one.
            for (int i = 0; i < cells; i++)
            {
                Sprite(i.ToString(), state.frames, "frame");
                Sprite(i.ToString(), state.mask, "mask");
            }
            GameUIComponent gameUI = Add<GameUIComponent>("GameUI", root);
            GameObject panel = gameUI.gameObject;
            gameUI.betLineLabel = Label("BetLine", panel, "0");
            gameUI.betAmountLabel = Label("BetAmount", panel, "0");
            gameUI.winLabel = Label("Win", panel, "0");
            gameUI.freeSpinLabel = Label("FreeSpin", panel, "0");
            // All three buttons send the same OnClick to the panel that holds GameUIComponent.
            ImageButton("BtnHelp", panel, panel, "OnClick", "help");
            ImageButton("BtnConvert", panel, panel, "OnClick", "convert");
            ImageButton("BtnInbox", panel, panel, "OnClick", "inbox");
            // gameUI points at the panel, which is a sibling under UIRoot, not a child of
            // UIMainGame.
            state.gameUI = panel;
            return gameUI;
        }

        static void ProfileHub(GameObject root, GuiManager gui)
        {
            ProfileHubControl hub = Add<ProfileHubControl>("ProfileHub", root);
            hub.goldLabel = Label("Gold", hub.gameObject, "0");
            hub.diamondLabel = Label("Diamond", hub.gameObject, "0");
            hub.levelLabel = Label("Level", hub.gameObject, "0");
            hub.levelProcessUI = Add<UISlider>("LevelSlider", hub.gameObject);
            // The level-up dialog has only a title, and GuiManager holds it directly.
            GUIDialogBase levelUp = Dialog<GUIDialogBase>("guiLevelUp", root);
            Label("Title", levelUp.gameObject, "Level up!");
            gui.guiLevelUpHander = levelUp;
        }

        static void BigWin(GameObject root, GuiManager gui)
        {
            LightRotate panel = Dialog<LightRotate>("guiBigWin", root);
            panel.light1 = Sprite("light1", panel.gameObject, "light").gameObject;
            panel.light2 = Sprite("light2", panel.gameObject, "light").gameObject;
            CoinHandler coins = Add<CoinHandler>("coinMachine", panel.gameObject);
            // This needs Prefabs.Register to have run already, which Register ensures.
            coins.coinPrefab = Prefab(Prefabs.Coin);
            panel.coinMachine = coins.gameObject;
            // Scale_L grows the panel to full size, and Scale_S shrinks x and y to 0.1 over 0.5 s
            // and then calls scaleComplete.
            Tween(panel.gameObject, "Scale_L", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.one, "time", 0.5f);
            Tween(panel.gameObject, "Scale_S", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(0.1f, 0.1f, 1), "time", 0.5f, "oncomplete", "scaleComplete");
            // GuiManager holds the panel's GUIDialogBase, not LightRotate.
            gui.guiBigWinHandler = panel.GetComponent<GUIDialogBase>();
        }

        static void Congratulations(GameObject root, GuiManager gui)
        {
            UICongraDialogHandler dialog = Dialog<UICongraDialogHandler>("guiCongrad", root);
            dialog.spinsLabel = Label("Spins", dialog.gameObject, string.Empty);
            dialog.winLabel = Label("Win", dialog.gameObject, string.Empty);
            // OK sends the default OnClick to the dialog object.
            Button("BtnOK", dialog.gameObject, dialog.gameObject);
            gui.guiCongradHander = dialog.GetComponent<GUIDialogBase>();
        }

        static void Convert(GameObject root, GuiManager gui)
        {
            UIConvertController convert = Dialog<UIConvertController>("guiConvert", root);
            GameObject dialog = convert.gameObject;
            Button("BtnClose", dialog, dialog);
            // The option, gold-to-diamond, diamond-to-gold and confirm groups are separate
            // children, each linked to a field of the controller.
            convert.groupOption = Node("groupOption", dialog);
            Button("BtnGoldDiamond", convert.groupOption, dialog);
            Button("BtnDiamondGold", convert.groupOption, dialog);
            convert.groupGoldDiamond = Node("groupGoldDiamond", dialog);
            convert.lbCurrGold = Label("lbCurrGold", convert.groupGoldDiamond, string.Empty);
            convert.lbConvertGold = Label("lbConvertGold", convert.groupGoldDiamond, string.Empty);
            convert.groupDiamondGold = Node("groupDiamondGold", dialog);
            convert.lbCurrDiamond = Label("lbCurrDiamond", convert.groupDiamondGold, string.Empty);
            convert.lbConvertDiamond = Label("lbConvertDiamond", convert.groupDiamondGold, string.Empty);
            // Both conversion groups get the same three button names, so a path such as
            // "groupDiamondGold/BtnUp" picks one. Every button targets the dialog root.
            foreach (GameObject group in new[] { convert.groupGoldDiamond, convert.groupDiamondGold })
            {
                Button("BtnUp", group, dialog);
                Button("BtnDown", group, dialog);
                Button("BtnDone", group, dialog);
            }
            convert.groupConfirm = Node("groupConfirm", dialog);
            convert.txtConfirm = Label("txtConfirm", convert.groupConfirm, string.Empty);
            Button("BtnConfirm", convert.groupConfirm, dialog);
            Button("BtnCancel", convert.groupConfirm, dialog);
            gui.guiConvert = convert.GetComponent<GUIDialogBase>();
        }

        static void Help(GameObject root, GuiManager gui)
        {
            UIHelpHandler help = Dialog<UIHelpHandler>("guiHelp", root);
            GameObject dialog = help.gameObject;
            dialog.AddComponent<UIHelpController>();
            help.panel = Node("panel", dialog);
            help.uiGrid = Add<UIGrid>("uiGrid", help.panel);
            // A cell width of 778 matches the 778 moves of the Left and Right tweens below, so
            // each tween shifts exactly one help page: Left by +778, Right by -778.
            help.uiGrid.cellWidth = 778;
            help.bgTeture = Add<UITexture>("bg", dialog);
            help.BtnLeft = ImageButton("BtnLeft", dialog, dialog, "onLeftClick", "help_back");
            help.BtnRight = ImageButton("BtnRight", dialog, dialog, "onRightClick", "help_next");
            help.BtnExit = ImageButton("BtnExit", dialog, dialog, "onExitClick", "help_backtogame");
            Button("BtnClose", dialog, dialog);
            Tween(dialog, "Left", iTweenEvent.TweenType.MoveBy, "x", 778f, "time", 0.4f, "oncomplete", "onCompleteMove");
            Tween(dialog, "Right", iTweenEvent.TweenType.MoveBy, "x", -778f, "time", 0.4f, "oncomplete", "onCompleteMove");
            gui.guiHelpDialogHanger = help.GetComponent<GUIDialogBase>();
        }

        static void Inbox(GameObject root, GuiManager gui)
        {
            UIInboxDialogHandler inbox = Dialog<UIInboxDialogHandler>("guiInbox", root);
            GameObject dialog = inbox.gameObject;
            inbox.RootGrid = Add<UIGrid>("RootGrid", dialog).gameObject;
            // The inbox rows are laid out vertically. Each row comes from the InboxItem prefab.
            inbox.RootGrid.GetComponent<UIGrid>().vertical = true;
            inbox.InboxItem = Prefab(Prefabs.InboxItem);
            inbox.txtAmountItem = Label("txtAmountItem", dialog, string.Empty);
            Button("BtnExit", dialog, dialog);
            // Compose sends ComposeMailClick, and Exit sends the default OnClick.
            Button("BtnCompose", dialog, dialog, "ComposeMailClick");

            // MessageView is a child of UIRoot, not of the inbox dialog, and is not made by
            // Dialog. Hide does not reach it, so it is deactivated below.
            UIInboxMessageHandler view = Add<UIInboxMessageHandler>("MessageView", root);
            GameObject viewRoot = view.gameObject;
            view.messageContent = Prefab(Prefabs.MessageContent);
            // This back link and messageViewDialog let the inbox and the message view refer to
            // each other.
            view.inboxDialog = dialog;
            view.uiGrid = Node("ImageGrid", viewRoot);
            view.scrollPanel = Node("ScrollPanel", viewRoot);
            view.scrollBar = Add<UIScrollBar>("ScrollBar", viewRoot);
            view.loadingSprite = Sprite("Loading", viewRoot, "loading");
            view.avatarSprite = Add<UITexture>("Avatar", viewRoot);
            view.titleLabel = Label("Title", viewRoot, string.Empty);
            view.senderLabel = Label("Sender", viewRoot, string.Empty);
            Button("BtnExit", viewRoot, viewRoot);
            viewRoot.SetActiveRecursively(false);
            inbox.messageViewDialog = viewRoot;

            // The friend list is a bare dialog with a title, linked straight into GuiManager.
            GUIDialogBase friends = Dialog<GUIDialogBase>("guiMailFriendList", root);
            Label("Title", friends.gameObject, "Send a gift to your friends");
            gui.guiInbox = inbox.GetComponent<GUIDialogBase>();
            gui.guiMailFriendListDialog = friends;
        }

        static void MiniGame(GameObject root, GuiManager gui)
        {
            UIMiniGameHandler game = Dialog<UIMiniGameHandler>("guiMiniGame", root);
            GameObject dialog = game.gameObject;
            game.titleSprite = Sprite("titleSprite", dialog, "title");
            game.timeLabel = Label("timeLabel", dialog, string.Empty);
            game.selectSprite = Sprite("selectSprite", dialog, "select").gameObject;
            Tween(dialog, "ScaleLarge", iTweenEvent.TweenType.ScaleTo, "scale", Vector3.one, "time", 0.5f, "oncomplete", "CompleteTweenLarge");
            Tween(dialog, "ScaleSmall", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(0.7f, 0.7f, 1), "time", 0.5f, "oncomplete", "CompleteTweenSmall");
            game.iconGrid = Node("iconGrid", dialog);
            UIImageButton[] icons = new UIImageButton[6];
            // The six icons are named btIcon1 to btIcon6. They send Icon1Click to Icon6Click to
            // the dialog and all use the "icon" images.
            for (int i = 0; i < 6; i++) icons[i] = ImageButton("btIcon" + (i + 1), game.iconGrid, dialog, "Icon" + (i + 1) + "Click", "icon");
            game.btIcon1 = icons[0];
            game.btIcon2 = icons[1];
            game.btIcon3 = icons[2];
            game.btIcon4 = icons[3];
            game.btIcon5 = icons[4];
            game.btIcon6 = icons[5];
            game.giftGrid = Node("giftGrid", dialog);
            // The gifts are named Gift1 to Gift6, each with a "boom" icon and an empty value
            // label.
            for (int i = 1; i <= 6; i++)
            {
                GiftItemHandler gift = Add<GiftItemHandler>("Gift" + i, game.giftGrid);
                gift.giftSprite = Sprite("icon", gift.gameObject, "boom");
                gift.valueLabel = Label("value", gift.gameObject, string.Empty);
            }
            game.patternList = Node("patternList", dialog);
            // Each pattern's rungs are stored as the text given here.
            Add<MiniGamePatternHanlder>("Pattern1", game.patternList).rungs = "1,0;1,2;1,4;2,1;2,3;3,0;3,4;4,2";
            Add<MiniGamePatternHanlder>("Pattern2", game.patternList).rungs = "1,1;1,3;2,0;2,2;2,4;3,1;4,0;4,3";
            game.linePrefab = Prefab(Prefabs.MiniGameLine);
            game.redLineContainer = Node("redLineContainer", dialog);
            game.resultPanel = Node("resultPanel", dialog);
            game.resultPanelBg = Add<UITexture>("resultPanelBg", game.resultPanel);
            // The result sprites start with empty names until the game sets them.
            game.resultSprite = Sprite("resultSprite", game.resultPanel, string.Empty);
            game.resultKindSprite = Sprite("resultKindSprite", game.resultPanel, string.Empty);
            game.resultValueLable = Label("resultValueLable", game.resultPanel, string.Empty);
            // OK sits inside resultPanel but sends OKClick to the dialog root.
            Button("BtnOK", game.resultPanel, dialog, "OKClick");
            gui.guiMiniGameDialog = game.GetComponent<GUIDialogBase>();
        }
    }
}
