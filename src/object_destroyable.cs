/*
 * Destroys this object once TakeDamage has lowered Health to zero or below, spawning
 * ReplaceAfterDestroy in its place when one is set.
 */
using UnityEngine;

public class object_destroyable : MonoBehaviour {

	public int Health = 100;
	public GameObject ReplaceAfterDestroy;

	void Start () {
	
	}
	
	void Update () {
		if (Health <= 0) 
		{	
			Destroy(gameObject);

			if (ReplaceAfterDestroy != null)
				Instantiate(ReplaceAfterDestroy,transform.position, transform.rotation);
		}
	}

	void TakeDamage(int damage)
	{
		Health-=damage;
	}
}
