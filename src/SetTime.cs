/*
 * Gives each particle system in the array a ten-second start lifetime when the component starts.
 */
using UnityEngine;

public class SetTime : MonoBehaviour {
	
	public ParticleSystem[] particles;

	// Use this for initialization
	void Start () {
		for(int i=0;i<particles.Length;i++){
			particles[i].startLifetime=10f;
		}
	}
}
