using System;
using UnityEngine;

/// <summary>
/// Holds the logged-in player, and the GUI layout and scene helpers that the scenes share.
/// </summary>
public class GameManager : MonoBehaviour
{
	static GameManager instance;
	public static GameManager Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("GameManager").AddComponent<GameManager>();
			return instance;
		}
	}

	// the logged-in player's id
	public int playerId;
	public static DateTime lastVideoReward;

	// one GUI unit for every 400 pixels of screen height, at least one
	public static int GetGUIScale()
	{
		return Math.Max(1, Screen.height / 400);
	}

	public static GUIStyle GetNewGUISkin()
	{
		return new GUIStyle("label");
	}

	public static void GUILayoutTopCenter()
	{
		GUILayout.BeginArea(new Rect(Screen.width / 4, 0, Screen.width / 2, Screen.height / 4));
	}

	public static void GUILayoutTopCenterEnd()
	{
		GUILayout.EndArea();
	}

	public static void GUILayoutBottomCenter()
	{
		GUILayout.BeginArea(new Rect(Screen.width / 4, Screen.height * 3 / 4, Screen.width / 2, Screen.height / 4));
	}

	public static void GUILayoutBottomCenterEnd()
	{
		GUILayout.EndArea();
	}

	// Logs the player in again, so that what the server holds for the player is read afresh.
	public static void LoginRefresh()
	{
		GameServer.Login(Instance.playerId);
	}

	public static void LoadScene(string name)
	{
		Application.LoadLevel(name);
	}
}
