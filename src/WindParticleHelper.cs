/*
 * Pushes the particle sideways with the wind and destroys it after a lifetime that gets shorter as
 * the wind gets stronger.
 */
using UnityEngine;

public class WindParticleHelper : MonoBehaviour {

	public float windStrenght = 3f;

	private float lifetime =  0.75f;

	void Start () {
		gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (GameManager.instance.wind * windStrenght, 0f);
		// Wind 0.5 gives 0.75 / 0.5 = 1.5 seconds, and wind -1.5 gives 0.5 seconds.
		lifetime = lifetime / Mathf.Abs (GameManager.instance.wind);
	}

	void Update () {
		lifetime -= Time.deltaTime;
		if (lifetime <= 0) {
			Destroy (gameObject);
		}
	}
}
