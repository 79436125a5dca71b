/*
 * Gives the particle system a random seed on start and destroys the object once deathTimer, four
 * seconds by default, runs out.
 */
using UnityEngine;

public class TriangleSeparationEffectProprieties : MonoBehaviour {
	public float deathTimer = 4f;

	private void Start () {
		gameObject.GetComponent<ParticleSystem>().randomSeed = (uint)(UnityEngine.Random.Range(0f, 1000000f));
	}

	private void FixedUpdate ()
	{
		deathTimer -= Time.deltaTime;
		if (deathTimer < 0)
		{
			Destroy(gameObject);
		}
	}
}
