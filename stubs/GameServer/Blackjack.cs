// Part of the game-server stand-in (GameServer.cs): the URIs of the blackjack lobby.
using System.Collections.Generic;

public partial class GameServer
{
	object AnswerBlackjack(Request request, Account account)
	{
		return null;
	}
}
