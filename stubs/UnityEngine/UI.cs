// Stand-in of the Unity engine's UI, so that the game's scripts build and run off Unity. Only what
// the scripts call; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0.196f, 0.196f, 0.196f, 1);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action>();
			public void AddListener(Action call) { calls.Add(call); }
			public void RemoveAllListeners() { calls.Clear(); }
			public void Invoke() { foreach (Action call in calls.ToList()) { call(); } }
		}
	}
}
