/*
 * Holds the actions run when the player uses an inventory item; game_inventory binds
 * DynamiteEvent, SmokeEvent and HealthkitEvent to its Use button by item name. The dynamite and
 * smoke events find their prefab in EventsObjects by GameObject name, spawn it just below the
 * player and tell the player object to drop the item through RemoveObjectByName. The smoke grenade
 * also depends on the objective list and the player standing in the free zone, and advances
 * objectives through the game controller.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	public class game_eventlist : MonoBehaviour
	{
		public List<GameObject> EventsObjects;
		public Dialogue IconDialogueNote;

		GameObject player, dialogue_go;
		game_controller gc;

		void Awake()
		{
			player = GameObject.Find("Player");
			gc = GameObject.Find("Game Controller").GetComponent<game_controller>();
			dialogue_go = GameObject.Find("DialogueText");
		}

		public void DynamiteEvent()
		{
			Debug.Log("DynamiteEvent started!");
			foreach (var item in EventsObjects)
			{
				if (item.name == "Dynamite")
				{
					// The 0.9 downward offset places the prefab near the player's feet rather than
					// at the body's centre.
					Instantiate(item, player.transform.position - new Vector3(0,0.9f,0), Quaternion.identity);
					player.SendMessage("RemoveObjectByName", "Dynamite", SendMessageOptions.DontRequireReceiver);
					return;
				}
			}

			Debug.LogWarning("No EventObject for DynamiteEvent!");
		}

		public void SmokeEvent()
		{
			Debug.Log("SmokeEvent started!");
			foreach (var item in EventsObjects)
			{
				if (item.name == "Smoke Grenade")
				{
					// Requires exactly one objective, and it must be named "Set marker for
					// helicopter"; otherwise the note about the SAM Site is shown.
					if (gc.ObjectivesList.Count > 0 && gc.ObjectivesList.Count < 2 && gc.ObjectivesList[0].Name == "Set marker for helicopter")
					{
						if (GameObject.Find("FreeZone").GetComponent<object_freezone>().IsPlayerIn)
						{
							Instantiate(item, player.transform.position - new Vector3(0,0.9f,0), Quaternion.identity);
							
							player.SendMessage("RemoveObjectByName", "Smoke Grenade", SendMessageOptions.DontRequireReceiver);
							// Completing before adding makes the new objective the last entry, so
							// it becomes the current one.
							gc.SendMessage("CompleteObjectiveByName", "Set marker for helicopter", SendMessageOptions.DontRequireReceiver);
							gc.SendMessage("AddObjective", new Objective("Move to the safe area", "Go back to the safe area (10-15 steps back) and wait helicopter"), SendMessageOptions.DontRequireReceiver);
							return;
						}
						else //No free zone
						{
							IconDialogueNote.Author = "Note";
							IconDialogueNote.Text = "You should be in free for helicopter landing zone for placing marker!";
							dialogue_go.SendMessage("AddDialogue", IconDialogueNote, SendMessageOptions.DontRequireReceiver);
						}
					}
					else
					{
						IconDialogueNote.Author = "Note";
						IconDialogueNote.Text = "You should destroy the SAM Site before placing marker for helicopter!";
						dialogue_go.SendMessage("AddDialogue", IconDialogueNote, SendMessageOptions.DontRequireReceiver);
					}
					// Both note branches end here, so the warning below is logged only when no
					// prefab is named "Smoke Grenade".
					return;
				}
			}

			Debug.LogWarning("No EventObject for SmokeEvent or smth!");
		}

		public void HealthkitEvent()
		{
			Debug.Log("HealthEvent started!");
			// A healthkit needs no prefab; it sends 15 health and removes the item.
			player.SendMessage("AddHealth", 15, SendMessageOptions.DontRequireReceiver);
			player.SendMessage("RemoveObjectByName", "Healthkit", SendMessageOptions.DontRequireReceiver);
		}
	}
}
