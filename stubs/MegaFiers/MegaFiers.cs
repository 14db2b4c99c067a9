// Stand-in for the MegaFiers mesh-deformation kit: the modifiers keep their settings; no mesh is
// deformed (the renderer is not rebuilt). MegaEnums.cs in the game declares the kit's enums.
using UnityEngine;

public class MegaModifier : MonoBehaviour
{
	public Vector3 Offset;
	public Vector3 gizmoRot;
}

public class MegaStretch : MegaModifier
{
	public float amount;
}

public class MegaModifyObject : MonoBehaviour
{
}

public class MegaModifiers : MonoBehaviour
{
}

public class MegaBox3
{
}
