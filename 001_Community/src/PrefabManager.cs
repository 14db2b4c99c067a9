using UnityEngine;

public class PrefabManager : GameObjectSingleton<PrefabManager>
{
	public TextAsset btdtabletext;
}
