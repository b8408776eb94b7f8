/*
 * Tests Utility's list shuffle, its component lookup and its touch-keyboard text fields. Each
 * field test opens a fresh Form scene, puts the typed text on Console input for
 * TouchScreenKeyboard.Open to read, touches a field in one frame and reads the next frame's
 * screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts' singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests
{
    // A script that draws the touch-keyboard fields in its OnGUI, one line each from the top.
    public class Form : MonoBehaviour
    {
        public string password = "", userName = "bob", email = "bob@example.org", number = "7";

        void OnGUI()
        {
            password = Utility.PWField(1, password, 0);
            userName = Utility.NameField(2, userName, 0);
            email = Utility.EMailField(3, email, 0);
            number = Utility.NumberField(4, number, 4);
        }
    }

    public class Probe : MonoBehaviour { }

    static Form OpenForm()
    {
        Screen.SetResolution(1280, 800, true);
        // Loading a level ends the behaviours left by an earlier test, so only this form gets the
        // frames.
        Application.LoadLevel("Form");
        return new GameObject("form").AddComponent<Form>();
    }

    // Touches the field on that line, typing text on the keyboard; returns the next frame's screen.
    static List<Drawn> Type(int line, string text)
    {
        Console.SetIn(new StringReader(text + "\n"));
        Engine.Frame(new Vector2(10, line * 20 + 5));
        return Engine.Frame();
    }

    [Fact]
    public void ShuffleListReordersTheSameItemsInPlace()
    {
        List<int> list = Enumerable.Range(0, 100).ToList();
        Utility.ShuffleList(list);
        // This rests on 100 items not shuffling back into their first order.
        Assert.NotEqual(Enumerable.Range(0, 100), list);
        Assert.Equal(Enumerable.Range(0, 100), list.OrderBy(i => i));
    }

    [Fact]
    public void GetOrAddComponentNeverStacksASecond()
    {
        Form form = OpenForm();
        Probe probe = form.GetOrAddComponent<Probe>();
        Assert.NotNull(probe);
        Assert.Same(probe, form.GetOrAddComponent<Probe>());
    }

    [Fact]
    public void TouchedFieldTakesTypedTextAndOthersKeepTheirs()
    {
        Form form = OpenForm();
        List<Drawn> screen = Type(0, "secret");
        // Only the touched field changes; the masked screen text shows six stars for six typed
        // characters.
        Assert.Equal(new[] { "secret", "bob", "bob@example.org", "7" }, new[] { form.password, form.userName, form.email, form.number });
        Assert.Equal("******", screen[0].Text);
        Assert.Equal("bob", screen[1].Text);
    }

    [Fact]
    public void TextTypedLongerThanMaxLengthIsCut()
    {
        Form form = OpenForm();
        Type(3, "123456");
        // The number field was drawn with a maximum length of 4.
        Assert.Equal("1234", form.number);
    }
}
