/*
 * Draws a debug column of IMGUI buttons that play music, set the music volume, and check, load or
 * show ads, showing results in a status label at the top.
 */
using UnityEngine;




public class GUITestButton : MonoBehaviour {



    string statusText;

    string VSname;

    string roomName;



    float totalScore;

	Rect rect = new Rect ();

	public AudioClip sound;



	// Use this for initialization

	void Start () {

	}



	// Update is called once per frame

	void Update () {

	}



	/// <summary>
	/// Each control sits one row lower than the last, each row being one fifteenth of the screen
	/// height plus a 10 pixel gap. On a 1080 pixel screen, rows are 72 pixels tall and the label
	/// starts at y 108.
	/// </summary>
	void OnGUI(){

		GUI.skin.label.fontSize = 30;

		rect.x = 35;

		rect.y = Screen.height / 10;

		rect.width = Screen.width * 0.3f;

		rect.height = Screen.height * 0.1f * 2 / 3;

		GUI.Label(rect, statusText);

		rect.y += rect.height + 10;

		if (GUI.Button (rect, "Play music")) {

			MusicManager.play (sound, 0f, 0);

		}



		rect.y += rect.height + 10;

		if (GUI.Button (rect, "Play music 0")) {

			MusicManager.setVolume (0f, 0);

		}



		rect.y += rect.height + 10;

		if (GUI.Button (rect, "Play music 1")) {

			MusicManager.setVolume (1f, 0);

		}



		rect.y += rect.height + 10;

		if (GUI.Button (rect, "unity is ready?")) {

			statusText = "is Ready ? " + UnityAdsHandler.Instance.IsReady();

		}



		rect.y += rect.height + 10;

		if (GUI.Button (rect, "show unityads")) {

            statusText = "show unityads";

			// The callback runs later and changes statusText; the new text appears in the next
			// OnGUI pass.
			UnityAdsHandler.Instance.ShowRewardedAd (delegate(bool success) {

                statusText = "show unity :" + success;

			});

		}



        rect.y += rect.height + 10;

        if (GUI.Button(rect, "RequestInterstitial"))

        {

            AdmobHandler.Instance.RequestInterstitial();

        }



        rect.y += rect.height + 10;

        if (GUI.Button(rect, "ShowInterstitial"))

        {

            AdmobHandler.Instance.ShowInterstitial(null);

        }



        rect.y += rect.height + 10;

        if (GUI.Button(rect, "RequestRewardVideo"))

        {

            AdmobHandler.Instance.RequestRewardVideo();

        }



        rect.y += rect.height + 10;

        if (GUI.Button(rect, "ShowRewardVideo"))

        {

            AdmobHandler.Instance.ShowRewardVideo(null);

        }

    }



    void VSPlayerChange(string name) {

        Debug.Log("VSPlayerChange : " + name);

        VSname = "vs plyaer : " + name;

        // The handler removes itself from OnVSPlayerChange, so each subscription handles only one
        // player change.
        FirebaseDBManager.Instance.OnVSPlayerChange.OnAction -= VSPlayerChange;

    }

}
