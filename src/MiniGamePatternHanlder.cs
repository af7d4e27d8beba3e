using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One ladder pattern of the bonus game: columns of rails and rungs between neighbour rails. A path
/// goes down its column from the top and crosses each rung it meets, to the bottom.
/// </summary>
public class MiniGamePatternHanlder : MonoBehaviour
{
    public int columns = 6;
    public int rows = 5;

    /// <summary>
    /// The rungs, "row,column;row,column": each joins that column with the next one on that row.
    /// </summary>
    public string rungs = string.Empty;

    private bool[,] rungAt;

    public void Init()
    {
        rungAt = new bool[rows, columns];
        foreach (string rung in SGUtil.GetSplitString(rungs, new string[] { ";" }))
        {
            List<string> cell = SGUtil.GetSplitString(rung, new string[] { "," });
            rungAt[int.Parse(cell[0]), int.Parse(cell[1])] = true;
        }
    }

    /// <summary>
    /// The points of the path from the top of that column: one on each row, two where it crosses a
    /// rung, and the bottom point, whose column is the gift reached.
    /// </summary>
    public ArrayList calculate(int startColumn)
    {
        ArrayList path = new ArrayList();
        int col = startColumn;
        for (int row = 0; row < rows; row++)
        {
            path.Add(new PointNode(row, col));
            if (col < columns - 1 && rungAt[row, col])
            {
                col++;
                path.Add(new PointNode(row, col));
            }
            else if (col > 0 && rungAt[row, col - 1])
            {
                col--;
                path.Add(new PointNode(row, col));
            }
        }
        path.Add(new PointNode(rows, col));
        return path;
    }
}
