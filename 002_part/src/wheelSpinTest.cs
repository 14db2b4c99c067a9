using UnityEngine;

[System.Serializable]
public class wheelSpinTest : MonoBehaviour
{
	public Rigidbody2D rigidObj;
	public float power;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void spinStart() 
	{
		// Adds torque once per call; repeated calls accumulate spin on the Rigidbody2D.
		rigidObj.AddTorque(power);
	}
}
