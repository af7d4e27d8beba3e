/*
 * Drives in-app purchases through the billing binding and checks how the game reacts. It covers
 * unpaid and paid purchases, the diamonds each pack credits, the init status that blocks buying,
 * gift data sent by the plug-in, the once-a-day share prompt after a big win, the example log
 * window, and saving player and gift data. A purchase is paid only when
 * BillingActivity.PayNextPurchase is called before BuyItem. One test resets a private static field
 * by reflection in a finally block so that later tests can still buy.
 */
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PurchaseTests
    {
        [Fact]
        public void UnpaidPurchaseCreditsNothing()
        {
            Play.Start(SGScenes.MainGame);
            InAppBillingBinding.BuyItem("type03");
            // No payment was set up, so after 0.2 seconds of frames the profile still holds zero
            // diamonds.
            Engine.Run(0.2f);
            Assert.Equal(0, Play.Profile.diamond);
        }

        [Fact]
        public void PaidPurchaseCreditsItsPackAndAnUnknownPackTwoThousand()
        {
            Play.Start(SGScenes.MainGame);
            BillingActivity.PayNextPurchase();
            InAppBillingBinding.BuyItem("type03");
            Engine.Frame();
            // Pack type03 credits 115 diamonds by the next frame.
            Assert.Equal(115, Play.Profile.diamond);
            BillingActivity.PayNextPurchase();
            InAppBillingBinding.BuyItem("no-such-pack");
            Engine.Frame();
            // An unknown pack id falls back to 2000 diamonds, taking the total from 115 to 2115.
            Assert.Equal(2115, Play.Profile.diamond);
            // After five OK clicks, the box still shown reports the 2000-diamond fallback.
            for (int i = 0; i < 5; i++) Play.Click("MessageBox/BtnOK");
            Assert.Equal("Purchase successful. You got 2000 diamond", Play.Text("MessageBox/Text"));
        }

        [Fact]
        public void InitStatusMinus101BlocksBuying()
        {
            Play.Start(SGScenes.MainGame);
            // Init status -101 from the plug-in shows the add-account message and leaves init
            // marked failed.
            GameObject.Find("InAppBillingBinding").SendMessage("InAppInitFinish", "-101");
            Assert.Equal("You must add account for your device first", Play.Text("MessageBox/Text"));
            Play.Click("MessageBox/BtnOK");
            try
            {
                // While init is failed, buying shows the same message again instead of purchasing.
                InAppBillingBinding.BuyItem("type01");
                Engine.Frame();
                Assert.Equal("You must add account for your device first", Play.Text("MessageBox/Text"));
            }
            finally
            {
                // isSuccessInit is private and static, so reflection sets it back. The finally
                // block restores it even when an assertion above fails.
                typeof(InAppBillingBinding).GetField("isSuccessInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            }
        }

        [Fact]
        public void GiftRequestFromThePlugInIsStoredWithTheProfile()
        {
            Play.Start(SGScenes.MainGame);
            SGGiftDataInfo sent = new SGGiftDataInfo("Ann", "42", "gold", "100");
            // The plug-in delivers gift data as JSON through OnRequestData, and it ends up as the
            // single gift in the profile's list.
            GameObject.Find("InAppBillingBinding").SendMessage("OnRequestData", sent.ToJson());
            SGGiftDataInfo stored = Assert.Single(Play.Profile.sgUserAllGiftData.gifts);
            Assert.Equal("Ann", stored.userName);
            Assert.Equal("100", stored.content);
        }

        [Fact]
        public void BigWinAsksToShareOnceADayWhenSignedIn()
        {
            // Seed 175 makes the first one-line spin a big win. facebook: true starts the game
            // signed in, which enables the share prompt.
            Play.Start(SGScenes.MainGame, seed: 175, facebook: true);
            // The post count is taken first so that only posts made by this test are checked.
            int posts = Facebook.instance.posts.Count;
            Play.Click("1");
            Play.Click("Spin");
            Play.RunUntil(() => Play.Active("MessageBox"), 10f);
            // When signed in, the share question is shown while the big-win panel is not.
            Assert.False(Play.Active("guiBigWin"));
            // The prompt text comes from localization entry 2030.
            Assert.Equal(ManualSingletonMono<SGLocalization>.instance.GetString(2030), Play.Text("MessageBox/Text"));
            Play.Click("BtnYes");
            Assert.Equal("Big win! Slot Player just won big on the slot machine.", Facebook.instance.posts[posts]);

            // Shown again in the same run, the big-win panel closes by itself with no prompt and
            // no new post.
            GuiManager.ShowPanel(GuiManager.instance.guiBigWinHandler);
            Play.RunUntil(() => !Play.Active("guiBigWin"), 8f);
            Assert.False(Play.Active("MessageBox"));
            Assert.Equal(posts + 1, Facebook.instance.posts.Count);
        }

        [Fact]
        public void StoreExampleOpensAWindowThatShowsTheLog()
        {
            Play.Start(SGScenes.MainMenu);
            Debug.Log("store opened");
            // EndsWith is used because the label holds the log, with this message as the latest
            // text.
            Assert.EndsWith("store opened", Play.Text("ExampleWindow/UILabel"));
        }

        [Fact]
        public void PlayerDataRoundTripsThroughPlayerPrefsAndJson()
        {
            Engine.Reset();
            // Saving under a key and reading it back restores every field and sets isInit. An
            // unknown key returns null.
            new SGPlayerInfo(7, "Ann", "http://a", 3, 99).SaveToPref("friend");
            SGPlayerInfo info = SGPlayerInfo.GetFromPref("friend");
            Assert.Equal("7 Ann http://a 3 99 True", info.id + " " + info.name + " " + info.url + " " + info.level + " " + info.bestScore + " " + info.isInit);
            Assert.Null(SGPlayerInfo.GetFromPref("nobody"));

            // The characters ~, # and $ are dropped from the user name on the way through JSON,
            // and isReceive starts false.
            SGGiftDataInfo gift = SGGiftDataInfo.GetData(new SGGiftDataInfo("A~#$nn", "1", "gold", "50").ToJson());
            Assert.Equal("Ann 1 gold 50 False", gift.userName + " " + gift.userID + " " + gift.giftType + " " + gift.content + " " + gift.isReceive);

            // An id of "0" replaces the given name with the default Slot Player, while id "5"
            // keeps it.
            Assert.Equal("Slot Player", new PlayerHighScore("0", "Bo", "u", 1, 1).name);
            Assert.Equal("Bo", new PlayerHighScore("5", "Bo", "u", 1, 1).name);
        }
    }
}
