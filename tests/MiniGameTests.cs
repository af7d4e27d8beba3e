/*
 * Tests the bonus pick game. Open starts the special scene with a fixed seed, spins once, and
 * returns the handler only once the bonus panel is up. The tests then read the gift icons, pick a
 * start icon, follow the drawn path, and check the result panel and what it credits. Gifts reads
 * the six gift slots and returns the value labels of those showing a given sprite. Two tests build
 * objects directly instead of playing: one checks the ladder path on hand-made rungs, the other
 * checks a gift with no config record.
 */
using System.Collections;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MiniGameTests
    {
        /// <summary>Scene 100 with seed 11: the first spin's bonus line of two opens the bonus game.</summary>
        static UIMiniGameHandler Open()
        {
            Play.Start(SGScenes.Special, seed: 11);
            Play.Click("Spin");
            Engine.Run(1.5f);
            // The check runs before the handler is returned, so a seed that misses the bonus fails
            // here rather than in each caller.
            Assert.True(Play.Active("guiMiniGame"));
            return Play.Find("guiMiniGame").GetComponent<UIMiniGameHandler>();
        }

        static string[] Gifts(string sprite)
        {
            // Slots are named Gift1 to Gift6. The array keeps slot order and holds label text, not
            // numbers, so callers parse or count it.
            return Enumerable.Range(1, 6).Where(i => Play.SpriteOf("Gift" + i + "/icon") == sprite).Select(i => Play.Text("Gift" + i + "/value")).ToArray();
        }

        [Fact]
        public void PickedIconRunsThePathToAGiftAndOkCreditsTheCoins()
        {
            Open();
            // Coin gifts carry values from 50 to 1000. For this seed the layout holds one
            // free-spin gift and two boom gifts.
            Assert.All(Gifts("s"), v => Assert.InRange(int.Parse(v), 50, 1000));
            Assert.Single(Gifts("freespins"));
            Assert.Equal(2, Gifts("boom").Length);
            // Gold is read before the pick so the credit check can compare against it.
            float gold = Play.Profile.gold;
            Play.Click("btIcon3");
            Transform path = Play.Find("redLineContainer").transform;
            // More than four segments exist at once. The second has zero x and y scale, so it is
            // placed but not yet grown in.
            Assert.True(path.GetChildCount() > 4);
            Assert.Equal(Vector3.zero, Vector3.Scale(path.GetChild(1).localScale, new Vector3(1, 1, 0)));
            Play.RunUntil(() => Play.Active("resultPanel"), 5f);
            Assert.Equal("youwon", Play.SpriteOf("resultSprite"));
            Assert.Equal("s", Play.SpriteOf("resultKindSprite"));
            // For seed 11, the path from icon 3 ends on a coin gift worth 94.
            Assert.Equal("94", Play.Text("resultValueLable"));
            Play.Click("resultPanel/BtnOK");
            // OK adds the 94 to the profile and writes the new total to PlayerPrefs as an
            // invariant-culture string under the gold key.
            Assert.Equal(gold + 94, Play.Profile.gold);
            Assert.Equal((gold + 94).ToString(System.Globalization.CultureInfo.InvariantCulture), PlayerPrefs.GetString(SGProfileProperty.GOLD));
            Assert.False(Play.Active("guiMiniGame"));
        }

        [Fact]
        public void FreeSpinGiftIsPlayedByTheSceneMachine()
        {
            UIMiniGameHandler game = Open();
            // Turns the 1-based gift slot number into the 0-based column that path ends report.
            int gift = Enumerable.Range(1, 6).First(i => Play.SpriteOf("Gift" + i + "/icon") == "freespins") - 1;
            MiniGamePatternHanlder pattern = game.currentPatternObject.GetComponent<MiniGamePatternHanlder>();
            // Finds the start column whose calculated path ends in the free-spin gift's column.
            // calculate is called twice per column: once for the list and once for its count.
            int start = Enumerable.Range(0, 6).First(c => ((PointNode)pattern.calculate(c)[pattern.calculate(c).Count - 1]).getCol() == gift);
            // Start buttons are named btIcon1 to btIcon6, so the 0-based column is shifted up by
            // one.
            Play.Click("btIcon" + (start + 1));
            Play.RunUntil(() => Play.Active("resultPanel"), 5f);
            Assert.Equal("freespins", Play.SpriteOf("resultKindSprite"));
            int xp = Play.Profile.xp;
            Play.Click("resultPanel/BtnOK");
            // After OK the scene machine enters free-spin mode and starts a spin by itself within
            // two seconds. The unchanged xp shows that the spin was not charged like a paid one.
            Assert.True(Play.Machine.isFreeSpinMode());
            Play.RunUntil(() => !Play.Machine.allReelsComp[0].IsSpinComplete, 2f);
            Assert.Equal(xp, Play.Profile.xp);
        }

        [Fact]
        public void WithNoPickTheTimerCountsDownFromFiveAndPicksItself()
        {
            Open();
            // Part of the five-second countdown has already run during Open, so the label reads 3
            // or 4.
            Assert.InRange(int.Parse(Play.Text("timeLabel")), 3, 4);
            Engine.Run(3f);
            // Three seconds later nothing has been picked yet. By 1.5 seconds more the time is up,
            // an icon is picked automatically, path segments appear, and the timer label is
            // disabled.
            Assert.Equal(0, Play.Find("redLineContainer").transform.GetChildCount());
            Engine.Run(1.5f);
            Assert.NotEqual(0, Play.Find("redLineContainer").transform.GetChildCount());
            Assert.False(Play.Find("timeLabel").GetComponent<UILabel>().enabled);
        }

        [Fact]
        public void LadderPathCrossesEachRungItMeetsAndEachStartReachesItsOwnGift()
        {
            Engine.Reset();
            MiniGamePatternHanlder pattern = new GameObject("Pattern").AddComponent<MiniGamePatternHanlder>();
            // Rungs are semicolon-separated row,col pairs, each linking column col to col+1 at
            // that row. Init must run after they are set and before calculate.
            pattern.rungs = "1,0;2,1;3,4";
            pattern.Init();
            ArrayList path = pattern.calculate(0);
            // Trace from column 0: the rung at 1,0 moves the path to column 1, and the rung at 2,1
            // moves it to column 2. The rung at 3,4 is never met, so the path runs straight down
            // to row 5.
            Assert.Equal("0,0 1,0 1,1 2,1 2,2 3,2 4,2 5,2", string.Join(" ", path.Cast<PointNode>().Select(n => n.row + "," + n.col)));
            // Six distinct end columns mean the six starts map one-to-one onto the six gifts.
            Assert.Equal(6, Enumerable.Range(0, 6).Select(c => ((PointNode)pattern.calculate(c)[pattern.calculate(c).Count - 1]).getCol()).Distinct().Count());
        }

        [Fact]
        public void GiftsWithoutABonusRecordAreWorthNothing()
        {
            // With the static config cleared, RanCoin falls back to a coin gift of value zero.
            MiniGameGift.configElement = null;
            MiniGameGift gift = new MiniGameGift();
            gift.RanCoin();
            Assert.Equal(MiniGameGift.MINIGAME_GIFT_KIND.COIN, gift.kind);
            Assert.Equal(0f, gift.value);
        }
    }
}
