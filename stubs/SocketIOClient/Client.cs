// Small replacement for SocketIO4Net's SocketIOClient: a socket.io client that reaches an in-process
// server stand-in (SocketServer) listening at its address instead of a network host. Connect raises
// Opened and a "connect" message; Emit hands the event to the server, whose answers arrive through
// Message on the frame loop (at once, or after the delay the server gives).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocketIOClient
{
	public class Client
	{
		public event EventHandler Opened;
		public event EventHandler<MessageEventArgs> Message;
		public event EventHandler SocketConnectionClosed;
		public event EventHandler<ErrorEventArgs> Error;

		public string SID;
		public bool IsConnected { get; private set; }

		readonly string url;
		SocketServer server;
		string endPoint;

		public Client(string url)
		{
			this.url = url;
		}

		public void Connect(string endPoint)
		{
			this.endPoint = endPoint;
			server = SocketServer.At(url);
			if (server == null)
			{
				if (Error != null) Error(this, new ErrorEventArgs("no server at " + url));
				return;
			}
			IsConnected = true;
			if (Opened != null) Opened(this, EventArgs.Empty);
			Deliver("connect", null);
		}

		public void Emit(string eventName, object payload, string endPoint = "", Action<object> callback = null)
		{
			if (!IsConnected) return;
			server.Receive(this, eventName, payload as string ?? LitJson.JsonMapper.ToJson(payload));
		}

		public void Close()
		{
			if (!IsConnected) return;
			IsConnected = false;
			server.Leave(this);
			if (SocketConnectionClosed != null) SocketConnectionClosed(this, EventArgs.Empty);
		}

		/// The server's side: raises Message with the event and its JSON payload (null for none).
		internal void Deliver(string eventName, string json)
		{
			if (!IsConnected) return;
			if (Message != null) Message(this, new MessageEventArgs(new Messages.EventMessage(eventName, json, endPoint)));
		}
	}

	/// An in-process socket.io server stand-in, listening at an address until Dispose.
	public abstract class SocketServer : IDisposable
	{
		static readonly Dictionary<string, SocketServer> servers = new Dictionary<string, SocketServer>();
		readonly List<(float due, Client client, string evt, string json)> pending = new List<(float, Client, string, string)>();
		public readonly string Address;

		protected SocketServer(string address)
		{
			Address = address.TrimEnd('/');
			servers[Address] = this;
		}

		internal static SocketServer At(string url)
		{
			SocketServer server;
			servers.TryGetValue(url.TrimEnd('/'), out server);
			return server;
		}

		public void Dispose()
		{
			servers.Remove(Address);
		}

		internal abstract void Receive(Client client, string eventName, string json);

		internal virtual void Leave(Client client)
		{
			pending.RemoveAll(p => p.client == client);
		}

		/// Sends an event with its JSON payload to the client after the given seconds of game time,
		/// and after the events sent before it.
		protected void Send(Client client, string eventName, string json, float delay = 0f)
		{
			if (delay <= 0f && pending.Count == 0)
			{
				client.Deliver(eventName, json);
				return;
			}
			if (pending.Count == 0)
			{
				GameObject go = new GameObject("SocketServer");
				UnityEngine.Object.DontDestroyOnLoad(go);
				go.AddComponent<SocketDispatcher>().server = this;
			}
			float after = pending.Count > 0 ? pending[pending.Count - 1].due : Time.time;
			pending.Add((Math.Max(after, Time.time) + delay, client, eventName, json));
		}

		internal bool Pump()
		{
			while (pending.Count > 0 && pending[0].due <= Time.time)
			{
				var p = pending[0];
				pending.RemoveAt(0);
				p.client.Deliver(p.evt, p.json);
			}
			return pending.Count > 0;
		}
	}

	/// Hands the server's delayed answers to the client on the frame loop, as the socket's thread
	/// dispatcher does in the player.
	class SocketDispatcher : MonoBehaviour
	{
		internal SocketServer server;

		void Update()
		{
			if (!server.Pump()) Destroy(gameObject);
		}
	}

	public class MessageEventArgs : EventArgs
	{
		public Messages.IMessage Message;

		public MessageEventArgs(Messages.IMessage message)
		{
			Message = message;
		}
	}

	public class ErrorEventArgs : EventArgs
	{
		public string Message;

		public ErrorEventArgs(string message)
		{
			Message = message;
		}
	}

	public enum SocketIOMessageTypes
	{
		Connect = 1,
		Event = 5,
	}
}

namespace SocketIOClient.Messages
{
	public interface IMessage
	{
		string Event { get; }
		string MessageText { get; }
		JsonEncodedEventMessage Json { get; }
	}

	/// An event's name and arguments; an argument is the JSON text of one payload.
	public class JsonEncodedEventMessage
	{
		public string name;
		public object[] args;
	}

	class EventMessage : IMessage
	{
		public string Event { get; private set; }
		public string MessageText { get; private set; }
		public JsonEncodedEventMessage Json { get; private set; }
		public string Endpoint;

		public EventMessage(string eventName, string json, string endPoint)
		{
			Event = eventName;
			Endpoint = endPoint;
			Json = new JsonEncodedEventMessage { name = eventName, args = json == null ? new object[0] : new object[] { json } };
			MessageText = "{\"name\":\"" + eventName + "\",\"args\":[" + (json ?? "") + "]}";
		}
	}
}
