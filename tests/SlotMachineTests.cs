/*
 * Plays the slot machine and also calls its win logic directly. It covers a paid spin, bet max, a
 * spin refused for lack of gold, line and scatter payouts in the normal and special game, free
 * spins started by scatters, the bonus line that loads the special scene, and the big-win panel.
 * Scene tests use fixed seeds so each spin's result is known in advance. Buttons named 1 to 9
 * choose how many lines are bet. The logic tests build a grid of rows by reels and pass CheckWin
 * the line count and bet, then read each win line as line id, symbol, count and amount.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SlotMachineTests
    {
        [Fact]
        public void PaidSpinTakesTheBetAddsXpAndStopsOnTheResult()
        {
            Play.Start(SGScenes.MainGame, seed: 3);
            float gold = Play.Profile.gold;
            Play.Click("1");
            // Choosing one line sets the bet line count to 1 and shows only the line01 overlay.
            Assert.Equal(1, Play.GameUI.CurrentBetLine);
            Assert.True(Play.Active("line01") && !Play.Active("line02"));
            Play.Click("Spin");
            // One line at bet 1 costs 1 gold and gives 1 xp at the click, while the reels are
            // still spinning.
            Assert.Equal(gold - 1, Play.Profile.gold);
            Assert.Equal(1, Play.Profile.xp);
            Assert.False(Play.Machine.allReelsComp[0].IsSpinComplete);
            Engine.Run(2f);
            foreach (ReelComponent reel in Play.Machine.allReelsComp)
            {
                Assert.True(reel.IsSpinComplete);
                // Each reel shows three slot sprites, and after it stops all three differ.
                string[] shown = Enumerable.Range(1, 3).Select(i => reel.transform.Find("Slot" + i).GetComponent<UISprite>().spriteName).ToArray();
                Assert.Equal(3, shown.Distinct().Count());
            }
        }

        [Fact]
        public void BetMaxBetsAllNineLines()
        {
            Play.Start(SGScenes.MainGame);
            // A smaller line choice comes first, so BetMax is seen raising the count to nine.
            Play.Click("3");
            Play.Click("BetMax");
            Assert.Equal(9, Play.GameUI.CurrentBetLine);
            Assert.Equal("line_btn_09_01", Play.SpriteOf("9"));
        }

        [Fact]
        public void SpinWithTooLittleGoldSpendsAndSpinsNothing()
        {
            Play.Start(SGScenes.MainGame);
            // Nine lines need more than the 5 gold set here, so the spin is refused: gold and xp
            // are unchanged and every reel stays complete.
            Play.Profile.gold = 5;
            Play.Click("BetMax");
            Play.Click("Spin");
            Assert.Equal(5, Play.Profile.gold);
            Assert.Equal(0, Play.Profile.xp);
            Assert.True(Play.Machine.allReelsComp.All(r => r.IsSpinComplete));
        }

        [Fact]
        public void LinesPayFromTheFirstReelOnAndScattersCountAnywhere()
        {
            Play.Start(SGScenes.MainGame);
            GameLogic logic = Framework.BaseSingleton<GameLogicManager>.Instance.CreateGameLogic(eGameType.NORMAL);
            // Each inner array is one visible row, and each column is one of the five reels.
            int[][] grid =
            {
                new[] { 2, 6, 6, 9, 2 },
                new[] { 4, 4, 4, 4, 8 },
                new[] { 1, 1, 1, 2, 10 }
            };
            WinGameData data = logic.CheckWin(9, grid, 2f);
            Assert.Equal(new[] { "0:4x4=80", "2:1x3=10" }, data.winLines.Select(l => l.lineId + ":" + l.slot + "x" + l.count + "=" + l.winAmount));
            // 90 is 80 plus 10. The same call also sets the bonus flag and 10 free spins.
            Assert.Equal(90f, data.TotalWinAmount);
            Assert.True(data.isMiniGameBonus);
            Assert.Equal(10, data.freeSpinsAmount);
            Assert.Single(logic.CheckWin(1, grid, 2f).winLines);
            Assert.Equal(2 * 5 + 3, logic.GetIndexOfCheckLine(5, 3));
        }

        [Fact]
        public void SceneHundredPlaysThreeReelsOnItsFirstThreeLines()
        {
            Play.Start(SGScenes.Special);
            GameLogic logic = Framework.BaseSingleton<GameLogicManager>.Instance.CreateGameLogic(eGameType.SPECIAL);
            int[][] grid =
            {
                new[] { 1, 1, 3 },
                new[] { 5, 5, 5 },
                new[] { 2, 2, 2 }
            };
            WinGameData data = logic.CheckWin(3, grid, 1f);
            Assert.Equal(new[] { "0:5x3=6", "1:1x2=5" }, data.winLines.Select(l => l.lineId + ":" + l.slot + "x" + l.count + "=" + l.winAmount));
            Assert.True(data.isMiniGameBonus);
            Assert.Equal(5, data.freeSpinsAmount);
            Assert.Equal(2 * 3 + 1, logic.GetIndexOfCheckLine(2, 1));
            // RandomAllReelResult returns one entry per reel, three here.
            Assert.Equal(3, logic.RandomAllReelResult(6).Length);
        }

        [Fact]
        public void ScattersPlayFreeSpinsByThemselvesAndEndWithTheCongratulations()
        {
            // Seed 83 on nine lines triggers free spins. The ten spins then run with no clicks,
            // and the congratulations panel shows 13 won.
            Play.Start(SGScenes.MainGame, seed: 83);
            Play.Click("BetMax");
            Play.Click("Spin");
            Play.RunUntil(() => Play.Active("guiCongrad"), 40f);
            Assert.Equal("10", Play.Text("guiCongrad/Spins"));
            Assert.Equal("13", Play.Text("guiCongrad/Win"));
            // The xp of 9 comes from the single paid nine-line spin, so the free spins add none.
            Assert.Equal(9, Play.Profile.xp);
            Play.Click("guiCongrad/BtnOK");
            Assert.False(Play.Active("guiCongrad"));
        }

        [Fact]
        public void BonusLineLoadsTheSpecialSceneWithTheBetKept()
        {
            Play.Start(SGScenes.MainGame, seed: 35);
            // The bet amount of 2 is set before the spin so that keeping it across the scene
            // change can be checked.
            Play.GameUI.CurrentBetAmount = 2;
            Play.Click("BetMax");
            Play.Click("Spin");
            Play.RunUntil(() => Engine.loadedScene == SGScenes.Special, 10f);
            Engine.Run(0.5f);
            // After the bonus line the special scene loads as scene 100, with the bet kept, three
            // lines and three reels.
            Assert.Equal(100, SGPlayerController.instance.CurrentScene);
            Assert.Equal(2f, Play.GameUI.CurrentBetAmount);
            Assert.Equal(3, Play.GameUI.CurrentBetLine);
            Assert.Equal(3, Play.Machine.allReelsComp.Length);
        }

        [Fact]
        public void BigWinRunsItsLightsAndCoinsAndClosesEachTimeItIsShown()
        {
            Play.Start(SGScenes.MainGame, seed: 175);
            float gold = Play.Profile.gold;
            Play.Click("1");
            Play.Click("Spin");
            Engine.Run(1.5f);
            // Seed 175 on one line wins 40, so gold ends 1 lower for the bet and 40 higher for the
            // win.
            Assert.Equal(gold - 1 + 40, Play.Profile.gold);
            Assert.True(Play.Active("guiBigWin"));
            Assert.NotEmpty(Host.Find("EffectSlot2"));
            Assert.NotEmpty(Host.Find("AnimSlot2"));
            Engine.Run(2f);
            // Two seconds later coins have been cloned under coinMachine and light1 has rotated.
            Assert.NotEmpty(Host.Find("coinMachine/Coin(Clone)"));
            Assert.NotEqual(Vector3.zero, Play.Find("light1").transform.localEulerAngles);
            // The panel closes by itself within six seconds.
            Play.RunUntil(() => !Play.Active("guiBigWin"), 6f);

            // Shown again by hand while not signed in, the panel opens and closes the same way and
            // no share prompt appears.
            GuiManager.ShowPanel(GuiManager.instance.guiBigWinHandler);
            Engine.Run(1f);
            Assert.True(Play.Active("guiBigWin"));
            Play.RunUntil(() => !Play.Active("guiBigWin"), 6f);
            Assert.False(Play.Active("MessageBox"));
        }
    }
}
