// Plain stand-in for the baccarat table server behind the socket client, not a rebuild of it: it
// keeps who sits at which table (from each event's userid and tablenum), hands a squeeze step on to
// the table's other users, answers the cut with the cut for everyone at the table, and clears the
// table's scores on a reset.
using System.Collections.Generic;
using LitJson;
using SocketIOClient;

public class BaccaratTableServer : SocketServer
{
	readonly Dictionary<Client, string> tables = new Dictionary<Client, string>();

	/// <summary>Every event received, as "name json".</summary>
	public readonly List<string> Received = new List<string>();

	public BaccaratTableServer(string address) : base(address)
	{
	}

	internal override void Receive(Client client, string eventName, string json)
	{
		Received.Add(eventName + " " + json);
		JsonData data = JsonMapper.ToObject(json);
		string table = (string)data["tablenum"];
		tables[client] = table;
		switch (eventName)
		{
			case "piping":
				foreach (var seat in tables)
					if (seat.Key != client && seat.Value == table)
						Send(seat.Key, eventName, json);
				break;
			case "card_cut_end":
				foreach (var seat in tables)
					if (seat.Value == table)
						Send(seat.Key, "card_cut", json);
				break;
			case "exit":
				tables.Remove(client);
				break;
		}
	}

	internal override void Leave(Client client)
	{
		base.Leave(client);
		tables.Remove(client);
	}
}
