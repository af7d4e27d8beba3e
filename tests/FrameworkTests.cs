/*
 * Tests of the framework beneath the game: config tables, localization, profile saving, the
 * message box queue, JobScheduler timing and SGUtil helpers. Most start the MainGame scene. The
 * table test calls ConfigManager.Init directly, and the scheduler test calls Engine.Reset with no
 * scene at all. The first test listens on Application.logMessageReceived to see in what order
 * loading happens.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using GFramework;
using SG.MessageBox;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void StartLoadsTheSixTablesBeforeTheSceneIsBuiltFromThem()
        {
            // All six static tables are cleared, so the count below sees each one loaded during
            // this Start.
            ConfigManager.configString = null;
            ConfigManager.configPaymentMethod = null;
            ConfigManager.configLevel = null;
            ConfigManager.configPayoutRate = null;
            ConfigManager.configBonusPayout = null;
            ConfigManager.configStateGame = null;
            List<string> log = new List<string>();
            Application.LogCallback listen = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += listen;
            // The finally removes the listener even if Start throws, so later tests do not log
            // into this list.
            try { Play.Start(SGScenes.MainGame); }
            finally { Application.logMessageReceived -= listen; }

            Assert.Equal(6, log.Count(line => line.StartsWith("Config loaded:")));
            // Loading ConfigStateGame must be logged before the scene is built, and the scene must
            // hold exactly one machine clone.
            Assert.True(log.IndexOf("Config loaded:ConfigStateGame") < log.IndexOf("Load scene Scene_MainGame"));
            Assert.Single(Host.Find("Machine1(Clone)"));
        }

        [Fact]
        public void LocalizationGivesTheTextOfTheLanguageAndMarksUnknownIds()
        {
            Play.Start(SGScenes.MainGame);
            SGLocalization localization = ManualSingletonMono<SGLocalization>.instance;
            Assert.Equal("You won big! Share it with your friends on Facebook?", localization.GetString(2030));
            localization.currLang = SGLocalization.Language.Vietnamese;
            Assert.Equal("Bạn thắng lớn! Chia sẻ với bạn bè trên Facebook?", localization.GetString(2030));
            // An id with no text comes back as the number in parentheses.
            Assert.Equal("(9999)", localization.GetString(9999));
        }

        [Fact]
        public void ChangedGoldSurvivesASaveAndAFreshProfileLoad()
        {
            Play.Start(SGScenes.MainGame);
            Play.Profile.gold = 1234.5f;
            Play.Profile.ForceSave();
            Object.Destroy(Play.Profile.gameObject);
            // After the frame that carries out the Destroy, the profile read here must show the
            // saved gold and the fixed device identifier as its id.
            Engine.Frame();
            Assert.Equal(1234.5f, Play.Profile.gold);
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, Play.Profile.id);
        }

        [Fact]
        public void MessageBoxTellsItsCallbackTheButtonAndShowsTheNextMessage()
        {
            Play.Start(SGScenes.MainGame);
            List<DialogResult> answers = new List<DialogResult>();
            GUIMessageDialog.Show(r => { answers.Add(r); return true; }, "Share?", "Information", MessageBoxButtons.YesNo);
            GUIMessageDialog.Show(r => { answers.Add(r); return true; }, "Next");
            // A Yes/No box hides OK, and the second Show waits in a queue until the first box is
            // answered.
            Assert.False(Play.Active("MessageBox/BtnOK"));
            Play.Click("BtnNo");
            Assert.Equal("Next", Play.Text("MessageBox/Text"));
            Play.Click("MessageBox/BtnOK");
            // The callbacks run in the order the boxes were answered: No for the first, then OK
            // for the second.
            Assert.Equal(new[] { DialogResult.No, DialogResult.OK }, answers);
            Assert.False(Play.Active("MessageBox"));
        }

        [Fact]
        public void TableLookupsOfMissingKeysGiveEmptyListsNullsOrTheFirstScene()
        {
            Singleton<ConfigManager>.instance.Init();
            Assert.Empty(ConfigManager.configPayoutRate.GetAllObjectIDsByScene(7));
            Assert.Null(ConfigManager.configPaymentMethod.GetPackByID("none"));
            // The pack's gold value and its bonus add up to 115.
            Assert.Equal(115, ConfigManager.configPaymentMethod.GetPackByID("type03").goldValue + ConfigManager.configPaymentMethod.GetPackByID("type03").goldBonus);
            // A state id with no entry falls back to the state of scene 1.
            Assert.Equal(1, ConfigManager.configStateGame.GetStateID(42).stateID);
            Assert.Equal(new[] { "help01", "help02", "help03" }, ConfigManager.configStateGame.GetStateID(1).GetListHelpName());
            // The payout shares of scene 1 sum to 1 to three decimal places.
            Assert.Equal(1f, ConfigManager.configPayoutRate.GetAllObjectIDsByScene(1).Sum(r => r.percentObject), 3);
        }

        [Fact]
        public void XpRaisesTheLevelThroughEachThresholdAndStopsAtTheLastLevel()
        {
            Play.Start(SGScenes.MainGame);
            // 1500 xp passes two thresholds, giving level 3, and any larger amount stops at level
            // 10.
            Play.Profile.xp = 1500;
            Assert.Equal(3, Play.Profile.level);
            Play.Profile.xp = 1000000;
            Assert.Equal(10, Play.Profile.level);
            Assert.Equal(1.1f, ConfigManager.configLevel.GetPayoutRateByLevel(6), 3);
        }

        [Fact]
        public void ScheduledJobRunsAfterItsDelayThenEachIntervalUntilItReturnsFalse()
        {
            Engine.Reset();
            List<float> times = new List<float>();
            // The callback returns false on its third run (3 < 3), so the job stops at three calls
            // even though two seconds would allow more. The first call is due after 0.1 s, and
            // each later call comes 0.2 s after the one before.
            new JobScheduler().AddJob("job", p => { times.Add(Time.realtimeSinceStartup); return times.Count < 3; }, 100, 200, null);
            Engine.Run(2f);
            Assert.Equal(3, times.Count);
            // The upper bounds leave room for one frame of 1/30 s, for example 0.1 + 0.033 ≈
            // 0.133, which is below 0.14.
            Assert.InRange(times[0], 0.1f, 0.14f);
            Assert.InRange(times[2] - times[1], 0.19f, 0.24f);
        }

        [Fact]
        public void RandomFromADistanceTakesBothEndsAndSplitsDropEmptyParts()
        {
            // A fixed seed makes the 200 draws repeat from run to run, and they must hit both 3
            // and 5 as well as 4.
            SGUtil.rand = new System.Random(1);
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 200; i++) seen.Add(SGUtil.GetRandomFromDistance("3;5"));
            Assert.Equal(new[] { 3, 4, 5 }, seen.OrderBy(x => x));
            Assert.Equal(7, SGUtil.GetRandomFromDistance("7;7"));
            // Empty parts between separators are dropped, and " b" comes back as "b".
            Assert.Equal(new[] { "a", "b" }, SGUtil.GetSplitString("a;; b,", new[] { ";", "," }));
        }
    }
}
