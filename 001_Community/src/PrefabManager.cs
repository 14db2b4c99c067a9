/*
 * Singleton that holds a text asset and the numbered dynamic buy popup form prefabs.
 */
using UnityEngine;

public class PrefabManager : GameObjectSingleton<PrefabManager>
{
	public TextAsset btdtabletext;
	public GameObject dynamicBuyPopForm1, dynamicBuyPopForm2, dynamicBuyPopForm3, dynamicBuyPopForm4, dynamicBuyPopForm5, dynamicBuyPopForm6, dynamicBuyPopForm7, dynamicBuyPopForm8, dynamicBuyPopForm9, dynamicBuyPopForm11;
}
