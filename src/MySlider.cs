/*
 * Tracks a window of consecutive item indices, startIndex to endIndex inclusive, over maxItem
 * items. Next and Back shift the window by at most step and clear isCanRun, so no further shift
 * happens until the caller sets it true again.
 */
using UnityEngine;

public class MySlider
{
	public int itemShow;
	public int startIndex;
	public int endIndex;
	public int maxItem;
	
	public bool isCanRun = true;
	
	public MySlider ()
	{
		
	}
	
	public MySlider (int max, int show)
	{
		this.itemShow = show;
		this.maxItem = max;
		if (maxItem <= itemShow) {
			endIndex = startIndex + maxItem - 1;
		} else {
			endIndex = startIndex + itemShow - 1;
		}
		
	}
	
	public int Next (int step)
	{
		if (isCanRun == false) {
			return 0;
		}
		
		// This is the room left past the window: with 5 items and endIndex 3, delta is 1, so
		// Next(3) moves by only 1.
		int delta = maxItem - 1 - endIndex;
		
		if (delta <= 0) {
			return 0;
		}
		
		if (delta > step) {
			delta = step;
		}
		
		
		isCanRun = false;
		startIndex += delta;
		endIndex += delta;
		return delta;
	}
	
	public int Back (int step)
	{
		if (isCanRun && startIndex > 0) {
			isCanRun = false;
			int delta = startIndex;
			if (delta > step)
				delta = step;
			startIndex -= delta;
			endIndex -= delta;
			return delta;
		}
		return 0;
		
	}
	
	public bool checkCanRunNext (int step)
	{
		bool check = true;
		if (endIndex + step >= maxItem) {
			check = false;
		}
		return check;
	}
	
	public bool checkCanRunBack (int step)
	{
		bool check = true;
		
		if (startIndex - step < 0) {
			check = false;
		}
		return check;
	}
	
	~MySlider ()
	{
	}
}
