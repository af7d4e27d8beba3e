using UnityEngine;

/// <summary>
/// A gift of the bonus game: nothing (the default), coins or free spins, and how many.
/// </summary>
public class MiniGameGift
{
    public enum MINIGAME_GIFT_KIND
    {
        BOOM,
        COIN,
        FREE_SPIN
    }

    /// <summary>
    /// The bonus payout record of the bonus game being played; the values are drawn from it.
    /// </summary>
    public static ConfigBonusPayoutRecord configElement;

    public MINIGAME_GIFT_KIND kind;
    public float value;

    public void RanCoin()
    {
        kind = MINIGAME_GIFT_KIND.COIN;
        value = configElement == null ? 0 : Draw(configElement.getWinCoin());
    }

    public void RanFreeSpin()
    {
        kind = MINIGAME_GIFT_KIND.FREE_SPIN;
        value = configElement == null ? 0 : Draw(configElement.getWinFreeSpin());
    }

    /// <summary>
    /// A whole number from range.x to range.y, both included.
    /// </summary>
    private static int Draw(Vector2 range)
    {
        return SGUtil.rand.Next((int)range.x, (int)System.Math.Max(range.x, range.y) + 1);
    }
}
