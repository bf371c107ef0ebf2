using UnityEngine;

public class Coin : MonoBehaviour {
	public int value = 1;


	void OnTriggerEnter2D(Collider2D other)
	{
		//If the colliding gameObject is the ball, add the coin's value during gameplay, destroy the coin and play the pickup sound
		if(other.gameObject.tag == "Ball")
		{
			if (GameManager.instance.gameState == GameState.Gameplay) {
				GameManager.instance.gatheredCoins += value;
			}
			// The coin is destroyed and the sound plays in any state; only the total depends on
			// gameplay state.
			Destroy(gameObject);
			// Any value other than 1, including zero or negative, plays the big-coin sound.
			if (value == 1) {
				SoundManager.instance.PlaySingle(SoundManager.instance.smallCoinCollectedSound);
			}
			else {
				SoundManager.instance.PlaySingle(SoundManager.instance.bigCoinCollectedSound);
			}
		}
	}
}
