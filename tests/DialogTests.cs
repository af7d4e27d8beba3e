/*
 * xUnit tests drive the MainGame scene through the Play helpers: each test starts the scene,
 * clicks buttons by name, moves time on with Engine.Run or Engine.Frame, and reads labels, active
 * flags and Play.Profile. The exchange and inbox tests start a StandInServer and pass its Url, so
 * the totals they check come back from HTTP answers.
 */
using System.Linq;
using Example;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        [Fact]
        public void ProfilePanelFollowsChangesAndOpensLevelUpWhenTheLevelRises()
        {
            Play.Start(SGScenes.MainGame);
            Assert.Same(GuiManager.instance.uiCamera, Play.Find("Anchor").GetComponent<UIAnchor>().uiCamera);
            Assert.Equal("1", Play.Text("ProfileHub/Level"));
            // xp is set just under the next level, so the level stays 1 until the spin at maximum
            // bet adds the xp that crosses it; that is why the level-up panel is absent before the
            // spin and present after it.
            Play.Profile.xp = 495;
            Engine.Run(0.5f);
            Assert.False(Play.Active("guiLevelUp"));
            Play.Click("BetMax");
            Play.Click("Spin");
            Engine.Run(0.5f);
            Assert.True(Play.Active("guiLevelUp"));
            Assert.Equal("2", Play.Text("ProfileHub/Level"));
            Play.Profile.gold = 12345;
            Engine.Run(8f);
            // The label is parsed without its thousands commas and only has to land within 5 of
            // 12345 once eight seconds of frames have run.
            Assert.InRange(double.Parse(Play.Text("ProfileHub/Gold").Replace(",", string.Empty), System.Globalization.CultureInfo.InvariantCulture), 12340, 12350);
        }

        [Fact]
        public void ExchangeGoesBothWaysAndTheServerTotalsHaveTheLastWord()
        {
            using (StandInServer server = Play.Server(gold: 30000))
            {
                Play.Start(SGScenes.MainGame, server: server.Url);
                Play.Click("BtnConvert");
                Play.Click("BtnGoldDiamond");
                Play.Click("BtnUp");
                Play.Click("BtnDone");
                // One BtnUp from the opening amount gives 3000 gold for 2 diamonds, and after the
                // confirm the gold is 30000 - 3000 = 27000.
                Assert.Equal("Are you want to convert [FFFF00]3000 gold [FFFFFF]to [FFFF00]2 diamond ?", Play.Text("txtConfirm"));
                Play.Click("BtnConfirm");
                Assert.Equal(27000, Play.Profile.gold);
                Assert.Equal(2, Play.Profile.diamond);

                Play.Click("BtnDiamondGold");
                Play.Click("BtnUp");
                Play.Click("BtnUp");
                Assert.Equal("2", Play.Text("lbConvertDiamond"));
                Play.Click("BtnDone");
                Play.Click("BtnConfirm");
                // The way back pays at another rate: two BtnUp give 2 diamonds, which bring 2000
                // gold, so 27000 + 2000 = 29000 and no diamonds are left.
                Assert.Equal(29000, Play.Profile.gold);
                Assert.Equal(0, Play.Profile.diamond);
                Play.Click("BtnClose");
                Assert.False(Play.Active("guiConvert"));
            }
        }

        [Fact]
        public void RefusedOrFailedExchangeUndoesTheChangeMadeAtOnce()
        {
            // The same server serves both runs. In the second run it has been disposed, so its Url
            // no longer answers.
            StandInServer server = Play.Server(gold: 0);
            for (int run = 0; run < 2; run++)
            {
                // First the server refuses for lack of gold, then it is gone and the request fails.
                if (run == 1) server.Dispose();
                Play.Start(SGScenes.MainGame, server: server.Url);
                Play.Click("BtnConvert");
                Play.Click("BtnGoldDiamond");
                Play.Click("BtnDone");
                Play.Click("BtnConfirm");
                Engine.Run(0.5f);
                // Half a second lets the refusal or failure arrive. The gold taken at once on
                // confirm must then be back at 20000, and no diamond may be kept.
                Assert.Equal(20000, Play.Profile.gold);
                Assert.Equal(0, Play.Profile.diamond);
            }
        }

        [Fact]
        public void DragStepsTheAmountAndDropsAStepPastTheBalance()
        {
            Play.Start(SGScenes.MainGame);
            Play.Click("BtnConvert");
            Play.Click("BtnGoldDiamond");
            Engine.Drag(9);
            Engine.Frame();
            // A small drag steps the gold amount to 6,000.
            Assert.Equal("6,000", Play.Text("lbConvertGold"));
            Engine.Drag(600);
            Engine.Frame();
            // The much larger drag must leave the amount at 6,000 and not go past it.
            Assert.Equal("6,000", Play.Text("lbConvertGold"));
        }

        [Fact]
        public void HelpPagesMoveLeftAndRightAndExitGivesTheGameItsButtonsBack()
        {
            Play.Start(SGScenes.MainGame);
            Play.Click("BtnHelp");
            // Scene 1 has three help pages, and the second page's texture comes from that scene's
            // help folder. While help is open, the game's own Help button is disabled.
            Assert.Equal(3, Play.Find("uiGrid").transform.GetChildCount());
            Assert.Equal("Textures/Help/Scene1/help02", Play.Find("uiGrid").transform.GetChild(1).GetComponentInChildren<UITexture>().mainTexture.name);
            Assert.False(Play.Find("BtnHelp").GetComponent<UIButtonMessage>().enabled);
            Assert.Equal("help1_back_03", Play.SpriteOf("BtnLeft"));
            Play.Click("BtnRight");
            Engine.Run(0.5f);
            Play.Click("BtnRight");
            Engine.Run(0.5f);
            // Each right step slides the panel one page of 778, so two steps give 2 × -778 =
            // -1556. At the last page, Host.Click reports BtnRight as disabled.
            Assert.Equal(-1556f, Play.Find("guiHelp/panel").transform.localPosition.x);
            Assert.Equal("help1_next_03", Play.SpriteOf("BtnRight"));
            Assert.Equal("BtnRight is disabled", Host.Click("BtnRight"));
            Play.Click("BtnLeft");
            Engine.Run(0.5f);
            // One step left brings the panel back to -778.
            Assert.Equal(-778f, Play.Find("guiHelp/panel").transform.localPosition.x);
            Play.Click("guiHelp/BtnExit");
            Assert.False(Play.Active("guiHelp"));
            Assert.True(Play.Find("BtnHelp").GetComponent<UIButtonMessage>().enabled);

            // The page grid is rebuilt from CurrentScene each time help opens: scene 100 gives two
            // pages, and going back to scene 1 gives three again.
            SGPlayerController.instance.CurrentScene = 100;
            Play.Click("BtnHelp");
            Assert.Equal(2, Play.Find("uiGrid").transform.GetChildCount());
            Play.Click("guiHelp/BtnExit");
            SGPlayerController.instance.CurrentScene = 1;
            Play.Click("BtnHelp");
            Assert.Equal(3, Play.Find("uiGrid").transform.GetChildCount());
        }

        [Fact]
        public void InboxReadsAGiftMessageAndClaimsEachGiftThroughTheServer()
        {
            using (StandInServer server = Play.Server())
            {
                Play.Start(SGScenes.MainGame, server: server.Url);
                Play.Click("BtnInbox");
                // The count label uses "messages" for 2, "message" for 1, and its own sentence for
                // none.
                Assert.Equal("You have 2 messages", Play.Text("txtAmountItem"));
                Play.Click("InboxItem(Clone)/BtnNext");
                Assert.False(Play.Active("guiInbox"));
                Assert.Contains("5000 gold", Play.Text("MessageView/ScrollPanel/MessageContent(Clone)/Text"));
                Play.Click("MessageView/BtnExit");
                Assert.True(Play.Active("guiInbox"));

                float gold = Play.Profile.gold;
                Play.Click("BtnAccept");
                // A yielded WWW answer resumes its coroutine the next frame, so one Engine.Frame
                // after BtnAccept is enough for the claimed gift to reach the profile.
                Engine.Frame();
                Assert.Equal(gold + 5000, Play.Profile.gold);
                Assert.Equal("You have 1 message", Play.Text("txtAmountItem"));
                Assert.Single(Singleton<InboxManager>.instance.getItemData());
                Play.Click("BtnAccept");
                Engine.Frame();
                Assert.Equal(5, Play.Profile.diamond);
                Assert.Equal("You have no message.", Play.Text("txtAmountItem"));
                // After both gifts are claimed, the inbox list holds no rows, and Compose opens
                // the friend list for mail.
                Assert.Equal(0, Play.Find("RootGrid").transform.GetChildCount());
                Play.Click("BtnCompose");
                Assert.True(Play.Active("guiMailFriendList"));
            }
        }
    }
}
