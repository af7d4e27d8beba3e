/*
 * Draws a debug panel with OnGUI for trying network calls by hand while Show is true. Login sends
 * the typed access token as a LoginRequest and routes the reply by status to the menu scene or to
 * an error dialog. Gift sends a fixed friend list with no reply type or callback. Leader sends a
 * leaderboard request and ignores its reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestNetWork : MonoBehaviour {

	private static bool show = false;
	/// <summary>
	/// Must be assigned from outside before a successful login reply, because the login handler
	/// calls it.
	/// </summary>
	public static SceneMenuUI menuScene = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public static bool Show {
		get
		{ 
			return show;
		}
		set
		{ 
			show = value;	
		}
	}
	
	private string access_token = "Access token";
	
	bool get_award = false;

	Texture2D texture;

	static System.Action<object> firstCallback;
	static System.Action<object> secondCallback;
  
	void OnGUI ()
	{
		if (!show)
			return;
		
		// Draw background, made once
        if (texture == null)
        {
            texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, Color.black);
            texture.Apply();
        }
        // GUI.skin is shared, so this black background applies to every box drawn with the default
        // skin.
        GUI.skin.box.normal.background = texture;

        GUI.Box(new Rect(00f, 40f, 520f, 250f), GUIContent.none);
		if (GUI.Button(new Rect(450, 50, 50, 20), "Close")) {
			
			show = false;
		}
		
		GUI.skin.textField.wordWrap = true;
		access_token = GUI.TextField (new Rect(10f, 80f, 500f, 80f), access_token);
        if (GUI.Button(new Rect(10, 180, 100, 50), "Login"))
        {
			LoginRequest loginReq = new LoginRequest(1,access_token);
			MessageManager.SendMessageAsync(loginReq,typeof(LoginResponse), (res)=>{
				
				Debug.Log("Login response " + res);

                if (res != null)
                {
                    LoginResponse rp = res as LoginResponse;
                    // Status 1 passes the friend list to the menu scene; 2 means the account is
                    // bound to another device. Any other status, like a null reply, shows the
                    // retry message.
                    if (rp.status == 1)
                    {
                        menuScene.showObjConnectOK(rp.friends);
                    }
                    else if(rp.status==2)
                    {
                        GUIMessageDialog.Show(null, "Your Facebook account has been used in another device. Please use other account");
                    }
                    else
                    {
                        GUIMessageDialog.Show(null, "Cannot connect with your Facebook account. Please try again");
                    }
                }
                else
                {
                    GUIMessageDialog.Show(null, "Cannot connect with your Facebook account. Please try again");
                }

			});
			
		}
		
		
		//Gift

        if (GUI.Button(new Rect(200, 180, 100, 50), "Gift"))
        {
            List<long> listfriend = new List<long>();
            listfriend.Add(12345);
            listfriend.Add(123456);
            listfriend.Add(1234567);
            listfriend.Add(12345678);
            SendGiftRequest req = new SendGiftRequest(listfriend, "1111111",1);

			// With a null callback, MessageUnit.Response skips delivery, so only the request is
			// sent and its reply is logged.
			MessageManager.SendMessageAsync(req,null,null);
		}
		
		//Leader
        if (GUI.Button(new Rect(400, 180, 100, 50), "Leader"))
        {

            LeaderBoardRequest req = new LeaderBoardRequest();

			MessageManager.SendMessageAsync(req,typeof(LeaderBoardResponse), (res)=>{
			});
			
			
		}

        GUI.Label(new Rect(10, 250, 500, 20), "Get access_token at http://game-server.example:82/slot/facebooksdk/examples/");
    }
}
