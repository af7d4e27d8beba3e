using System.Collections.Generic;

/// <summary>
/// The gifts the player has received, kept with the profile.
/// </summary>
public class SGUserAllGiftData
{
    public List<SGGiftDataInfo> gifts = new List<SGGiftDataInfo>();

    public void AddGiftData(SGGiftDataInfo _giftData)
    {
        gifts.Add(_giftData);
    }
}
