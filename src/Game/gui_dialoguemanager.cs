using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Game
{
	/// <summary>
	/// Queues dialogue pop-ups and shows each one for its Duration; when idle the panel is parked
	/// at y = -500.
	/// </summary>
	public class gui_dialoguemanager : MonoBehaviour
	{
		Text dialogueText;
		Image dialogueAvatar;
		RectTransform dialogueBase;
		Vector3 basePosition;

		public List<Dialogue> Dialogues;
		public Sprite BaseAvatar;
		public GameObject NewDialogueSnd;

		float timerToNext;
		int dialogueIndex;
		Transform player;

		void Start()
		{
			Dialogues = new List<Dialogue>();
			dialogueText = GetComponent<Text>();
			dialogueBase = transform.parent.GetComponent<RectTransform>();
			dialogueAvatar = dialogueBase.transform.FindChild("DialogueAvatar").GetComponent<Image>();
			basePosition = dialogueBase.position;
			dialogueBase.position = new Vector3(0, -500, 0);
			player = GameObject.Find("Player").transform;
		}

		/// <summary>
		/// dialogueIndex points at the entry on screen; the next one is shown only after its timer
		/// runs out.
		/// </summary>
		void Update()
		{
			// Try to read
			if (dialogueIndex < Dialogues.Count - 1)
			{
				// If time is passed and is try to read then...
				if (timerToNext <= 0f)
				{
					dialogueIndex++;
					timerToNext = Dialogues[dialogueIndex].Duration;
					dialogueText.text = Dialogues[dialogueIndex].Author + ":\n" + Dialogues[dialogueIndex].Text;
					if (Dialogues[dialogueIndex].Avatar == null) { dialogueAvatar.sprite = BaseAvatar; }
					else { dialogueAvatar.sprite = Dialogues[dialogueIndex].Avatar; }


					// Objective pop-ups play no extra sound, since the objective effects are
					// spawned separately.
					if (Dialogues[dialogueIndex].Author != "New objective" && Dialogues[dialogueIndex].Author != "Objective complete")
					{
						Instantiate(NewDialogueSnd, player.position, Quaternion.identity);
					}
				}
			}
			else // If it is last, hide
			{
				if (timerToNext <= 0f)
				{ dialogueBase.position = new Vector3(0, -500, 0); }
			}

			// Timer
			if (timerToNext > 0f) { timerToNext -= Time.deltaTime; }
		}

		void AddDialogue(Dialogue dialogue)
		{
			// If we hidden, show
			if (dialogueBase.position != basePosition)
			{
				dialogueBase.position = basePosition;
				// The entry shown at once is the one about to be queued, so Update does not show it again.
				dialogueIndex = Dialogues.Count;
			
				timerToNext = dialogue.Duration;
				dialogueText.text = dialogue.Author + ":\n" + dialogue.Text;
				if (dialogue.Avatar == null) { dialogueAvatar.sprite = BaseAvatar; }
				else { dialogueAvatar.sprite = dialogue.Avatar; }

				if (dialogue.Author != "New objective" && dialogue.Author != "Objective complete")
				{
					Instantiate(NewDialogueSnd, player.position, Quaternion.identity);
				}
			}

			// Always queued; one shown right away is already the entry that dialogueIndex points at.
			Dialogues.Add(dialogue);
		}
	}
}
