/*
 * Static helpers for level and experience math, time and array formatting, clearing child objects
 * and Unix timestamps.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class Utils
{
    public static uint CalcLevelByExp(uint exp)
    {
        // Integer division comes first: 250 exp gives 25, whose square root is 5, so the level is
        // 6.
        uint level = (uint)Math.Sqrt(exp / 10) + 1;
        return level;
    }
	public static uint CalcExpByLevel(uint level)
        {
        // This is the inverse at level boundaries: level 6 needs 5 × 5 × 10 = 250 exp.
        uint exp = (level-1) * (level-1) * 10;
        return exp;
    }
	
	public static string ToTimeString(float secs){
		TimeSpan t = TimeSpan.FromSeconds(secs);
		// Only minutes and seconds are shown, so hours drop out: 3725 seconds gives "02:05".
		string str = string.Format("{0:D2}:{1:D2}",t.Minutes,t.Seconds);
		return str;
	}

	public static void DestroyAllChild(Transform t){
		List<GameObject> children = new List<GameObject> ();
		foreach (Transform child in t) {
			children.Add(child.gameObject);		
		}
		// Children are listed before detaching, and detaching makes the transform empty at once,
		// while the destroyed objects go away later.
		t.DetachChildren();
		children.ForEach(child => MonoBehaviour.Destroy(child));

	}
	
	public static string ArrayToString(int[] data){
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		foreach (int i in data){
			// Each value is followed by a comma, so {1,2} prints as "{1,2,}".
			sb.Append(i).Append(",");	
		}
		sb.Append("}");
		return sb.ToString();
	}
    public static double ConvertToTimestamp(DateTime value)
    {
        // The epoch is converted to local time, so the result counts seconds from the epoch as
        // seen in the local time zone.
        TimeSpan span = (value - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime());
        return span.TotalSeconds;
    }
}
