/// <summary>
/// A point of the bonus game's ladder grid.
/// </summary>
public class PointNode
{
    public int row;
    public int col;

    public PointNode(int _row, int _col)
    {
        row = _row;
        col = _col;
    }

    public int getCol()
    {
        return col;
    }
}
