/*
 * Builds the machine view for the player's current scene. Reset looks up the scene's record in the
 * state config and instantiates its line and machine prefabs from Resources. It then fills the
 * MachineComponent with the named line children and with the frame sprites and mask objects taken
 * from the scene, and finally calls Init. Start runs Reset once, and each later call replaces the
 * previous instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateControler : MonoBehaviour {

    #region variable
    public GameObject gameUI;
    public GameObject stateMachine;
    public GameObject stateLine;
    public GameObject mask;
    public GameObject frames;
    public Transform uiRoot;
    public Transform uiLine;
    #endregion

    #region unity function

    // Use this for initialization
    void Start () {
        Reset();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    #endregion

    public void Reset()
    {
        // Does nothing until the state config exists, so a call made before loading leaves the
        // current view untouched.
        if (ConfigManager.configStateGame == null)
            return;
        // Destroys the earlier machine and line objects first, so a repeated Reset does not stack
        // duplicates.
        if (stateMachine != null)
        {
            Destroy(stateMachine);
        }
        if (stateLine != null)
        {
            Destroy(stateLine);
        }
        ConfigStateGameRecord record = ConfigManager.configStateGame.GetStateID(SGPlayerController.instance.CurrentScene);
        if (record != null)
        {
            Debug.Log(SGPlayerController.instance.CurrentScene);
            SGPlayerController.instance.SetInitObjectForMainGame();
            // The prefab path is the record's folder path joined directly to the prefab name, so
            // pathMachine must end with its own separator.
            string pathLine = record.pathMachine + record.nameLine;
            stateLine = Instantiate(Resources.Load(pathLine)) as GameObject;
            // Parents the line prefab under uiLine and resets its local position and scale, so it
            // sits at the anchor's origin at unit size.
            stateLine.transform.parent = uiLine;
            stateLine.transform.localPosition = Vector3.zero;
            stateLine.transform.localScale = new Vector3(1, 1, 1);

            string pathMachine = record.pathMachine + record.nameMachine;
            stateMachine = Instantiate(Resources.Load(pathMachine)) as GameObject;
            stateMachine.transform.parent = uiRoot;
            stateMachine.transform.localPosition = Vector3.zero;
            stateMachine.transform.localScale = new Vector3(1, 1, 1); 
            MachineComponent machineComponent = stateMachine.GetComponent<MachineComponent>();
            List<GameObject> lines = new List<GameObject>();
            for (int i = 0; i < record.numLine; i++)
            {
                // Builds zero-padded child names: i = 0 gives "line01", and i = 11 gives "line12".
                string nameLine= "line" + ((i + 1) < 10 ? "0" + (i + 1).ToString():(i+1).ToString());
                
                Transform temp = stateLine.transform.Find(nameLine);
                // Line children missing from the prefab are skipped, so allLines can be shorter
                // than numLine.
                if(temp != null)
                {
                    lines.Add(temp.gameObject);
                }
                
            }
            // When no lines are found, allLines is left as the component already had it.
            if(lines.Count>0)
            {
                machineComponent.allLines = new GameObject[lines.Count];
                for (int i = 0; i < lines.Count; i++)
                {
                    machineComponent.allLines[i] = lines[i];
                }
            }
            // Scene 100 uses 9 frames and masks, and every other scene uses 15; the loops below
            // must use the same count as these arrays.
            if (SGPlayerController.instance.CurrentScene == 100)
            {
                machineComponent.allFrames = new UISprite[9];
            }
            else
            {
                machineComponent.allFrames = new UISprite[15];
            }
                
            for (int i = 0; i < (SGPlayerController.instance.CurrentScene == 100 ? 9 : 15); i++)
            {
                // Frames and masks are looked up by children named "0", "1" and so on up to the
                // count, so each of those children must exist.
                Transform temp = frames.transform.Find(i.ToString());
                machineComponent.allFrames[i] = temp.GetComponent<UISprite>();
            }
            
            if (SGPlayerController.instance.CurrentScene == 100)
            {
                machineComponent.allMasks = new GameObject[9];
            }
            else
            {
                machineComponent.allMasks = new GameObject[15];
            }

            for (int i = 0; i < (SGPlayerController.instance.CurrentScene == 100 ? 9 : 15); i++)
            {
                Transform temp = mask.transform.Find(i.ToString());
                machineComponent.allMasks[i] = temp.gameObject;
            }
            // Init runs only after all three arrays are filled.
            machineComponent.Init();
        }
    }
}
