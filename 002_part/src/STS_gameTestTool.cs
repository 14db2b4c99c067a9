/*
 * Collects inspector settings for a character test panel: target objects, feature toggles, button
 * labels and sizes, animation clips, effects and sounds. At start it gives every character object
 * an Animation component.
 */
using UnityEngine;

[System.Serializable]
public class STS_gameTestTool : MonoBehaviour
{
	public GameObject[] character;//動作を付加したいキャラのオブジェクト

	public bool characterAnimation;
	public bool characterEffect;
	public bool characterSound;


	//----ボタン
	public string[] ani_buttonName = new string[] { "" }; //ボタンに表記するテキスト
	public AnimationClip[] aniClip;	//再生するアニメーションクリップ

	public GameObject[] Effect; //エフェクトオブジェクト
	public GameObject EffectPosition;   //エフェクトの出現位置
	public float EffectTimeOut;	//エフェクトの消去時間

	public AudioClip[] sound;	//再生するサウンド


	//----ボタン----
	public int buttonWidth = 100;
	public int buttonHeight = 50;

	public float buttonIntervalWidth = 100.0f;
	public float buttonIntervalHeight = 1.0f;
	
	void Start () 
	{
		for(int i =0 ; i < character.Length ; i++)
		{
			// Each entry must be assigned, or this throws before later entries get a component.
			character[i].gameObject.AddComponent<Animation>();
		}
	}
}
