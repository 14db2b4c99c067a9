/*
 * Unity component whose Start hook is empty, so it adds no behaviour.
 */
using UnityEngine;

public class TableTexture : MonoBehaviour {

	void Start () {
	
	}
	
}
