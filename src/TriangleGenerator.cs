/*
 * Drops falling triangles one per beat on the lanes listed in currentSequence. Update schedules
 * SpawnTriangles every 60/beatsPerMinute seconds while a sequence exists; each spawn advances
 * sequenceIndex and builds a new sequence when it runs out. Game over empties the sequence, which
 * stops the scheduling until ActivateChangeSequence builds one again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class TriangleGenerator : MonoBehaviour {
	public List<int> currentSequence = new List<int>();

	public GameManager theGameManager;

	public string[] listOfPossibleSequences;

	public GameObject badTrianglePrefab;

	public int sequenceIndex;

	public bool firstSequence;

	
	private void Start () {
		
	}
	
	private void Update () {
		if (this.theGameManager.gameState == 2)
		{
			currentSequence = new List<int>();
		}
		// IsInvoking keeps a single spawn pending, so there is one per beat.
		if (!base.IsInvoking("SpawnTriangles") && currentSequence.Count > 0 && theGameManager.gameState != 2 )
		{
			base.Invoke("SpawnTriangles", 60f / this.theGameManager.beatsPerMinute);
		}
	}
	
	private void SpawnTriangles ()
	{
		if (this.theGameManager.gameState != 2 && this.theGameManager.gameState != -1)
		{
			// A triangle appears at y 6 above the lane's player spot, turned 180 degrees, with the
			// same bpm/10 speed as the player's circles.
			GameObject badTriangle = UnityEngine.Object.Instantiate(this.badTrianglePrefab, new Vector3(this.theGameManager.existingPlayerPosition[currentSequence[sequenceIndex]].x, 6f, -2f), base.transform.rotation) as GameObject;
			badTriangle.transform.eulerAngles = new Vector3(0f,0f,180f);
			BadTriangle badTriangleScript = badTriangle.GetComponent<BadTriangle>();
			badTriangleScript.theGameManager = this.theGameManager;
			badTriangleScript.speed = this.theGameManager.beatsPerMinute / 10f;
			badTriangleScript.laneIndex = currentSequence[sequenceIndex];
			sequenceIndex++;
			if (sequenceIndex >= currentSequence.Count)
			{
				ChangeSequence();
			}
		}
	}

	public void ChangeSequence()
	{
		currentSequence = new List<int>();
		sequenceIndex = 0;
		// The opening sequence is two triangles on the lane the player tapped.
		if (firstSequence == true)
		{
			currentSequence.Add(theGameManager.lanePlayerIsCurrentlyOn);
			currentSequence.Add(theGameManager.lanePlayerIsCurrentlyOn);
			firstSequence = false;
			return;
		}
		else
		{
			string randomSequence;
			// Each lane upgrade widens the pool to the first 5, 10, 20 or 35 strings, so the array
			// needs 35 entries.
			if (theGameManager.currentLaneIndex == 0)
			{
				randomSequence = listOfPossibleSequences[UnityEngine.Random.Range(0,5)];
			}
			else if (theGameManager.currentLaneIndex == 1)
			{
				randomSequence = listOfPossibleSequences[UnityEngine.Random.Range(0,10)];
			}
			else if (theGameManager.currentLaneIndex == 2)
			{
				randomSequence = listOfPossibleSequences[UnityEngine.Random.Range(0,20)];
			}
			else
			{
				randomSequence = listOfPossibleSequences[UnityEngine.Random.Range(0,35)];
			}
			for (int i = 0; i <randomSequence.Length; i++)
			{
				// Each character minus 49 gives a lane index: '1' is 0 and '2' is 1, so "213"
				// becomes 1, 0, 2.
				currentSequence.Add(randomSequence[i]-49);
			}
		}
	}

	public void ActivateChangeSequence()
	{
		// ChangeSequence runs one second after the first tap.
		Invoke("ChangeSequence", 1f);
	}
}
