/// <summary>
/// The gifts of the bonus game's slots and the slot the path ends on.
/// </summary>
public class MiniGameLogic
{
    private MiniGameGift[] gifts;
    public int endGiftIndex;

    public MiniGameLogic(int size)
    {
        gifts = new MiniGameGift[size];
    }

    public void InitGiftItem(MiniGameGift gift, int index)
    {
        gifts[index] = gift;
    }

    public MiniGameGift getGiftObject()
    {
        return gifts[endGiftIndex];
    }
}
