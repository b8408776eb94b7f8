/*
 * Runs a video-reward scene: it hides the header, shows this scene's help and frees unused memory,
 * then waits for the firepit to be clicked, which starts a Vungle incentivized advert. The scene
 * is left through either the OK button that OnGUI offers after a three-second wait, or the OK of
 * the message shown when Vungle reports the advert ended; both record GameManager.lastVideoReward,
 * refresh the login and load WorldMap. The Vungle handlers are attached in OnEnable and detached
 * in OnDisable.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;

public class VideoReward : MonoBehaviour
{
	public GameObject firepit;
	/// <summary>
	/// Set by the first firepit click, so the advert starts only once and OnGUI switches from the
	/// prompt to the OK stage.
	/// </summary>
	bool opened;
	/// <summary>
	/// Set three seconds after the advert call; only then does OnGUI show the OK button.
	/// </summary>
	bool animationDone;

	// Use this for initialization
	public void Start ()
	{
		HeaderMenu.Instance.HideHeader();
		HeaderMenu.ShowHelp(HeaderMenu.HelpID.videoRewards, null);
		Utility.FreeMemory();
	}

	public void OnFirepitClicked()
	{
		if (!opened)
		{
			opened = true;
			StartCoroutine(DoAnimation()); 
		}
	}

	public IEnumerator DoAnimation()
	{
		Vungle.displayIncentivizedAdvert(false, "" + GameManager.Instance.playerId);
		yield return new WaitForSeconds(3);
		animationDone = true;
	}

	public void OnGUI ()
	{		
		int GUIScale = GameManager.GetGUIScale();                   
		GUIStyle GUILabelStyle = GameManager.GetNewGUISkin();
		
		if(!opened)
		{
			GameManager.GUILayoutTopCenter();
			GUILayout.BeginVertical();
			GUILayout.Space(20*GUIScale);
			GUILayout.Label("gaze into the glowing embers");
			GUILayout.EndVertical();
			GameManager.GUILayoutTopCenterEnd();
		}
		else
		{
			if(animationDone)
			{
				GameManager.GUILayoutBottomCenter();
				if (GUILayout.Button("OK"))
				{
					GameManager.lastVideoReward = System.DateTime.Now;
					GameManager.LoginRefresh();
					GameManager.LoadScene("WorldMap");
				}
				GameManager.GUILayoutBottomCenterEnd();
			}
		}
	}

	void OnEnable()
	{
		// Listen to Video ad events
		Vungle.onAdStartedEvent += onAdStartedEvent;
		Vungle.onAdEndedEvent += onAdEndedEvent;
		Vungle.onAdViewedEvent += onAdViewedEvent;
	}

	void OnDisable()
	{
		// Stop listening to Video ad events
		Vungle.onAdStartedEvent -= onAdStartedEvent;
		Vungle.onAdEndedEvent -= onAdEndedEvent;
		Vungle.onAdViewedEvent -= onAdViewedEvent;
	}

	// called when watched full video and returned to unity
	void onAdEndedEvent()
	{
		Debug.Log("Vungle onAdEndedEvent");

		HeaderMenu.ShowMessageOK("Good fortune! You've earned 5 shadow crystals!", new HeaderMenu.CallbackFunction(onAdEndedOK));
	}
	
	public void onAdEndedOK()
	{
		GameManager.lastVideoReward = System.DateTime.Now;
		GameManager.LoginRefresh();
		GameManager.LoadScene("WorldMap");
	}

	// called when an ad starts playing
	void onAdStartedEvent()
	{
		Debug.Log("Vungle onAdStartedEvent");
	}

	void onAdViewedEvent(double watched, double length)
	{
		Debug.Log("Vungle onAdViewedEvent. watched: " + watched + ", length: " + length);
	}
}
