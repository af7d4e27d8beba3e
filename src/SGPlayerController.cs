/*
 * Tracks the current scene and the finger-drag state, and loads the prefabs a scene needs into
 * objForGame. SetInitObjectForMainGame reads the scene's record from ConfigManager.configStateGame
 * and loads numbered resources under its path, keyed by two-digit names.
 */
using UnityEngine;
using System.Collections.Generic;

public class SGPlayerController : SingletonMono<SGPlayerController> {

	public bool isDragging;
    int currentScene = 1;
    public Dictionary<string, GameObject> objForGame = new Dictionary<string, GameObject>();


    public int CurrentScene
    {
        get
        {
            return currentScene;
        }
        set
        {
            currentScene = value;
        }
    }

    public void Reset()
    {
        foreach (KeyValuePair<string, GameObject> item in objForGame)
        {
            if (item.Value != null)
            {
            }
        }
        objForGame.Clear();
    }


    public void SetInitObjectForMainGame()
    {

        int sceneID = CurrentScene;
        Reset();

        ConfigStateGameRecord data = ConfigManager.configStateGame.GetStateID(sceneID);
        if (data != null)
        {
            string path = data.pathResource;
            // Indexes run from 1 to numObject inclusive. For example, numObject 12 loads path+"01"
            // through path+"12", because single digits get a leading zero.
            for (int i = 1; i < data.numObject + 1; i++)
            {

                string nameObject = i > 9 ? i.ToString() : "0" + i.ToString();

                string objPath = path + nameObject;
                Object origObj = Resources.Load(objPath);
                if (origObj != null)
                {
                    objForGame[nameObject] = (GameObject)origObj;
                }
                else if (i <= 3)
                {
                    objPath = SGUtil.DEFAULT_EFFECT_SPECIAL + nameObject;
                    origObj = Resources.Load(objPath);
                    if (origObj != null)
                    {
                        objForGame[nameObject] = (GameObject)origObj;
                    }
                } 
            }
        }
    }

	public  virtual void OnFingerDown (Vector3 hitPoint)
	{
        Debug.LogError("OnFingerDown");
		isDragging = true;

	}
	
	public virtual  void OnFingerUp ()
	{
		Debug.LogError("OnFingerUp");
		isDragging = false;
	}

	public  virtual void OnFingerMove (Vector3 hitPoint)
	{
        Debug.LogError("OnFingerMove");

	}
}
