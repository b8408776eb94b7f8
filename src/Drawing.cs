using System;
using UnityEngine;

public static class Drawing
{
    // Draws a line width pixels thick from pointA to pointB in OnGUI's screen coordinates: a white
    // texture stretched from pointA, turned about pointA where the line does not run straight right.
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width)
    {
        float dx = pointB.x - pointA.x;
        float dy = pointB.y - pointA.y;
        float angle = (float)(Math.Atan2(dy, dx) * 180 / Math.PI);
        Matrix4x4 matrix = GUI.matrix;
        if (angle != 0)
            GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y - width / 2, (float)Math.Sqrt(dx * dx + dy * dy), width), Texture2D.whiteTexture);
        GUI.matrix = matrix;
    }
}
