/*
 * Waits TimeToLoad seconds, then loads the scene that follows the current one in the build order.
 */
using UnityEngine;

public class game_loading : MonoBehaviour
{
	public float TimeToLoad = 1;

	void Update()
	{
		if (TimeToLoad > 0)
		{
			TimeToLoad -= Time.deltaTime;
		}
		else
		{
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}
}
