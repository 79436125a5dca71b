/*
 * Pulses the object's scale and sets its text alpha from the game state. When increaseSize is set,
 * FixedUpdate grows currentSize at increaseSizeSpeed per second up to maximumSize, clears the
 * flag, then shrinks it back to minimumSize.
 */
using UnityEngine;

public class ScoreProprieties : MonoBehaviour {
	public bool increaseSize;
	
	public float increaseSizeSpeed;
	
	public float currentSize;
	
	public float minimumSize;
	
	public float maximumSize;
	
	public GameManager theGameManager;
	
	private void Start () {
	
	}
	
	private void FixedUpdate () {
		if (!increaseSize) {
			currentSize -= Time.deltaTime*increaseSizeSpeed;
			if (currentSize <= minimumSize) {
				currentSize = minimumSize;
			}
		}
		if (increaseSize) {
			currentSize += Time.deltaTime*increaseSizeSpeed;
			if (currentSize >= maximumSize) {
				currentSize = maximumSize;
				increaseSize = false;
			}
		}
		transform.localScale = new Vector3(currentSize, currentSize, currentSize);
	}
	
	private void Update () {
		// The text is hidden at game over, when the GUI panel shows the score, and half
		// transparent otherwise.
		if (theGameManager.gameState == 2)
		{
			gameObject.GetComponent<TextMesh>().color = new Color(1,1,1,0);
		}
		else
		{
			gameObject.GetComponent<TextMesh>().color = new Color(1,1,1,0.5f);
		}
	}
}
