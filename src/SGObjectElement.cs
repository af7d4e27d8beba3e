using UnityEngine;
using System.Collections.Generic;

public class SGObjectElement : MonoBehaviour {
	
	public UISprite mSpriteAnim;
	public float mFPS = 10;
	public string mPrefix = string.Empty;
	public float timeDelay = 6;
	public string audioPath;

	
	private float mDelta = 0f;
	private int mIndex = 0;
	private bool mActive = true;
	private List<string> mSpriteAnimNames = new List<string>();
	private bool lockDelay = false;

	protected GameObject objReference;
	protected float mTimeReplay=0;

	/// <summary>
	/// Number of frames in the animation.
	/// </summary>
	public int frames	{	get { return mSpriteAnimNames.Count; }	}
	
	/// <summary>
	/// Animation framerate.
	/// </summary>
	public float framesPerSecond	{	get { return mFPS; }	set { mFPS = value; }	}
	
	/// <summary>
	/// Set the prefix to be used by the animation.
	/// For example if your animation consists of sprites named "Run0001", "Run0002", "Run0003",
	/// then the prefix would be "Run" as it consists of everything but the numbers at the end.
	/// </summary>
	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}
	
	/// <summary>
	/// Is the animation still playing?
	/// </summary>
	public bool isPlaying	{	get { return mActive; }	}
	
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		UpdateAnim();
	}
	/// <summary>
	/// Each cycle plays every frame once at mFPS. Then it rests on frame 0 until mTimeReplay passes
	/// SGUtil.TIME_DELAY_SHOW_ANIMATION, and then replays with sound.
	/// </summary>
	public void UpdateAnim()
	{
          	if(mSpriteAnim == null)
		{
			return;
		}
		
		{
			// Needs at least two frames and a positive FPS; a single-frame symbol never animates.
			if (mActive && mSpriteAnimNames.Count > 1 && Application.isPlaying && mFPS > 0f)
			{
				mTimeReplay+=Time.deltaTime;
				if (lockDelay == false)
				{
					mDelta += Time.deltaTime;
					float rate = 1f / mFPS;
					if (rate < mDelta)
					{
						mDelta = 0f;
						// Stepping past the last frame resets to frame 0 and starts the rest
						// period.
						if (mIndex >= mSpriteAnimNames.Count)
						{
							mIndex = 0;
							lockDelay = true;
							mDelta = 0f;
							OnShow(false);
						}
						else
						{
							mSpriteAnim.spriteName = mSpriteAnimNames[mIndex];
							mSpriteAnim.MakePixelPerfect();
							mIndex++;
						}
					}            				
				}
				else if (mTimeReplay > SGUtil.TIME_DELAY_SHOW_ANIMATION)
				{
					mTimeReplay = 0;
					lockDelay = false;
					OnShow(true);
				}
			}			
		}
	}
	
	void RebuildSpriteList()
	{
		mSpriteAnimNames.Clear();
		
		{
			if (mSpriteAnim != null && mSpriteAnim.atlas != null)
			{
				List<UIAtlas.Sprite> sprites = mSpriteAnim.atlas.spriteList;
				// Checks names prefix1 up to prefix(spriteCount+5) and keeps only names that exist
				// in the atlas. Numbering may have gaps, but it must start at 1 with no zero
				// padding.
				for (int i = 0; i < sprites.Count+5 ; i++)
				{
					string name = mPrefix + (i + 1);
					if (mSpriteAnim.atlas.GetSprite(name) != null)
					{
						mSpriteAnimNames.Add(name); 
					}	
				}
			}            
		}
	}

	public void Reset ()
	{	
		// Animation should no longer be playing
		mActive = false;

		// Set the index to be at the beginning of the sprite list
		mIndex = 0;
		// A large delta makes the first frame step happen on the next update.
		mDelta = 5;
		lockDelay = false;
	}
	
	public virtual void ShowAnimation(GameObject _objReference)
	{
		RebuildSpriteList();
		
		Reset();
		
		if(mSpriteAnim != null )
		{
			mActive = true;
			mIndex = 0;
			OnShow(true);
		}
		if(_objReference != null )
		{	
			objReference =_objReference;
			// The reference object is hidden while this animation plays; OnHide shows it again.
			_objReference.SetActiveRecursively(false);
		}
	}

	public void OnHide()
	{
		if (objReference)
		{
			objReference.SetActiveRecursively(true);
		}
	}
	
	void OnShow(bool isPlaySound)
	{
		if(mSpriteAnimNames.Count > 0 )
		{
			mSpriteAnim.spriteName =  mSpriteAnimNames[0];				
			mSpriteAnim.MakePixelPerfect();
		}
		// audioPath must not be null here, because Length is read without a check.
		if (isPlaySound && audioPath.Length > 0)
		{
			SingletonMono<SGAudioManager>.instance.PlaySoundWithLoad(audioPath);
		}
	}
}
