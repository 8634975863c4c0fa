/*
 * Runs the player's inventory window: a grid of icon buttons built from a catalogue of
 * InventoryObject templates, plus Use and Drop buttons for the selected item. Other objects drive
 * it through SendMessage: pickups send AddObjectByName, each icon's gui_inv_icon sends IconEvent,
 * and item events send RemoveObjectByName. Awake finds the UI parts by name and keeps the Drop
 * button's original onClick. It also registers one use event per usable item name, and Start then
 * hides the window. startPosition holds the grid cell for the next icon and is recomputed from the
 * item count on every removal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

namespace Game
{
	public class game_inventory : MonoBehaviour
	{
		public GameObject Icon;
		public InventoryObject[] AllObjects;
		public List<EventObject> EventsForObjects;
		/// <summary>
		/// Icons per row before the next one wraps to a new row.
		/// </summary>
		public int MaxObjectsOnX = 6;
		public List<InventoryObject> ObjectsInInventory;
		public game_eventlist EventList;

		GameObject inventoryGUI;
		Image inventoryBaseImage;
		AudioSource inventorySnd;

		/// <summary>
		/// Column in x and row in y of the cell the next added icon takes.
		/// </summary>
		Vector2 startPosition = Vector2.zero;

		GameObject player;

		/// <summary>
		/// Kept because UnselectObject sets the Drop button's onClick to null; IconEvent puts this
		/// object back before adding a listener.
		/// </summary>
		Button.ButtonClickedEvent dropTempEvent;

		void Awake()
		{
			inventoryGUI = GameObject.Find("InventoryGUI");
			inventoryBaseImage = inventoryGUI.transform.FindChild("InventoryBase").GetComponent<Image>();

			useButton = inventoryGUI.transform.FindChild("InventoryControls").FindChild("UseButton").GetComponent<Button>();
			dropButton = inventoryGUI.transform.FindChild("InventoryControls").FindChild("DropButton").GetComponent<Button>();
			controlsText = inventoryGUI.transform.FindChild("InventoryControls").FindChild("ControlsText").GetComponent<Text>();
			controlsImage = inventoryGUI.transform.FindChild("InventoryControls").FindChild("ControlsImage").GetComponent<Image>();
			baseImage = controlsImage.sprite;

			dropTempEvent = dropButton.onClick;

			player = GameObject.Find("Player");
			inventorySnd = player.transform.FindChild("Sounds").FindChild("Inventory").GetComponent<AudioSource>();

			EventList = GameObject.Find("Game Controller").GetComponent<game_eventlist>();


			// Add events to objects
			// Dynamite
			Button.ButtonClickedEvent dynamiteEvent = new Button.ButtonClickedEvent();
			// Each lambda calls through EventList, so the matching event runs when the Use button
			// is clicked with that item selected.
			dynamiteEvent.AddListener(() => EventList.DynamiteEvent());
			EventsForObjects.Add(new EventObject("Dynamite", dynamiteEvent));

			// Healthkit
			Button.ButtonClickedEvent healthkitEvent = new Button.ButtonClickedEvent();
			healthkitEvent.AddListener(() => EventList.HealthkitEvent());
			EventsForObjects.Add(new EventObject("Healthkit", healthkitEvent));

			// Smoke Grenade
			Button.ButtonClickedEvent smokeEvent = new Button.ButtonClickedEvent();
			smokeEvent.AddListener(() => EventList.SmokeEvent());
			EventsForObjects.Add(new EventObject("Smoke Grenade", smokeEvent));
		}

		void Start()
		{
			inventoryGUI.SetActive(false);
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.I)) { OpenInventory(); }
		}

		// WORKER METHODS

		void OpenInventory()
		{
			// Closing the window clears the selection, so it reopens with no item chosen.
			if (inventoryGUI.activeSelf) { UnselectObject(); }
			inventoryGUI.SetActive(!inventoryGUI.activeSelf);
			// The cursor is free while the inventory is open, so that its icons can be clicked.
			Cursor.visible = inventoryGUI.activeSelf;
			Cursor.lockState = inventoryGUI.activeSelf ? CursorLockMode.None : CursorLockMode.Locked;
			inventorySnd.Play();
		}

		InventoryObject GetObjectByName(string name)
		{
			// Wraps the catalogue template in a new InventoryObject so each icon gets its own Id
			// and ThisObject; FirstOrDefault yields null when no name matches.
			return new InventoryObject(AllObjects.FirstOrDefault(x => x.Name == name));
		}

		InventoryObject GetInventoryObjectByName(string name)
		{
			foreach (var item in ObjectsInInventory)
			{
				if (item.Name == name)
				{
					return item;
				}
			}
			return null;
		}

		InventoryObject GetInventoryObjectById(int id)
		{
			foreach (var item in ObjectsInInventory)
			{
				if (item.Id == id)
				{
					return item;
				}
			}
			return null;
		}

		public bool HaveObjectInInventory(string name)
		{
			foreach (var item in ObjectsInInventory)
			{
				if (item.Name == name)
				{
					return true;
				}
			}
			return false;
		}


		// SETTINGS METHODS
		InventoryObject tempObject;
		Image tempImage;
		/// <summary>
		/// Running counter that only ever increases, so two icons of the same item still get
		/// different Ids.
		/// </summary>
		int id;

		Button useButton;
		Button dropButton;

		Image controlsImage;
		Sprite baseImage;
		Text controlsText;

		void UnselectObject()
		{
			controlsText.text = "No object";
			controlsImage.sprite = baseImage;
			// Setting onClick to null drops whatever handlers the previous selection installed.
			useButton.onClick = null;
			dropButton.onClick = null;
			useButton.enabled = false;
			dropButton.enabled = false;
		}

		void AddObjectByName(string name)
		{
			// Creating object by icon
			tempObject = GetObjectByName(name);
			tempObject.ThisObject = Instantiate(Icon, Vector3.zero, Quaternion.identity);
			tempObject.Id = id; id++;
			// The icon keeps this object and wires its own click to send IconEvent back with it.
			tempObject.ThisObject.SendMessage("AddListener", tempObject, SendMessageOptions.DontRequireReceiver);

			// Cosmetics
			tempImage = tempObject.ThisObject.GetComponent<Image>();
			tempImage.rectTransform.parent = inventoryBaseImage.rectTransform;
			tempImage.sprite = tempObject.Picture;
			tempImage.rectTransform.sizeDelta = new Vector2(40, 40);
			// The cell is offset from the top-left corner of the base image; with a 260 by 200
			// base and cell (2, 1), x is 10 + 80 - 130 = -40 and y is -10 - 40 + 100 = 50.
			tempImage.rectTransform.localPosition = new Vector3(10 + startPosition.x*40 - inventoryBaseImage.rectTransform.sizeDelta.x / 2,
			                                                    -10 + -startPosition.y*40 + inventoryBaseImage.rectTransform.sizeDelta.y / 2, 0);

			// Adding object in list
			ObjectsInInventory.Add(tempObject);

			// Preparing position for next object
			startPosition += new Vector2(1,0);
			// With MaxObjectsOnX at 6, the sixth item moves x to 6, which wraps to cell (0, 1).
			if (startPosition.x >= MaxObjectsOnX)
			{
				startPosition = new Vector2(0, startPosition.y +1);
			}
		}

		void IconEvent(InventoryObject invObject)
		{
			controlsImage.sprite = invObject.Picture;
			controlsText.text = invObject.Name;

			if (invObject.Droppable)
			{
				dropButton.enabled = true;
				// The stored event is restored, then its listeners are cleared, so only the drop
				// action for this item is bound.
				dropButton.onClick = dropTempEvent;
				dropButton.onClick.RemoveAllListeners();

				// The lambda captures invObject, so Drop acts on the item selected when this ran.
				dropButton.onClick.AddListener(() => DropObject(invObject));
			}
			else
			{
				dropButton.enabled = false;
			}

			if (invObject.Usable)
			{
				useButton.enabled = true;

				// The Use button takes the shared event registered for this name; if no entry
				// matches, onClick is left as it was.
				foreach (var item in EventsForObjects)
				{
					if (item.Name == invObject.Name)
					{
						useButton.onClick = item.UseEvent;
						break;
					}
				}
			}
			else
			{
				useButton.enabled = false;
			}
		}

		void DropObject(InventoryObject obj)
		{
			RemoveObjectBySelf(obj);
			// The icons after a removed one move back a cell, so the next free cell follows from
			// the item count.
			startPosition = new Vector2(ObjectsInInventory.Count, 0);
			// For example, 7 items remaining with 6 per row gives (7, 0), then (1, 1).
			while (startPosition.x >= MaxObjectsOnX)
			{
				startPosition  = new Vector2(startPosition.x - MaxObjectsOnX, startPosition.y + 1);
			}
		}

		void RemoveObjectByName(string name)
		{
			tempObject = GetInventoryObjectByName(name);
			// Working from the end, each icon takes the position of the one before it, and the
			// position it reads has not yet been moved.
			for (int k = ObjectsInInventory.Count - 1; k > ObjectsInInventory.IndexOf(tempObject); k--)
			{
				ObjectsInInventory[k].ThisObject.transform.localPosition = ObjectsInInventory[k - 1].ThisObject.transform.localPosition;
			}
			Destroy(tempObject.ThisObject);
			ObjectsInInventory.Remove(tempObject);
			// Same result as DropObject's loop: 7 items with 6 per row gives (7 % 6, 7 / 6) = (1,
			// 1).
			startPosition = new Vector2(ObjectsInInventory.Count % MaxObjectsOnX, ObjectsInInventory.Count / MaxObjectsOnX);

			UnselectObject();
		}

		void RemoveObjectBySelf(InventoryObject obj)
		{
			// Each icon after this one takes the cell of the one before it, so the icons stay packed.
			for (int k = ObjectsInInventory.Count - 1; k > ObjectsInInventory.IndexOf(obj); k--)
			{
				ObjectsInInventory[k].ThisObject.transform.localPosition = ObjectsInInventory[k - 1].ThisObject.transform.localPosition;
			}
			Destroy(obj.ThisObject);
			ObjectsInInventory.Remove(obj);

			UnselectObject();
		}
	}
}
