using UnityEngine;

[ExecuteInEditMode]
public class UIRootBase : MonoBehaviour {

public Vector3 cofficient = new Vector3(0,0,0);
public bool activeForMainScene = false;

	// Use this for initialization
	void Awake () {
		
		Vector3 mainScale= GuiManager.instance .gameObject.transform.localScale;
		// Awake runs before Start, so Start applies the aspect-ratio coefficient again once set.
		this.gameObject.transform.localScale = mainScale - cofficient;
		
		UIAnchor[] arrAnchors = this.gameObject.GetComponentsInChildren<UIAnchor>();
		for (int i=0; i<arrAnchors.Length; i++)
		{
			arrAnchors[i].uiCamera = GuiManager.instance.uiCamera;
		}
	}
	void Start()
	{

		// Only screens narrower than about 4:3 (width/height below 1.34) get the coefficient, and
		// only when activeForMainScene is set.
		if((1f * Screen.width / Screen.height <1.34f) && activeForMainScene == true)
		{
			cofficient = new Vector3 (0.00055f, 0.00055f, 0.00055f);
			this.gameObject.transform.localScale = GuiManager.instance.gameObject.transform.localScale - cofficient;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
