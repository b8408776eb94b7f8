using System;
using UnityEngine;
using System.Collections.Generic;

// utility functions for rummble penguin

public static class Utility
{
    // shuffle list, shuffles in place
    public static void ShuffleList<T>(List<T> list)
    {
        // Drawing a random index and removing it leaves each remaining element equally likely to
        // come next. An empty list passes through unchanged.
        List<T> temp = new List<T>();
        while (list.Count > 0)
        {
            // The integer overload of Range excludes the max, so elem always falls within
            // 0..Count-1.
            int elem = UnityEngine.Random.Range(0, list.Count);
            temp.Add(list[elem]);
            list.RemoveAt(elem);
        }
        // Refilling the caller's list, rather than returning temp, is what makes the shuffle
        // happen in place.
        for (int i = 0; i < temp.Count; ++i)
            list.Add(temp[i]);
    }

    /// <summary>
    /// Returns the existing component of type T if there is one, so calling this repeatedly never
    /// stacks duplicates.
    /// </summary>
    public static T GetOrAddComponent<T>(this Component child) where T : Component
    {
        T result = child.GetComponent<T>();
        if (result == null)
        {
            result = child.gameObject.AddComponent<T>();
        }
        return result;
    }

    // the code from this point is from the mask input field snippet found at http://wiki.unity3d.com/index.php/PasswordField
    private static TouchScreenKeyboard kb;
    /// <summary>
    /// -1 means no field owns the keyboard. Field IDs passed in must be distinct from it and from
    /// each other.
    /// </summary>
    private static int currentTouchInputField = -1;

    // handles the input display and detects screen touches
    public static string InputField(int fieldID, string text, int maxLength, TouchScreenKeyboardType keyboardType, bool secure, bool autocorrect, params GUILayoutOption[] options)
    {
        // Builds the field once per GUI call. In secure mode only asterisks are drawn, one per
        // character, so the length still shows.
        GUIStyle stringStyle = new GUIStyle("textfield");
        string stringToEdit;
        if (secure)
        {
            stringToEdit = "";
            for (int i = 0; i < text.Length; ++i)
                stringToEdit += ('*');
        }
        else
        {
            stringToEdit = text;
        }

        // detect touches
        if (GUILayout.Button(stringToEdit, stringStyle, options))
        {
            // on iPhone/iPad: open native keyboard
            kb = TouchScreenKeyboard.Open(text, keyboardType, autocorrect, false, secure, false, "");
            // since we just launched the keyboard save this as being the currently active input field
            // otherwise the string will be cleared on a new touch
            currentTouchInputField = fieldID;
        }

        // Only the field that opened the keyboard reads its text, so other fields drawn in the
        // same OnGUI keep their own values.
        if (kb != null && currentTouchInputField == fieldID)
        {
            // mirror the string
            if (maxLength == 0 || kb.text.Length <= maxLength)
                text = kb.text; // this assumes a copy rather than a pointer
            else
            {
                text = kb.text.Substring(0, maxLength); // truncate the string
            }

            // Once the user confirms, the keyboard is dropped and ownership is cleared, so the
            // next touch on any field starts fresh.
            if (kb.done) // close keyboard if enters is pressed
            {
                kb = null;
                currentTouchInputField = -1; // reset the active gui textfield so a touch doesn't carry anything over
            }
        }

        // The caller must store the returned text and pass it back on the next GUI call, because
        // the field keeps no text of its own.
        return text;
    }

    // masked input field for passwords
    public static string PWField(int fieldID, string text, int maxLength, params GUILayoutOption[] options)
    {
        // Secure and without autocorrect, so the native keyboard masks the input and does not
        // suggest words.
        return InputField(fieldID, text, maxLength, TouchScreenKeyboardType.Default, true, false, options);
    }

    public static string EMailField(int fieldID, string text, int maxLength, params GUILayoutOption[] options)
    {
        return InputField(fieldID, text, maxLength, TouchScreenKeyboardType.EmailAddress, false, false, options);
    }

    public static string NameField(int fieldID, string text, int maxLength, params GUILayoutOption[] options)
    {
        return InputField(fieldID, text, maxLength, TouchScreenKeyboardType.Default, false, false, options);
    }

    public static string NumberField(int fieldID, string text, int maxLength, params GUILayoutOption[] options)
    {
        return InputField(fieldID, text, maxLength, TouchScreenKeyboardType.NumbersAndPunctuation, false, false, options);
    }
    
    // move anything non essential from memory
    public static void FreeMemory()
    {
        // Unused assets are unloaded first and a full collection runs second, so the garbage
        // collector can also reclaim what that unload releases.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
