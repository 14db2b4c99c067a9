using UnityEngine;

[ExecuteInEditMode()]
public class BallBounce : MonoBehaviour
{
	public float radius = 1.0f; // radius of the ball in world units.
	public float spring = 10f;  // force applied when error in position.
	public float ground = 0.0f; // y coordinate of ground
	public float py = 1.0f;	    // start y position of ball above ground.
	public float vel = 0f;      // initial velocity of ball.
	public float mass = 1.0f;   // mass of ball
	public float timescale = 1f;
	
	MegaStretch mod;
	MegaModifyObject modobj;

	void FixedUpdate()
	{
		var dt = Time.fixedDeltaTime*timescale;
		float a = -9.81f*dt;

		// Below ground, a spring term pushes back in proportion to the depth, divided by mass.
		if  (py<ground)
		a += spring*(ground-py)/mass;
		
		vel += a*dt;
		py += vel*dt;
	}


	void Update()
	{
		var c = transform.position;
		
		if (!mod)
		{
			mod = GetComponent<MegaStretch>();
			modobj = GetComponent<MegaModifyObject>();
		}

		if (mod)
		{
			float h = (py-ground);
			if (h>0)
			h = 0;
			
			float sy = py;
			if (sy<ground) // 바닥 아래로 내려가면
			sy = ground;  // 바닥 높이에 고정

			// This tests the previous amount, so the modifier stays on for one more frame to apply
			// the reset to 0 after lift-off.
			if (mod.amount==0 && h==0) 
				modobj.enabled = false; // 변형이 없으면 off
			else
				modobj.enabled = true; // 눌리는 상태면 on
			
			// The amount is negative when the ball is sunk, for example py -0.2 with radius 1
			// gives -0.2. The position is held at ground, so the mesh squashes instead of sinking.
			mod.amount = h/radius; // 눌린 정도
			c.y = sy;
			transform.position = c;
		}
	}
}
