using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTreeTests
{
    [Fact]
    public void AdvancedPlayersFillLaterBoxesWithThickConnectors()
    {
        Scenes.Open("ViewTree", "1:1:Ann:2:Bob#2:3:Cy:4:Dee#3:5:Ann:6:Dee");
        List<Drawn> screen = Engine.Frame();
        Assert.Equal(new[] { "Ann", "Cy", "Bob", "Dee", "Ann", "Dee", "Champion" }, screen.Where(drawn => drawn.Kind == "Box").Select(drawn => drawn.Text));
        // first-round connectors leave the boxes at x 110; from the top: Ann, Bob, Cy, Dee
        Assert.Equal(new float[] { 4, 1, 1, 4 }, screen.Where(drawn => drawn.Kind == "Texture" && drawn.Rect.x == 110).OrderBy(drawn => drawn.Rect.y).Select(drawn => drawn.Rect.height));
        // Ann's connector turns down to meet Bob's, halfway to the next box
        Assert.Contains(new Drawn("Texture", new Rect(160, 28, 100, 4), "", 90), screen);
    }
}
