// Part of the game-server stand-in (GameServer.cs): the URIs of the slot machine (stage start, spin).
using System.Collections.Generic;

public partial class GameServer
{
	object AnswerSlot(Request request, Account account)
	{
		return null;
	}
}
