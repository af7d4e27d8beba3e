/*
 * Pops a coin: each frame the x and y scale grow by 80% of their size per second with z held at 1,
 * an optional coin child spins about x, and after two seconds the object destroys itself.
 */
using UnityEngine;

public class CoinItemHandler : MonoBehaviour {
	
	private float lifeTime=0;

	public GameObject coin;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		lifeTime+=Time.deltaTime;
		if(lifeTime>2)
		{
			Destroy(gameObject);	
		}
		
		if(coin)
		{
			coin.transform.Rotate (314*Time.deltaTime,0,0);
		}
		
		
		Vector3 scaleobj=gameObject.transform.localScale;
		
		gameObject.transform.localScale =new Vector3(scaleobj.x+scaleobj.x*0.8f*Time.deltaTime,scaleobj.y+scaleobj.y*0.8f*Time.deltaTime,1);
		
	}
}
