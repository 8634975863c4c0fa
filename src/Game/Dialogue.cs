using UnityEngine;

namespace Game
{
	/// <summary>
	/// One pop-up for gui_dialoguemanager: who speaks, what is said, the avatar, and how many
	/// seconds it stays on screen.
	/// </summary>
	[System.Serializable]
	public class Dialogue
	{
		public string Author;
		public string Text;
		public Sprite Avatar;
		public float Duration;
	}
}
