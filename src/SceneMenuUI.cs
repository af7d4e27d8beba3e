using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu scene's panel; after a good login it shows its connected object with the friends' ids.
/// </summary>
public class SceneMenuUI : MonoBehaviour
{
    public GameObject objConnectOK;
    public UILabel friendsLabel;

    void Start()
    {
        TestNetWork.menuScene = this;
    }

    public void showObjConnectOK(List<FriendInfo> friends)
    {
        objConnectOK.SetActiveRecursively(true);
        List<string> ids = new List<string>();
        if (friends != null)
        {
            foreach (FriendInfo friend in friends)
            {
                ids.Add(friend.user_id);
            }
        }
        friendsLabel.text = "Friends: " + string.Join(", ", ids.ToArray());
    }
}
