/*
 * Clears all live particles from each assigned ParticleSystem on ParticleReset.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour 
{	
	public ParticleSystem[] m_Particle;

	public void ParticleReset()
	{
		for( int i = 0; i < m_Particle.Length; i++ )
		{
			m_Particle[i].Clear();
		}
	}
}
