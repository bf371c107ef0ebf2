/*
 * Moves this object onto the current ball's position every frame while a ball exists.
 */
using UnityEngine;

public class LightFollow : MonoBehaviour {

    void Update()
    {
		if(GameManager.instance.ball != null)
        	transform.position = GameManager.instance.ball.transform.position;
    }
}
