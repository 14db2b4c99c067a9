/// <summary>
/// Singleton that holds the web and socket server addresses, empty by default.
/// </summary>
public class ServerAddress : GameObjectSingleton<ServerAddress>
{
	public string Address = string.Empty;
	public string SocketAddress = string.Empty;
}
