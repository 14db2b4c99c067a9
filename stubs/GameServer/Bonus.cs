// Part of the game-server stand-in (GameServer.cs): the URIs of the slot's bonus rounds, mini games and double-up.
using System.Collections.Generic;

public partial class GameServer
{
	object AnswerBonus(Request request, Account account)
	{
		return null;
	}
}
