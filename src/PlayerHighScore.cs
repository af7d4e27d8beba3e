/*
 * A friend's high-score entry that adds a score and a level to the inherited Friend fields.
 */
using UnityEngine;

public class PlayerHighScore :Friend  {
	
	public float score;
	public int level;
	
	public PlayerHighScore()
	{		
	}
	
	public PlayerHighScore(string _id, string _name, string _url, float _score, int _level)
	{
		id=_id;
		// An id of "0" gets the fixed display name instead of the one passed in.
		if(id=="0")
		{
			name="Slot Player";
		}
		else
		{
			name = _name;
		}
		urlAvatar= _url;
		score=_score;
		level=_level;
	}	
	~PlayerHighScore()
	{

	}
}
