using UnityEngine;

/// <summary>
/// One reel of a machine. Its children "Slot1".."SlotN" hold the sprites it shows (named after the
/// symbol, two digits). While it spins the strip runs through the slots; when it stops, the three
/// result symbols stand on the slots from stopedSlotIndex down.
/// </summary>
public class ReelComponent : MonoBehaviour
{
    public int stopedSlotIndex = 1;

    private int[] strip = new int[] { 1 };
    private int[] result;
    private int offset;
    private bool spinning;
    private float stopTime = -1;

    public bool IsSpinComplete
    {
        get { return !spinning; }
    }

    private UISprite GetSlot(int index)
    {
        Transform slot = transform.Find("Slot" + index);
        return slot == null ? null : slot.GetComponent<UISprite>();
    }

    public void InitReel(int[] _strip)
    {
        strip = _strip;
        offset = 0;
        ShowStrip();
    }

    private void ShowStrip()
    {
        for (int i = 1; GetSlot(i) != null; i++)
        {
            GetSlot(i).spriteName = strip[(i - 1 + offset) % strip.Length].ToString("00");
        }
    }

    public void StartSpin()
    {
        spinning = true;
        stopTime = -1;
        result = null;
    }

    public void StopSpin(float delay)
    {
        stopTime = Time.realtimeSinceStartup + delay;
    }

    public void SetResult(int[] _result)
    {
        result = _result;
    }

    void Update()
    {
        if (!spinning)
        {
            return;
        }
        if (stopTime >= 0 && Time.realtimeSinceStartup >= stopTime && result != null)
        {
            spinning = false;
            for (int row = 0; row < result.Length; row++)
            {
                UISprite slot = GetSlot(stopedSlotIndex + row);
                if (slot != null)
                {
                    slot.spriteName = result[row].ToString("00");
                }
            }
            return;
        }
        offset++;
        ShowStrip();
    }
}
