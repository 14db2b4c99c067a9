// Part of the game-server stand-in (GameServer.cs): the URIs of the lobby and common screens (offers, coin shop, star mall, bankrupt bonus).
using System.Collections.Generic;

public partial class GameServer
{
	object AnswerLobby(Request request, Account account)
	{
		return null;
	}
}
