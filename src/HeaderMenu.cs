using UnityEngine;

/// <summary>
/// The header bar across the top of the screen, and the message box in which scenes show their
/// help texts and notices.
/// </summary>
public class HeaderMenu : MonoBehaviour
{
	public delegate void CallbackFunction();
	public enum HelpID { videoRewards }

	// one help text for each HelpID
	static readonly string[] helpTexts = { "Touch the firepit to watch a video and earn shadow crystals." };

	static HeaderMenu instance;
	public static HeaderMenu Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("HeaderMenu").AddComponent<HeaderMenu>();
			return instance;
		}
	}

	bool showHeader = true;
	string message;
	CallbackFunction messageCallback;

	public void HideHeader()
	{
		showHeader = false;
	}

	public static void ShowHelp(HelpID id, CallbackFunction callback)
	{
		ShowMessageOK(helpTexts[(int)id], callback);
	}

	// OK closes the message, then calls the callback where there is one.
	public static void ShowMessageOK(string text, CallbackFunction callback)
	{
		Instance.message = text;
		Instance.messageCallback = callback;
	}

	void OnGUI()
	{
		if (showHeader)
			GUI.Box(new Rect(0, 0, Screen.width, 40 * GameManager.GetGUIScale()), "");
		if (message != null)
		{
			Rect box = new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 4);
			GUI.Box(box, message);
			if (GUI.Button(new Rect(Screen.width / 2 - 50, box.y + box.height - 40, 100, 30), "OK"))
			{
				CallbackFunction callback = messageCallback;
				message = null;
				messageCallback = null;
				if (callback != null)
					callback();
			}
		}
	}
}
