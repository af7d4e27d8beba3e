using System.Collections;
using System.Collections.Generic;
using GFramework;
using UnityEngine;

/// <summary>
/// Shared constants and helpers of the game.
/// </summary>
public class SGUtil
{
    /// <summary>
    /// The game's random numbers; a test or a seeded run may replace it.
    /// </summary>
    public static System.Random rand = new System.Random();

    public static readonly GColor COLOR_SCATER = new GColor(255, 215, 0, 255);
    public const float DELAY_SHOW_SCATER = 2f;
    public const float DELAY_SHOWANIM_IN_GAME = 0.5f;
    public const float TIME_DELAY_SHOW_ANIMATION = 3f;
    public const string DEFAULT_EFFECT_BIGWIN = "Prefabs/Effect/BigWin";
    public const string DEFAULT_EFFECT_SPECIAL = "Prefabs/Effect/Special/";
    public const string SLOT_INBOX = "slot_inbox";
    public const int INBOX_IMAGE_TYPE = 3;

    /// <summary>
    /// A win of at least this many times the total bet is a big win.
    /// </summary>
    public const int BIG_WIN_MULTIPLE = 10;

    /// <summary>
    /// A whole number from min to max, both included, from text "min;max".
    /// </summary>
    public static int GetRandomFromDistance(string distance)
    {
        List<string> parts = GetSplitString(distance, new string[] { ";" });
        if (parts.Count == 0)
        {
            return 0;
        }
        int min = int.Parse(parts[0]);
        int max = parts.Count > 1 ? int.Parse(parts[1]) : min;
        return max > min ? rand.Next(min, max + 1) : min;
    }

    public static List<string> GetSplitString(string text, string[] delimiters)
    {
        List<string> parts = new List<string>();
        if (string.IsNullOrEmpty(text))
        {
            return parts;
        }
        foreach (string part in text.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries))
        {
            if (part.Trim().Length > 0)
            {
                parts.Add(part.Trim());
            }
        }
        return parts;
    }

    /// <summary>
    /// Plays the owner's iTweenEvent of that name on target; when it ends, its oncomplete message
    /// goes to the owner.
    /// </summary>
    public static void DoTween(string tweenName, GameObject owner, GameObject target)
    {
        foreach (iTweenEvent tween in owner.GetComponents<iTweenEvent>())
        {
            if (tween.tweenName != tweenName)
            {
                continue;
            }
            Hashtable args = new Hashtable(tween.Values);
            args["oncompletetarget"] = owner;
            if (tween.type == iTweenEvent.TweenType.MoveBy)
            {
                iTween.MoveBy(target, args);
            }
            else
            {
                iTween.ScaleTo(target, args);
            }
            return;
        }
    }

    public static void DeleteAllChilds(GameObject go)
    {
        Utils.DestroyAllChild(go.transform);
    }
}
