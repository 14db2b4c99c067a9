// Part of the game-server stand-in (GameServer.cs): the URIs of the baccarat lobby and tables.
using System.Collections.Generic;

public partial class GameServer
{
	object AnswerBaccarat(Request request, Account account)
	{
		return null;
	}
}
