/*
 * Shoots a circle from the player once per beat and replaces the player with a particle burst at
 * game over. Update schedules ShootCircle every 60/beatsPerMinute seconds during play; each shot
 * gives the circle the manager, speed bpm/10 and the player's current lane, then plays the base
 * beat.
 */
using UnityEngine;
using System;

public class PlayerProprieties : MonoBehaviour
{
	public GameObject circlePrefab;

	public GameManager theGameManager;

	public GameObject deathParticleEffect;

	private void Start()
	{
	}

	private void Update()
	{
		// IsInvoking keeps one shot pending: one per second at 60 bpm, two at 120.
		if (!base.IsInvoking("ShootCircle") && theGameManager.gameState != 2 && theGameManager.gameState != -1)
		{
			base.Invoke("ShootCircle", 60f / this.theGameManager.beatsPerMinute);
		}
		if (this.theGameManager.gameState == 2)
		{
			UnityEngine.Object.Instantiate(this.deathParticleEffect, new Vector3(transform.position.x, transform.position.y, -3), base.transform.rotation);
			Destroy(base.gameObject);
		}
	}

	public void ShootCircle()
	{
		GameObject circle = UnityEngine.Object.Instantiate(this.circlePrefab, base.transform.position, base.transform.rotation) as GameObject;
		CircleScript circleScript = circle.GetComponent<CircleScript>();
		circleScript.speed = this.theGameManager.beatsPerMinute / 10f;
		circleScript.theGameManager = this.theGameManager;
		circleScript.laneIndex = this.theGameManager.lanePlayerIsCurrentlyOn;
		AudioSource.PlayClipAtPoint(theGameManager.selectedBaseBeat, Vector3.zero, theGameManager.volumeOfSelectedBaseBeat);
	}
}
