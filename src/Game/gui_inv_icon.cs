/*
 * Relays a click on an inventory icon to the Player object as IconEvent, carrying the
 * InventoryObject that game_inventory handed over through AddListener.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	public class gui_inv_icon : MonoBehaviour
	{
		InventoryObject myObject;
		GameObject player;
		Button b;

		void Awake()
		{
			b = GetComponent<Button>();
			player = GameObject.Find("Player");
		}

		void AddListener(InventoryObject value)
		{
			myObject = value;
			b.onClick.AddListener(() => SendIconEvent());
		}

		void SendIconEvent()
		{
			player.SendMessage("IconEvent", myObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
