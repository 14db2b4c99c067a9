/*
 * Sets the TablePlane child's main texture from Resources, appending GlobalVariables.curBetGroup
 * to the path, so group 2 loads Table2.
 */
using UnityEngine;

public class TableColor : MonoBehaviour
{
    void Start()
    {
        GameObject tablePlane = gameObject.FindChildGameObject("TablePlane");

        tablePlane.GetComponent<Renderer>().material.mainTexture = Resources.Load("Baccarat/3DObject/Table/Texture/Table" + GlobalVariables.curBetGroup) as Texture;
    }
}
