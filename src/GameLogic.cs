/// <summary>
/// The rules of a spin: reel results drawn from the payout table and the win check of the lines,
/// scatters and bonus. The grid has 3 rows and 5 reels, or 3 reels in scene 100.
/// </summary>
public class GameLogic
{
    public const int BONUS = 1;
    public const int SCATTER = 2;

    /// <summary>
    /// The row of each reel on each line, line id 0 to 8; scene 100 plays the first three on its
    /// three reels.
    /// </summary>
    private static readonly int[][] LINES = new int[][]
    {
        new int[] { 1, 1, 1, 1, 1 },
        new int[] { 0, 0, 0, 0, 0 },
        new int[] { 2, 2, 2, 2, 2 },
        new int[] { 0, 1, 2, 1, 0 },
        new int[] { 2, 1, 0, 1, 2 },
        new int[] { 0, 0, 1, 2, 2 },
        new int[] { 2, 2, 1, 0, 0 },
        new int[] { 1, 2, 2, 2, 1 },
        new int[] { 1, 0, 0, 0, 1 }
    };

    private int NumOfReel
    {
        get { return SingletonMono<SGPlayerController>.instance.CurrentScene == 100 ? 3 : 5; }
    }

    /// <summary>
    /// The three symbols of each reel, top row first: [reel][row].
    /// </summary>
    public int[][] RandomAllReelResult(int numOfItem)
    {
        int scene = SingletonMono<SGPlayerController>.instance.CurrentScene;
        int level = SingletonMono<SGPlayerProfile>.instance.level;
        int[][] result = new int[NumOfReel][];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = ConfigManager.configPayoutRate.GetRandomColObjectID(scene, level);
        }
        return result;
    }

    /// <summary>
    /// The frame index (row * reels + reel) of a line on a reel.
    /// </summary>
    public int GetIndexOfCheckLine(int lineId, int reel)
    {
        return LINES[lineId][reel] * NumOfReel + reel;
    }

    /// <summary>
    /// A line pays when the symbols from the first reel on are the same (the scatter never starts a
    /// line): the symbol's coefficient for that count times the bet. Scatters count anywhere and give
    /// the free spins of their count.
    /// </summary>
    public WinGameData CheckWin(int betLines, int[][] resultByLines, float betAmount)
    {
        int scene = SingletonMono<SGPlayerController>.instance.CurrentScene;
        WinGameData data = new WinGameData();
        for (int line = 0; line < betLines && line < LINES.Length; line++)
        {
            int slot = resultByLines[LINES[line][0]][0];
            if (slot == SCATTER)
            {
                continue;
            }
            int count = 1;
            while (count < NumOfReel && resultByLines[LINES[line][count]][count] == slot)
            {
                count++;
            }
            ConfigPayoutRateRecord record = ConfigManager.configPayoutRate.GetIDObjectIDsByScene(scene, slot);
            int coefficient = record == null ? 0 : record.getWin(count);
            if (coefficient <= 0)
            {
                continue;
            }
            WinLineData win = new WinLineData(line, slot, count, coefficient * betAmount);
            data.winLines.Add(win);
            data.TotalWinAmount += win.winAmount;
            if (slot == BONUS)
            {
                data.isMiniGameBonus = true;
            }
        }

        int scatters = 0;
        foreach (int[] row in resultByLines)
        {
            foreach (int slot in row)
            {
                if (slot == SCATTER)
                {
                    scatters++;
                }
            }
        }
        ConfigPayoutRateRecord scatter = ConfigManager.configPayoutRate.GetIDObjectIDsByScene(scene, SCATTER);
        if (scatter != null)
        {
            data.freeSpinsAmount = scatter.getWin(scatters);
        }
        return data;
    }
}
