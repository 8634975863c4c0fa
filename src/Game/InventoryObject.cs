using UnityEngine;

namespace Game
{
	/// <summary>
	/// An inventory item. The inspector's AllObjects hold the templates; each item taken is a copy
	/// with its own Id and icon (ThisObject).
	/// </summary>
	[System.Serializable]
	public class InventoryObject
	{
		public string Name;
		public int Id;
		public GameObject ThisObject;
		public Sprite Picture;
		public bool Droppable;
		public bool Usable;

		public InventoryObject()
		{
		}

		public InventoryObject(InventoryObject template)
		{
			Name = template.Name;
			Picture = template.Picture;
			Droppable = template.Droppable;
			Usable = template.Usable;
		}
	}
}
