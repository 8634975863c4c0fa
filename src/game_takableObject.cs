/*
 * Makes a world pickup: it pulses the alpha of its Effect renderer and shows a take prompt while
 * the mouse is over it within 2 units. On E it removes itself and sends its Name to the Player as
 * AddObjectByName, or as TakeWeapon when IsWeapon is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_takableObject : MonoBehaviour
{
	public string Name = "Object";
	public bool IsWeapon;
	public Renderer Effect;
	public GameObject DestroyEffect;

	bool direction;
	Text useText;
	Transform player;
	Vector3 position;
	bool canTake;

	void Awake()
	{
		Effect = transform.FindChild("Effect").GetComponent<Renderer>();
		useText = GameObject.Find("UseText").GetComponent<Text>();
		player = GameObject.Find("Player").transform;
        // The position is captured once, so range checks use where the pickup started.
        position = transform.position;
    }

	void Update()
	{
		// Effect
		if (direction)
		{
			// The alpha bounces between about 0.25 and 0.65, moving 0.0115 a frame.
			if (Effect.material.color.a > 0.65f) { direction = false; }
			Effect.material.color += new Color(0,0,0,0.0115f);
		}
		else
		{
			if (Effect.material.color.a < 0.25f) { direction = true; }
			Effect.material.color -= new Color(0,0,0,0.0115f);
		}

		// Using
		if (Input.GetKeyDown(KeyCode.E) && canTake && Vector3.Distance(player.position, position) <= 2f && Time.timeScale > 0)
		{
			Destroy(gameObject);
			if(DestroyEffect != null)
			{
				// Destroy takes effect at the end of the frame, so transform is still usable here.
				Instantiate(DestroyEffect, transform.position, Quaternion.identity);
			}

			if (!IsWeapon) { player.SendMessage("AddObjectByName", Name, SendMessageOptions.DontRequireReceiver); }
			else player.SendMessage("TakeWeapon", Name, SendMessageOptions.DontRequireReceiver);
            
			useText.text = string.Empty;
		}
	}

	void OnMouseEnter()
	{
		// Range is checked here for the prompt and again when E is pressed, since the player may
		// walk away while the cursor stays over the pickup.
		if (Vector3.Distance(player.position, position) <= 2f && Time.timeScale > 0)
		{
			useText.text = "Press E to take \"" + Name + "\".";
			canTake = true;
		}
	}

	void OnMouseExit()
	{
		// While the game is paused, the prompt and canTake are left as they were.
		if (Time.timeScale > 0)
		{
			useText.text = string.Empty;
			canTake = false;
		}
	}
}
