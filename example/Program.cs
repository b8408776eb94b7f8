// Plays Unity's part for one scene from a terminal: builds the scene's objects, then runs one frame
// for each line of input and prints what the frame drew (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Scenes
{
    // Builds the scene's objects as its scene file would hold them. Returns the touch handlers
    // that the scene binds to its objects, by object name.
    public static Dictionary<string, Action> Open(string scene, string argument)
    {
        Screen.SetResolution(1280, 800, true);
        Application.LoadLevel(scene);
        Dictionary<string, Action> touchHandlers = new Dictionary<string, Action>();
        if (scene == "VideoReward")
        {
            VideoReward videoReward = new GameObject("VideoReward").AddComponent<VideoReward>();
            videoReward.firepit = new GameObject("firepit");
            touchHandlers["firepit"] = videoReward.OnFirepitClicked;
            // the login is not in this code: the player's id comes from the argument
            if (argument != null)
                GameManager.Instance.playerId = int.Parse(argument);
        }
        else if (scene == "ViewTree")
        {
            ViewTree viewTree = new GameObject("ViewTree").AddComponent<ViewTree>();
            if (argument != null)
            {
                // as a match update would, after Start has set its sample
                Engine.StartAll();
                viewTree.TourMatch = argument;
            }
        }
        else
            throw new ArgumentException("no scene named " + scene);
        return touchHandlers;
    }

    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: example VideoReward [playerId] | ViewTree [matches]");
            return 2;
        }
        Dictionary<string, Action> touchHandlers = Open(args[0], args.Length > 1 ? args[1] : null);
        string line;
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
        {
            // an empty line touches nothing, "X Y" touches that point, a name touches that object
            string[] point = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Action touchedObject;
            touchHandlers.TryGetValue(line.Trim(), out touchedObject);
            Vector2? touch = null;
            if (touchedObject == null && point.Length == 2)
                touch = new Vector2(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture));
            Console.WriteLine("-- frame " + frame);
            foreach (Drawn drawn in Engine.Frame(touch, touchedObject))
                Console.WriteLine(drawn);
            if (Application.loadedLevelName != args[0])
            {
                Console.WriteLine("scene " + Application.loadedLevelName + " loaded");
                break;
            }
        }
        return 0;
    }
}
