/*
 * Singleton MonoBehaviour holding table, lobby, login and game-result data plus an IsOn flag.
 */
using UnityEngine;

public class VirtualServer : MonoBehaviour
{
	public delegate void Callback<T>(T data);

	private static VirtualServer instance;

	public bool IsOn;

	public EnterTableInfo tableInfo;

	public LobbyTable[] lobbyTables;

	public PririlinUserInfo login;

	public BaccaratGameResult gameResult;

	public static VirtualServer Instance
	{
		get
		{
			if (instance == null)
			{
				// AddComponent runs Awake, which also sets instance, before this assignment.
				instance = new GameObject("VirtualServer")
				{
					name = "VirtualServer"
				}.AddComponent<VirtualServer>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		// A later-awakened component replaces the stored instance.
		instance = this;
	}

	private void Update()
	{
	}
}
