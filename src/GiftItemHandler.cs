using UnityEngine;

/// <summary>
/// One gift of the bonus game's grid: its sprite and value; when bRun is set it bounces, then sets
/// bFinish.
/// </summary>
public class GiftItemHandler : MonoBehaviour
{
    public UISprite giftSprite;
    public UILabel valueLabel;
    public float bounceTime = 0.6f;
    public bool bRun;
    public bool bFinish;

    private float runTime;

    public void Init(MiniGameGift gift)
    {
        giftSprite.spriteName = UIMiniGameHandler.giftSpriteName[(int)gift.kind];
        valueLabel.text = gift.kind == MiniGameGift.MINIGAME_GIFT_KIND.BOOM ? string.Empty : gift.value.ToString();
        bRun = false;
        runTime = 0;
        transform.localScale = Vector3.one;
    }

    void Update()
    {
        if (!bRun)
        {
            return;
        }
        runTime += Time.deltaTime;
        if (runTime >= bounceTime)
        {
            transform.localScale = Vector3.one;
            bRun = false;
            bFinish = true;
            return;
        }
        float bounce = 1f + 0.3f * (float)System.Math.Abs(System.Math.Sin(runTime / bounceTime * System.Math.PI * 2));
        transform.localScale = new Vector3(bounce, bounce, 1);
    }
}
