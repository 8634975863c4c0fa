// The example's scenes, built in code as the game's scenes would hold them: only the objects,
// names, components and inspector values that the scripts look up or need. Art is blank: a
// Sprite with a name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Game;

public static class Scenes
{
	/// <summary>
	/// Scene 0 is the main menu, odd scenes a loading screen, even scenes from 2 on a level.
	/// </summary>
	public static void Register()
	{
		// Key 0 is the menu, and the loop fills keys 1 to 8: odd keys get the loading builder,
		// even ones the level. Loading an index above 8 finds no builder, and the dictionary
		// throws.
		Host.Scenes[0] = Menu;
		for (int i = 1; i < 9; i += 2)
		{
			Host.Scenes[i] = Loading;
			Host.Scenes[i + 1] = Level;
		}
	}

	/// <summary>
	/// The new object starts as a scene root at the origin. Setting its parent keeps that world
	/// position, so its localPosition becomes minus the parent's position: DialogueText under
	/// Dialogue, at y -200, gets a localPosition y of 200.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) { go.transform.parent = parent.transform; }
		return go;
	}

	static GameObject Ui(string name, GameObject parent, string text, params Type[] components)
	{
		// Putting RectTransform among the types makes GameObject use it as the object's transform.
		GameObject go = Make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
		// An empty string still adds a Text, for fields the scripts fill in. With null, no Text is
		// added.
		if (text != null) { go.AddComponent<Text>().text = text; }
		return go;
	}

	/// <summary>
	/// Values are set right after AddComponent, inside the builder, so they are in place before
	/// Host.Load runs Awake and Start on the built scene.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set) where T : Component
	{
		T c = go.AddComponent<T>();
		set(c);
		return c;
	}

	static void Menu()
	{
		GameObject menu = Ui("Menu", null, null, typeof(menu_scaleRescale));
		foreach (string name in new[] { "New Game", "Continue", "Options", "Exit" })
		{
			Ui(name, menu, name.ToUpper(), typeof(Button), typeof(menu_buttons));
		}
		GameObject settings = Ui("Settings", null, null, typeof(menu_scaleRescale));
		Ui("Caption", settings, "SETTINGS");
		foreach (string name in new[] { "Back", "Language", "Music", "Sound", "Difficulty", "Graphics Level" })
		{
			Ui(name, settings, name == "Language" ? "LANGUAGE: ENGLISH" : name.ToUpper(), typeof(Button), typeof(menu_buttons));
		}
		// Controls starts empty, and gui_translator is given both its strings.
		Add<gui_translator>(Ui("Controls", settings, ""), t => { t.Eng = "E: take, I: inventory, Tab: objectives"; t.Rus = "E: взять, I: инвентарь, Tab: задачи"; });
	}

	static void Loading()
	{
		Make("Loading", null, typeof(game_loading));
	}

	static void Level()
	{
		// Each sprite is shared by an item template.
		Sprite dynamite = new Sprite { name = "Dynamite" }, healthkit = new Sprite { name = "Healthkit" }, smoke = new Sprite { name = "Smoke Grenade" };

		GameObject controller = Make("Game Controller", null);
		Add<game_controller>(controller, c =>
		{
			c.AddObjectiveDialogue = new Dialogue { Author = "New objective", Duration = 3 };
			c.CompleteObjectiveDialogue = new Dialogue { Author = "Objective complete", Duration = 3 };
			// Template takes the object out of the scene roots, so it is never woken and is only
			// copied by Instantiate. Both effects share this one template.
			c.AddObjectiveEffect = Host.Template(Make("Objective Effect", null, typeof(game_timerDestructor)));
			c.CompleteObjectiveEffect = c.AddObjectiveEffect;
		});
		Add<game_eventlist>(controller, e =>
		{
			// The explosion lies outside the charge's tree, so Instantiate finds no clone for it,
			// and a cloned charge keeps referring to this template.
			GameObject explosion = Host.Template(Make("Explosion", null, typeof(game_timerDestructor)));
			GameObject charge = Host.Template(Make("Dynamite", null));
			Add<game_dynamite>(charge, d => d.Explosion = explosion);
			e.EventsObjects = new List<GameObject> { charge, Host.Template(Make("Smoke Grenade", null)) };
			e.IconDialogueNote = new Dialogue { Duration = 3 };
		});

		// The Collider is what the example's enter and leave commands pass with trigger events.
		GameObject player = Make("Player", null, typeof(Collider));
		player.transform.position = new Vector3(0, 1, 0);
		Make("Inventory", Make("Sounds", player), typeof(AudioSource));
		Add<game_inventory>(player, i =>
		{
			i.Icon = Host.Template(Ui("Icon", null, null, typeof(Image), typeof(Button), typeof(gui_inv_icon)));
			// These are templates, and each item taken becomes a copy of one of them. The two
			// lists start empty.
			i.AllObjects = new[] { Item("Dynamite", dynamite), Item("Healthkit", healthkit), Item("Smoke Grenade", smoke) };
			i.EventsForObjects = new List<EventObject>();
			i.ObjectsInInventory = new List<InventoryObject>();
		});

		GameObject objectives = Ui("ObjectivesBase", null, null);
		// -300 is the panel's hidden x, to which it slides back.
		objectives.transform.localPosition = new Vector3(-300, 0, 0);
		Ui("ObjectivesList", objectives, "");
		Ui("ObjectiveNew", null, "There's no current objective");

		GameObject inventory = Ui("InventoryGUI", null, null);
		((RectTransform)Ui("InventoryBase", inventory, null, typeof(Image)).transform).sizeDelta = new Vector2(240, 160);
		GameObject controls = Ui("InventoryControls", inventory, null);
		// Use and Drop stay disabled until an item is selected.
		Ui("UseButton", controls, "Use", typeof(Button)).GetComponent<Button>().enabled = false;
		Ui("DropButton", controls, "Drop", typeof(Button)).GetComponent<Button>().enabled = false;
		Ui("ControlsText", controls, "No object");
		Ui("ControlsImage", controls, null, typeof(Image)).GetComponent<Image>().sprite = new Sprite { name = "No object" };

		GameObject dialogue = Ui("Dialogue", null, null, typeof(Image));
		// y -200 is the panel's shown height.
		dialogue.transform.position = new Vector3(0, -200, 0);
		Add<gui_dialoguemanager>(Ui("DialogueText", dialogue, ""), d =>
		{
			d.BaseAvatar = new Sprite { name = "Avatar" };
			d.NewDialogueSnd = Host.Template(Make("Dialogue Sound", null, typeof(AudioSource), typeof(game_timerDestructor)));
		});
		Ui("DialogueAvatar", dialogue, null, typeof(Image));
		Ui("UseText", null, "");

		Ui("Points", null, "", typeof(game_skillupbuttons));
		foreach (string name in new[] { "Plus 1", "Plus 2", "Plus 3" })
		{
			// Each plus button is the same component as the counter, switched by isButton.
			Ui(name, null, "+", typeof(Button), typeof(game_skillupbuttons)).GetComponent<game_skillupbuttons>().isButton = true;
		}
		foreach (string name in new[] { "MaxHealth", "MovingSpeed", "WeaponDamage" })
		{
			// The bars set isText to false.
			Ui(name, null, null, typeof(Image), typeof(game_skillupbuttons)).GetComponent<game_skillupbuttons>().isText = false;
		}

		// The zone is entered through the host's trigger events, not by distance.
		Make("FreeZone", null, typeof(Collider), typeof(object_freezone)).transform.position = new Vector3(0, 0, 20);
		// Dynamite is 1 unit from the Player's (0, 1, 0), the Healthkit 1 and the smoke grenade
		// 1.5.
		Pickup("Dynamite", new Vector3(1, 1, 0));
		Pickup("Healthkit", new Vector3(-1, 1, 0));
		Pickup("Smoke Grenade", new Vector3(0, 1, 1.5f));

		// The Renderer's isVisible is set by the tests.
		GameObject spawner = Make("Spawner", null, typeof(Renderer));
		spawner.transform.position = new Vector3(30, 0, 30);
		Add<game_spawner>(spawner, s => s.Enemies = new[] { Host.Template(Make("Zombie", null)) });

		GameObject door = Make("Door", null, typeof(AudioSource));
		door.transform.position = new Vector3(5, 0, 5);
		// The door opens by moving 1 along z and turning to 90 degrees about y, at speed 45.
		Add<object_door>(door, d => { d.Speed = 45; d.NewLocalCoords = new Vector3(0, 0, 1); d.NewEulerAngles = new Vector3(0, 90, 0); });

		GameObject samSite = Make("SAM Site", null);
		samSite.transform.position = new Vector3(10, 0, 10);
		Add<object_destroyable>(samSite, d => d.ReplaceAfterDestroy = Host.Template(Make("SAM Site Ruins", null)));
	}

	static InventoryObject Item(string name, Sprite picture)
	{
		// Id and ThisObject stay at their defaults on templates.
		return new InventoryObject { Name = name, Picture = picture, Droppable = true, Usable = true };
	}

	static void Pickup(string name, Vector3 position)
	{
		GameObject pickup = Make(name, null);
		pickup.transform.position = position;
		Make("Effect", pickup, typeof(Renderer));
		// The pickup's Name matches its object's name, and its Effect child carries the glow's
		// Renderer.
		pickup.AddComponent<game_takableObject>().Name = name;
	}
}
