/*
 * Tracks the player's objectives and keeps the objectives panel and "current objective" label in
 * step with them. Awake resets time scale, locks the cursor, zeroes the stat prefs, stores the
 * current level index, then finds the UI and scene objects by name. Every later method relies on
 * those lookups. Other objects drive the list through SendMessage by method name (AddObjective,
 * CompleteObjectiveByName, RemoveObjectiveByName). Add and complete also queue a dialogue on the
 * DialogueText object and spawn an effect at the player. Update rebuilds the list text on Tab or V
 * and slides the panel in while Tab is held or the inventory is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Game
{
	public class game_controller : MonoBehaviour
	{
		public Dialogue CompleteObjectiveDialogue;
		public GameObject CompleteObjectiveEffect;
		public Dialogue AddObjectiveDialogue;
		public GameObject AddObjectiveEffect;

		public List<Objective> ObjectivesList;

		RectTransform objectivesForm;
		Text objectivesListText;
		Text currentObjective;

		GameObject inventoryGUI;

		GameObject dialogue_manager_go;
		GameObject player;

		void Awake()
		{
			// Time scale init
			Time.timeScale = 1;

			// Mouse settings
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;

			// Player Prefs
			PlayerPrefs.SetInt("Points", 0);
			PlayerPrefs.SetInt("MaxHealth", 0);
			PlayerPrefs.SetInt("MovingSpeed", 0);
			PlayerPrefs.SetInt("WeaponDamage", 0);
			PlayerPrefs.SetInt("Level", Application.loadedLevel);

			// Stat
			PlayerPrefs.SetInt("Zombies", 0);
			PlayerPrefs.SetInt("ZombiesKilled", 0);

			ObjectivesList = new List<Objective>();

			objectivesForm = GameObject.Find("ObjectivesBase").GetComponent<RectTransform>();
			objectivesListText = GameObject.Find("ObjectivesList").GetComponent<Text>();
			currentObjective = GameObject.Find("ObjectiveNew").GetComponent<Text>();
			inventoryGUI = GameObject.Find("InventoryGUI");
			dialogue_manager_go = GameObject.Find("DialogueText");
			player = GameObject.Find("Player");
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.V))
			{
				objectivesListText.text = string.Empty;
				for (int i = 0; i < ObjectivesList.Count; i++)
				{
					// Entries are numbered from 1, so two objectives give "1. A\nDescription:
					// ...\n2. B\nDescription: ...\n".
					objectivesListText.text += (i+1).ToString() + ". " + ObjectivesList[i].Name + "\n" + "Description: " + ObjectivesList[i].Description + "\n";
				}
				// Only an empty list leaves the text empty, which is what triggers the
				// placeholder.
				if (objectivesListText.text == string.Empty) { objectivesListText.text = "You have no objectives now."; }
			}

			// The panel is shown while the inventory is open, or while Tab is held and time is not
			// frozen; it moves 20 units a frame until localPosition.x reaches 0, or -300 when
			// hiding.
			if (inventoryGUI.activeSelf || (Input.GetKey(KeyCode.Tab) && Time.timeScale != 0))
			{
				if (objectivesForm.localPosition.x < 0){objectivesForm.position += new Vector3 (20,0,0);}
			}else{if (objectivesForm.localPosition.x > -300){objectivesForm.position -= new Vector3 (20,0,0);}}
		}

		void AddObjective(Objective objective)
		{
			ObjectivesList.Add(objective);

			// The same Dialogue instance is reused for every addition, so its Text is overwritten
			// each call before it is sent.
			AddObjectiveDialogue.Text = objective.Description;
			dialogue_manager_go.SendMessage("AddDialogue", AddObjectiveDialogue, SendMessageOptions.DontRequireReceiver);

			if(AddObjectiveEffect != null)
			{
				Instantiate(AddObjectiveEffect, player.transform.position, Quaternion.identity);
			}

			// The newest objective, the last in the list, is treated as the current one.
			if (ObjectivesList.Count != 0) { currentObjective.text = "Current objective: " + ObjectivesList[ObjectivesList.Count-1].Name; }
			else { currentObjective.text = "There's no current objective"; }
		}

		void RemoveObjective(Objective objective)
		{
			ObjectivesList.Remove(objective);

			if (ObjectivesList.Count != 0) { currentObjective.text = "Current objective: " + ObjectivesList[ObjectivesList.Count-1].Name; }
			else { currentObjective.text = "There's no current objective"; }
		}

		void RemoveObjectiveByName(string name)
		{
			for(int i = 0 ; i < ObjectivesList.Count; i++)
			{
				// Only the first objective with this name is removed.
				if (ObjectivesList[i].Name == name)
				{
					RemoveObjective(ObjectivesList[i]);
					break;
				}
			}
		}

		void CompleteObjectiveByName(string name)
		{
			for(int i = 0 ; i < ObjectivesList.Count; i++)
			{
				if (ObjectivesList[i].Name == name)
				{
					// The name is copied before RemoveObjective, so the dialogue still has it
					// after the entry leaves the list.
					CompleteObjectiveDialogue.Text = ObjectivesList[i].Name;
					RemoveObjective(ObjectivesList[i]);

					if(CompleteObjectiveEffect != null)
					{
						Instantiate(CompleteObjectiveEffect, player.transform.position, Quaternion.identity);
					}

					dialogue_manager_go.SendMessage("AddDialogue", CompleteObjectiveDialogue, SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
		}
	}
}
