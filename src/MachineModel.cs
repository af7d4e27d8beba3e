/// <summary>
/// The default reel strips of a machine, one a reel, of symbols 1 to 12.
/// </summary>
public class MachineModel
{
    public int[][] allReelsToSpin = new int[][]
    {
        new int[] { 1, 5, 9, 2, 6, 10, 3, 7, 11, 4, 8, 12 },
        new int[] { 12, 4, 8, 1, 11, 3, 7, 2, 10, 6, 5, 9 },
        new int[] { 6, 2, 10, 9, 1, 12, 5, 8, 4, 3, 11, 7 },
        new int[] { 3, 11, 7, 12, 8, 2, 9, 5, 1, 10, 4, 6 },
        new int[] { 8, 7, 1, 4, 10, 9, 12, 6, 3, 11, 2, 5 }
    };
}
