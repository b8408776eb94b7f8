/*
 * Draws a tournament bracket with immediate-mode GUI calls on every OnGUI pass. TourMatch is
 * parsed into a flat list of player names, and the first-round pairs are laid out in one column.
 * Each later column is placed by shifting right and doubling the vertical pitch, after the
 * previous round's entries are removed from the front of the list. A name that appears again later
 * in the list gets a thicker connector, and empty slots read "Waiting ..." or, in the last column,
 * "Champion".
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewTree : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Start overwrites whatever the inspector set for these fields; Size is the number of
		// first-round slots.
		TourMatch = "1:132:Player3:135:player4#2:129:player1:130:player2#3:";
		Size = 4;
		PlayerHeight = 30;
		PlayerWidth = 100;
		MatchDistance = 50;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
	{
		// OnGUI can run several times per frame, so the whole bracket is rebuilt from TourMatch on
		// each call.
		stateMatch = new Dictionary<string, string>();
		 TournamentTree();
	}
	
	public int ori = 100;
	 public Dictionary<string, string> stateMatch;
    public int Size;
    public int PlayerWidth;
    public int PlayerHeight;
    public string TourMatch = "1:132:Player3:135:player4#2:129:player1:130:player2#3:";
    public int MatchDistance = 50;
	
    void TournamentTree()
    {
        string[] matches = TourMatch.Split('#');
        List<string> players = new List<string>();
        for (int index = 0; index < matches.Length; index++)
        {
            // The default string splits into "1:132:Player3:135:player4",
            // "2:129:player1:130:player2" and "3:"; the last has length 2 and is skipped, giving
            // Player3, player4, player1, player2. Any longer segment needs at least five ':'
            // fields for index 4.
            if (matches[index].Length > 2)
            {
                players.Add(matches[index].Split(':')[2]);
                players.Add(matches[index].Split(':')[4]);
            }
        }
        // The bound is re-evaluated as the list grows: starting from four names, padding stops
        // after five empty strings, leaving nine entries; empty strings mark undecided slots.
        for (int index = 0; index < 13 - players.Count; index++)
        {
            players.Add(string.Empty);
        }
        int startX = 10;
        // Vertical pitch between first-round boxes; with Screen.height 600 and Size 4 it is 150,
        // used in the examples below.
        int startY = Screen.height / Size;
        // Even slots are the upper player of each pair; slot 0's box sits at y 15, and its
        // connector starts at mid-height, y 30.
        for (int count = 0; count < Size; count += 2)
        {
            Rect rect = new Rect(startX, count * startY + PlayerHeight / 2, PlayerWidth, PlayerHeight);
            GUI.Box(rect, players[count]);
            // A name found again later in the list is treated as having advanced, so its connector
            // width becomes 4 instead of 1.
            bool isMatched = false;
            for (int second = count + 1; second < players.Count; second++)
            {
                if (players[second] == players[count])
                {
                    isMatched = true;
                    break;
                }
            }
            float line = 1;
            if (isMatched) { line = 4; }

            Vector2 vec1 = new Vector2(startX + PlayerWidth, count * startY + PlayerHeight / 2 + PlayerHeight / 2);
            Vector2 vec2 = new Vector2(startX + PlayerWidth + MatchDistance, count * startY + PlayerHeight / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            // The connector drops by half a pitch; for slot 0 that is 30 + 75 = 105, where slot
            // 1's connector meets it.
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, count * startY + PlayerHeight / 2 + startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            GUI.Label(new Rect(vec2.x + 5, vec2.y - 20, 30, 20), "3");
            if (GUI.Button(new Rect(vec2.x - 105, vec2.y - 15, 100, 30), "Observing"))
            { }
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance + MatchDistance, count * startY + PlayerHeight / 2 + startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
        }

        // Odd slots mirror the even loop: slot 1's box is at 165, its mid-height is 180, and its
        // connector rises by 75 to 105.
        for (int count = 1; count < Size; count += 2)
        {
            Rect rect = new Rect(startX, count * startY + PlayerHeight / 2, PlayerWidth, PlayerHeight);
            GUI.Box(rect, players[count]);
            bool isMatched = false;
            for (int second = count + 1; second < players.Count; second++)
            {
                if (players[second] == players[count])
                {
                    isMatched = true;
                    break;
                }
            }
            float line = 1;
            if (isMatched) { line = 4; }
            Vector2 vec1 = new Vector2(startX + PlayerWidth, count * startY + PlayerHeight / 2 + PlayerHeight / 2);
            Vector2 vec2 = new Vector2(startX + PlayerWidth + MatchDistance, count * startY + PlayerHeight / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, count * startY + PlayerHeight / 2 - startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            GUI.Label(new Rect(vec2.x + 5, vec2.y + 1, 30, 20), "1");
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance + MatchDistance, count * startY + PlayerHeight / 2 - startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
        }
        // Dropping the first Size entries leaves the next round's names at the front; here five
        // empty strings remain. RemoveAt throws if the list holds fewer entries than this and the
        // later removals take in total.
        for (int index = 0; index < Size; index++)
        {
            players.RemoveAt(0);
        }
        // The next column moves right by one box plus two connector lengths and doubles the pitch:
        // x 210, pitch 300.
        startX += PlayerWidth + MatchDistance * 2;
        startY *= 2;
        int loopB = Size / 2;
        for (int count = 1; count <= loopB; count += 2)
        {
            // startY1 centres the box on its feeders' meeting point: for count 1, 300 + 15 − 150 −
            // 75 = 90, mid-height 105; count 2 gives 390, mid-height 405, the join of slots 2 and
            // 3.
            int startY1 = count * startY + PlayerHeight / 2 - startY / 2 - startY / 4;
            Rect rect = new Rect(startX, startY1, PlayerWidth, PlayerHeight);
            if (players[count - 1] != string.Empty)
            {
                GUI.Box(rect, players[count - 1]);
            }
            else
                GUI.Box(rect, "Waiting ...");


            bool isMatched = false;
            // Empty strings are skipped in this search, so padding entries never count as a match
            // for an empty slot.
            for (int second = count; second < players.Count; second++)
            {
                if (players[second] != string.Empty && players[second] == players[count - 1])
                {
                    isMatched = true;
                    break;
                }
            }
            float line = 1;
            if (isMatched) { line = 4; }

            Vector2 vec1 = new Vector2(startX + PlayerWidth, startY1 + PlayerHeight / 2);
            Vector2 vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            GUI.Label(new Rect(vec2.x + 5, vec2.y - 20, 30, 20), "3");
            if (GUI.Button(new Rect(vec2.x - 105, vec2.y - 15, 100, 30), "Observing"))
            { }
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance + MatchDistance, startY1 + startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
        }

        // Even slots here connect upward by half the new pitch: count 2 rises from 405 to 255,
        // meeting count 1's line, which drops from 105 by 150.
        for (int count = 2; count <= loopB; count += 2)
        {
            int startY1 = count * startY + PlayerHeight / 2 - startY / 2 - startY / 4;
            Rect rect = new Rect(startX, startY1, PlayerWidth, PlayerHeight);
            bool isMatched = false;
            if (players[count - 1] != string.Empty)
            {
                GUI.Box(rect, players[count - 1]);
            }
            else
                GUI.Box(rect, "Waiting ...");
            for (int second = count; second < players.Count; second++)
            {
                if (players[second] != string.Empty && players[second] == players[count - 1])
                {
                    isMatched = true;
                    break;
                }
            }
            float line = 1;
            if (isMatched) { line = 4; }
            Vector2 vec1 = new Vector2(startX + PlayerWidth, startY1 + PlayerHeight / 2);
            Vector2 vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 - startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            GUI.Label(new Rect(vec2.x + 5, vec2.y + 1, 30, 20), "1");

            vec2 = new Vector2(startX + PlayerWidth + MatchDistance + MatchDistance, startY1 - startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
        }
        startX += PlayerWidth + MatchDistance * 2;
        startY *= 2;
        // Third column: with Size 4 the pitch becomes 600, loopB is 1, and the Size/2 second-round
        // entries are removed first.
        loopB = Size / 4;
        for (int index = 0; index < Size / 2; index++)
        {
            players.RemoveAt(0);
        }
        for (int count = 1; count <= loopB; count += 2)
        {
            // The offset uses startY/8 because the pitch has doubled twice; count 1 gives 600 + 15
            // − 300 − 75 = 240, mid-height 255, the second column's join.
            int startY1 = count * startY + PlayerHeight / 2 - startY / 2 - startY / 8;
            Rect rect = new Rect(startX, startY1, PlayerWidth, PlayerHeight);
            // When this is the column's only slot, as with Size 4, it shows the name or "Champion"
            // and stops, with no connectors.
            if (count == loopB)
            {
                if (players[count - 1] != string.Empty)
                {
                    GUI.Box(rect, players[count - 1]);
                }
                else
                    GUI.Box(rect, "Champion");
                break;
            }
            bool isMatched = false;
            if (players[count - 1] != string.Empty)
            {
                GUI.Box(rect, players[count - 1]);
            }
            else
                GUI.Box(rect, "Waiting ...");
            for (int second = count; second < players.Count; second++)
            {
                if (players[second] != string.Empty && players[second] == players[count - 1])
                {
                    isMatched = true;
                    break;
                }
            }
            float line = 1;
            if (isMatched) { line = 4; }

            Vector2 vec1 = new Vector2(startX + PlayerWidth, startY1 + PlayerHeight / 2);
            Vector2 vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            GUI.Label(new Rect(vec2.x + 5, vec2.y - 20, 30, 20), "3");
            if (GUI.Button(new Rect(vec2.x - 105, vec2.y - 15, 100, 30), "Observing"))
            { }
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance + MatchDistance, startY1 + startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
        }

        for (int count = 2; count <= loopB; count += 2)
        {
            int startY1 = count * startY + PlayerHeight / 2 - startY / 2 - startY / 8;
            Rect rect = new Rect(startX, startY1, PlayerWidth, PlayerHeight);
            if (players[count - 1] != string.Empty)
            {
                GUI.Box(rect, players[count - 1]);
            }
            else
                GUI.Box(rect, "Waiting ...");
            bool isMatched = false;
            for (int second = count; second < players.Count; second++)
            {
                if (players[second] != string.Empty && players[second] == players[count - 1])
                {
                    isMatched = true;
                    break;
                }
            }
            float line = 1;
            if (isMatched) { line = 4; }
            Vector2 vec1 = new Vector2(startX + PlayerWidth, startY1 + PlayerHeight / 2);
            Vector2 vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            vec2 = new Vector2(startX + PlayerWidth + MatchDistance, startY1 - startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
            vec1 = vec2;
            GUI.Label(new Rect(vec2.x + 5, vec2.y + 1, 30, 20), "1");

            vec2 = new Vector2(startX + PlayerWidth + MatchDistance + MatchDistance, startY1 - startY / 2 + PlayerHeight / 2);
            Drawing.DrawLine(vec1, vec2, line);
        }
        startX += PlayerWidth + MatchDistance * 2;
        startY *= 2;
        // A fourth column appears only when Size/8 is 1, that is for Size 8 to 15; with Size 4
        // only the removal runs.
        loopB = Size / 8;
        for (int index = 0; index < Size / 4; index++)
        {
            players.RemoveAt(0);
        }
        if (loopB == 1)
        {
            // This box is placed at a fixed height near the screen's vertical centre instead of
            // being derived from startY.
            int startY1 = Screen.height / 2 - PlayerHeight + 5;
            Rect rect = new Rect(startX, startY1, PlayerWidth, PlayerHeight);

            if (players[0] == string.Empty)
            {
                GUI.Box(rect, "Champion");
            }
            else
                GUI.Box(rect, players[0]);
        }
    }
}
