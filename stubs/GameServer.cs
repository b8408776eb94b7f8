// A plain stand-in for the game's server, which is not rebuilt: it takes a login for a player's id
// and prints that it did.
using System;

public static class GameServer
{
	public static void Login(int playerId)
	{
		Console.WriteLine("GameServer: player " + playerId + " logged in");
	}
}
