// Stand-in for NGUI's tweens (outside code, no registry serves it): a tweener runs on the frame loop
// for its duration, once or in a loop; TweenAlpha fades its widget.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop }

    public Style style = Style.Once;
    public float duration = 1f;
    float elapsed;

    protected abstract void OnUpdate(float factor);

    protected void Restart()
    {
        elapsed = 0f;
        enabled = true;
    }

    void Update()
    {
        // Time.deltaTime makes these tweens follow Time.timeScale, with no easing curve or start
        // delay, while NGUI's tweeners ignore time scale by default.
        elapsed += Time.deltaTime;
        float factor = duration > 0f ? elapsed / duration : 1f;
        if (style == Style.Loop) factor -= (float)System.Math.Floor(factor);
        else if (factor >= 1f)
        {
            factor = 1f;
            enabled = false;
        }
        OnUpdate(factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null) return;
        Color c = widget.color;
        c.a = from + (to - from) * factor;
        widget.color = c;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color.a : 1f;
        tween.to = alpha;
        tween.duration = duration;
        tween.style = Style.Once;
        tween.Restart();
        return tween;
    }
}
