/*
 * Counts down TimeToExlode seconds after spawning, then spawns the Explosion prefab, destroys
 * ObjectToDestroy if one was set, and removes itself.
 */
using UnityEngine;

public class game_dynamite : MonoBehaviour
{
	public GameObject Explosion;
	public GameObject ObjectToDestroy;
	public float TimeToExlode = 5f;

	void SetObjectToDestroy(GameObject obj)
	{
		ObjectToDestroy = obj;
	}

	void Update()
	{
		TimeToExlode -= Time.deltaTime;

		if (TimeToExlode <= 0)
		{
			Instantiate(Explosion, transform.position, Quaternion.identity);

			if (ObjectToDestroy != null)
			{
				Destroy(ObjectToDestroy);
			}
			Destroy(gameObject);
		}
	}
}
