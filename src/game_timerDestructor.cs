/*
 * Destroys its GameObject once TimeToDestroy seconds of game time have passed.
 */
using UnityEngine;

public class game_timerDestructor : MonoBehaviour
{
	public float TimeToDestroy = 1.5f;

	void Update()
	{
		TimeToDestroy -= Time.deltaTime;
		if (TimeToDestroy <= 0)
		{
			Destroy(gameObject);
		}
	}
}
