/*
 * Replaces the base sprite animation with a two-stage icon effect on a fixed cycle. Every
 * timeDelay seconds icon 1 is shown with its sound and tween. OnCompleteEffectIcon01 then swaps in
 * icon 2 and its tween, and OnCompleteEffectIcon02 hides icon 2 again.
 */
using UnityEngine;

public class SGItemSpencial : SGObjectElement
{
	public GameObject BGIcon1;
	public GameObject BGIcon2;

	// Use this for initialization
	void Start ()
	{
		BGIcon1.SetActiveRecursively (false);
		BGIcon2.SetActiveRecursively (false);

		ConfigStateGameRecord state = ConfigManager.configStateGame.GetStateID (SingletonMono<SGPlayerController>.instance.CurrentScene);
		// Start runs once, so the scene's audio folder is prefixed only once; for example, folder
		// A and path b give A/b.
		audioPath = state.audioFolder + "/" + audioPath;
		Debug.Log (audioPath);
	}

	// Update is called once per frame
	void Update ()
	{
		mTimeReplay += Time.deltaTime;
		if (mTimeReplay > timeDelay) {
			mTimeReplay = 0;
			ShowEffect ();
		}
	}

	private void ShowEffect ()
	{
		BGIcon1.SetActiveRecursively (true);
		if (audioPath.Length > 0) {
			SingletonMono<SGAudioManager>.instance.PlaySoundWithLoad (audioPath);
		}
		SGUtil.DoTween ("EffectIcon01", gameObject, BGIcon1);
	}

	public override void ShowAnimation (GameObject _objReference)
	{
		Vector3 pos = _objReference.transform.position;
		gameObject.transform.position = pos;
		pos = gameObject.transform.localPosition;
		pos.x -= 50;
		gameObject.transform.localPosition = pos;
		if (_objReference != null) {
			objReference = _objReference;
		}
		// The counter starts at 3.5, so with timeDelay at 6 the first effect plays 2.5 seconds
		// after this call.
		mTimeReplay = 3.5f;
	}

	public void OnCompleteEffectIcon01 ()
	{
		BGIcon1.SetActiveRecursively (false);
		BGIcon2.SetActiveRecursively (true);
		SGUtil.DoTween ("EffectIcon02", gameObject, BGIcon2);
	}

	public void OnCompleteEffectIcon02 ()
	{
		BGIcon2.SetActiveRecursively (false);
		BGIcon2.GetComponent<UISprite> ().MakePixelPerfect ();
	}
}
