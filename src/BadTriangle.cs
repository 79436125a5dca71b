using UnityEngine;

public class BadTriangle : MonoBehaviour
{
	public float speed;

	public GameManager theGameManager;

	public int laneIndex;

	public GameObject separationParticleEffect;

	/// <summary>
	/// Falls; one that gets past the player's line ends the round.
	/// </summary>
	private void Update()
	{
		if (this.theGameManager.gameState == 2)
		{
			Destroy(base.gameObject);
			return;
		}
		base.transform.position -= new Vector3(0f, this.speed * Time.deltaTime, 0f);
		if (base.transform.position.y < this.theGameManager.existingPlayerPosition[this.laneIndex].y)
		{
			this.theGameManager.EndGame();
			Destroy(base.gameObject);
		}
	}
}
