using UnityEngine;

public class CircleScript : MonoBehaviour
{
	public float speed;

	public GameManager theGameManager;

	public int laneIndex;

	/// <summary>
	/// Moves up; the first live triangle of its lane at or below it is a hit, which scores, plays
	/// the lane's note and flashes the lane.
	/// </summary>
	private void Update()
	{
		if (this.theGameManager.gameState == 2)
		{
			Destroy(base.gameObject);
			return;
		}
		base.transform.position += new Vector3(0f, this.speed * Time.deltaTime, 0f);
		foreach (BadTriangle triangle in UnityEngine.Object.FindObjectsOfType<BadTriangle>())
		{
			if (triangle.laneIndex == this.laneIndex && triangle.transform.position.y <= base.transform.position.y)
			{
				this.theGameManager.score++;
				this.theGameManager.theScore.gameObject.GetComponent<ScoreProprieties>().increaseSize = true;
				AudioSource.PlayClipAtPoint(this.theGameManager.listOfInstrumentSounds[this.laneIndex], Vector3.zero, this.theGameManager.volumeOfSelectedInstrumentSounds[this.laneIndex]);
				this.theGameManager.noteColorTransitions[this.laneIndex] = true;
				UnityEngine.Object.Instantiate(triangle.separationParticleEffect, triangle.transform.position, triangle.transform.rotation);
				Destroy(triangle.gameObject);
				Destroy(base.gameObject);
				return;
			}
		}
		// Triangles start at y 6, so a shot above that has nothing left to meet.
		if (base.transform.position.y > 6f)
		{
			Destroy(base.gameObject);
		}
	}
}
