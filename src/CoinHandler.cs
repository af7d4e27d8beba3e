using UnityEngine;

/// <summary>
/// The coin shower of the big-win panel: once started, it sends out coinCount coin pop-ups, one every
/// interval seconds, at places around the panel.
/// </summary>
public class CoinHandler : MonoBehaviour
{
    public GameObject coinPrefab;
    public int coinCount = 20;
    public float interval = 0.1f;

    private int coinsLeft;
    private float timer;

    public void StartMachine()
    {
        coinsLeft = coinCount;
        timer = 0;
    }

    void Update()
    {
        if (coinsLeft <= 0)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer < interval)
        {
            return;
        }
        timer = 0;
        coinsLeft--;
        GameObject coin = NGUITools.AddChild(gameObject, coinPrefab);
        coin.transform.localPosition = new Vector3(UnityEngine.Random.Range(-400f, 400f), UnityEngine.Random.Range(-200f, 200f), 0);
    }
}
