/*
 * Tests the level scripts on the example's level scene, scene index 2 as given to the base
 * constructor. Each test drives the scene with command lines in the example's syntax (hover, key,
 * click, send, wait, pref) or with direct SendMessage calls and component edits. It then reads
 * back texts, object counts, transforms, PlayerPrefs and what a Messages receiver on the Player
 * logged. A wait is counted in 0.02-second frames, so timed behaviour is checked once just before
 * and once just after its deadline.
 */
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	public LevelTests() : base(2) { }

	/// <summary>
	/// Receives what the player controller, not in this part, would.
	/// </summary>
	class Messages : MonoBehaviour
	{
		/// <summary>
		/// Each received message appends its name, any argument and a semicolon, so one string
		/// records both which calls came and in what order.
		/// </summary>
		public string Got = "";
		void AddHealth(int amount) { Got += "AddHealth " + amount + ";"; }
		void UpMaxHealth() { Got += "UpMaxHealth;"; }
		void UpMovingSpeed() { Got += "UpMovingSpeed;"; }
		void UpWeaponDamage() { Got += "UpWeaponDamage;"; }
		void TakeWeapon(string name) { Got += "TakeWeapon " + name + ";"; }
	}

	static game_inventory Inventory { get { return Find("Player").GetComponent<game_inventory>(); } }
	/// <summary>
	/// The level's dialogue panel sits at y -200 while a dialogue is shown and at -500 once hidden,
	/// as the dialogue tests assert.
	/// </summary>
	static float PanelY { get { return Find("Dialogue").transform.position.y; } }
	static bool Enabled(string button) { return Find(button).GetComponent<Button>().enabled; }

	/// <summary>
	/// True when no two children of the inventory grid share a localPosition, that is, when every
	/// icon has a cell of its own.
	/// </summary>
	static bool IconsApart()
	{
		Transform grid = Find("InventoryBase").transform;
		return Enumerable.Range(0, grid.childCount).Select(k => grid.GetChild(k).localPosition).Distinct().Count() == grid.childCount;
	}

	static void Take(params string[] pickups)
	{
		// Hover and E are separate lines, so each gets its own frame: OnMouseEnter is sent during
		// the first, and E is down during the second.
		foreach (string pickup in pickups) { Do("hover " + pickup, "key E"); }
	}

	static void Say(string author, float duration)
	{
		// Sent straight to the manager's object, outside any frame, so several calls queue their
		// dialogues before the next Update.
		Find("DialogueText").SendMessage("AddDialogue", new Dialogue { Author = author, Text = "Hello", Duration = duration });
	}

	[Fact]
	public void StartOfARunResetsItsPrefsAndStoresTheLevel()
	{
		// These prefs are set before scene 4 loads, to show that starting a level clears them and
		// stores the level's index under Level.
		PlayerPrefs.SetInt("Points", 5);
		PlayerPrefs.SetInt("Zombies", 7);
		PlayerPrefs.SetInt("MaxHealth", 3);
		Host.Load(4);
		Assert.Equal(0, PlayerPrefs.GetInt("Points"));
		Assert.Equal(0, PlayerPrefs.GetInt("Zombies"));
		Assert.Equal(0, PlayerPrefs.GetInt("MaxHealth"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
	}

	[Fact]
	public void ObjectivesKeepTheListAndTheCurrentObjective()
	{
		// Send turns each "name|description" argument into an Objective. The current objective is
		// the last one added, while the dialogue still shows the first, since dialogues are shown
		// in turn.
		Do("send Game Controller: AddObjective Destroy the SAM Site|Use the dynamite",
			"send Game Controller: AddObjective Set marker for helicopter|Use the smoke grenade");
		Assert.Equal("Current objective: Set marker for helicopter", Text("ObjectiveNew"));
		Assert.Equal("New objective:\nUse the dynamite", Text("DialogueText"));
		// Each AddObjective clones the effect template once.
		Assert.Equal(2, Count("Objective Effect(Clone)"));
		Do("key Tab");
		Assert.Equal("1. Destroy the SAM Site\nDescription: Use the dynamite\n2. Set marker for helicopter\nDescription: Use the smoke grenade\n", Text("ObjectivesList"));
		// The two "New objective" dialogues last 3 s each, so after 6 s the completion dialogue is
		// the one on screen.
		Do("send Game Controller: CompleteObjectiveByName Destroy the SAM Site", "wait 6");
		Assert.Equal("Objective complete:\nDestroy the SAM Site", Text("DialogueText"));
		Do("send Game Controller: RemoveObjectiveByName Set marker for helicopter", "key V");
		Assert.Equal("There's no current objective", Text("ObjectiveNew"));
		Assert.Equal("You have no objectives now.", Text("ObjectivesList"));
	}

	[Fact]
	public void ObjectivesPanelSlidesOutWhileTabIsHeldOrTheInventoryIsOpen()
	{
		Transform panel = Find("ObjectivesBase").transform;
		// A held key stays in Host.Held across frames. 0.5 s is 25 frames, enough for the panel to
		// slide the 300 units from -300 to 0.
		Do("hold Tab", "wait 0.5");
		Assert.Equal(0, panel.localPosition.x);
		Do("release Tab", "wait 0.5");
		Assert.Equal(-300, panel.localPosition.x);
		Do("key I", "wait 0.5");
		Assert.Equal(0, panel.localPosition.x);
	}

	[Fact]
	public void DialoguesAreShownInTurnForTheirDurationThenHidden()
	{
		// Both dialogues last 1 s. One frame shows the first, and 1.1 s (55 frames) passes its
		// end, so the second then takes its place.
		Say("Pilot", 1);
		Say("Sergeant", 1);
		Do("wait 0.02");
		Assert.Equal("Pilot:\nHello", Text("DialogueText"));
		Assert.Equal(-200, PanelY);
		Do("wait 1.1");
		Assert.Equal("Sergeant:\nHello", Text("DialogueText"));
		// One sound clone per dialogue shown, two in all.
		Assert.Equal(2, Count("Dialogue Sound(Clone)"));
		Do("wait 1.1");
		Assert.Equal(-500, PanelY);
	}

	[Fact]
	public void EachDialogueIsShownOnceAndObjectiveOnesPlayNoSound()
	{
		// Dialogues by "New objective" and "Objective complete" are hidden after their time like
		// the others, but clone no sound.
		Say("New objective", 1);
		Do("wait 1.2");
		Assert.Equal(-500, PanelY);
		Say("Objective complete", 1);
		Do("wait 1.1");
		Assert.Equal(-500, PanelY);
		Assert.Equal(0, Count("Dialogue Sound(Clone)"));
	}

	[Fact]
	public void APickupGlowsAndIsTakenWithE()
	{
		// The pickup's glow is the material of its Effect child. After 2 s its alpha is still
		// changing and stays within 0.2 to 0.7.
		Material glow = Find("Healthkit").transform.FindChild("Effect").GetComponent<Renderer>().material;
		Do("wait 2");
		float alpha = glow.color.a;
		Do("wait 0.1");
		Assert.NotEqual(alpha, glow.color.a);
		Assert.InRange(glow.color.a, 0.2f, 0.7f);
		Do("hover Healthkit");
		Assert.Equal("Press E to take \"Healthkit\".", Text("UseText"));
		Do("key E");
		Assert.True(Inventory.HaveObjectInInventory("Healthkit"));
		// The taken pickup leaves the scene, and the prompt is cleared.
		Assert.Equal(0, Count("Healthkit"));
		Assert.Equal("", Text("UseText"));
	}

	[Fact]
	public void APickupOutOfReachIsNotTaken()
	{
		// From (0, 1, -3) the Healthkit at (-1, 1, 0) is √10 ≈ 3.16 away, and neither the prompt
		// nor the take happens.
		Find("Player").transform.position = new Vector3(0, 1, -3);
		Take("Healthkit");
		Assert.Equal("", Text("UseText"));
		Assert.False(Inventory.HaveObjectInInventory("Healthkit"));
	}

	[Fact]
	public void AWeaponPickupGoesToThePlayerNotTheInventory()
	{
		// Messages on the Player stands in for the receiver of TakeWeapon.
		Messages player = Find("Player").AddComponent<Messages>();
		Find("Dynamite").GetComponent<game_takableObject>().IsWeapon = true;
		Take("Dynamite");
		Assert.Equal("TakeWeapon Dynamite;", player.Got);
		Assert.False(Inventory.HaveObjectInInventory("Dynamite"));
	}

	[Fact]
	public void TheInventoryOpensShowsAnItemDropsItAndCloses()
	{
		Take("Healthkit", "Dynamite", "Smoke Grenade");
		Assert.False(Find("InventoryGUI").activeSelf);
		// The key and the click run in successive frames, so the icon exists when it is clicked.
		Do("key I", "click InventoryBase/0");
		Assert.True(Find("InventoryGUI").activeSelf);
		Assert.True(Cursor.visible);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.Equal("Healthkit", Text("ControlsText"));
		Assert.Equal("Healthkit", Find("ControlsImage").GetComponent<Image>().sprite.name);
		Assert.True(Enabled("UseButton") && Enabled("DropButton"));
		Do("click DropButton");
		Assert.False(Inventory.HaveObjectInInventory("Healthkit"));
		// Of three icons, two remain after the drop.
		Assert.Equal(2, Find("InventoryBase").transform.childCount);
		// An icon added after a drop, or after a use and a drop, takes a free cell.
		Do("send Player: AddObjectByName Healthkit");
		Assert.True(IconsApart());
		// Use, then drop, then add: the new icon must still land in a cell that no other icon
		// holds.
		Do("click InventoryBase/0", "click UseButton", "click InventoryBase/0", "click DropButton", "send Player: AddObjectByName Dynamite");
		Assert.True(IconsApart());
		Do("click InventoryBase/0", "key I");
		Assert.False(Find("InventoryGUI").activeSelf);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.Equal("No object", Text("ControlsText"));
	}

	[Fact]
	public void TheGridWrapsAfterMaxObjectsOnXAndTheButtonsFollowTheItem()
	{
		// The flags are changed on the templates before taking, so the copies carry them. With two
		// icons per row, the second icon sits at x -70 in the first row, and the third wraps to x
		// -110, 40 lower.
		Inventory.MaxObjectsOnX = 2;
		Inventory.AllObjects[1].Droppable = false;
		Inventory.AllObjects[2].Usable = false;
		Take("Dynamite", "Healthkit", "Smoke Grenade");
		Do("key I");
		Assert.Equal(new Vector3(-70, 70, 0), Find("InventoryBase/1").transform.localPosition);
		Assert.Equal(new Vector3(-110, 30, 0), Find("InventoryBase/2").transform.localPosition);
		Do("click InventoryBase/1");
		Assert.True(Enabled("UseButton"));
		Assert.False(Enabled("DropButton"));
		Do("click InventoryBase/2");
		Assert.False(Enabled("UseButton"));
		Assert.True(Enabled("DropButton"));
		// After a drop the next cell is found in any row, not only the first few.
		for (int k = 0; k < 9; k++) { Do("send Player: AddObjectByName Dynamite"); }
		Do("click InventoryBase/0", "click DropButton", "send Player: AddObjectByName Dynamite");
		Assert.True(IconsApart());
	}

	[Fact]
	public void DynamiteIsPlacedAndExplodesWithItsTarget()
	{
		Take("Dynamite");
		// The charge is placed at the Player's x and z, with the Player at (0, 1, 0), and at
		// height 0.1.
		Do("key I", "click InventoryBase/0", "click UseButton");
		Assert.False(Inventory.HaveObjectInInventory("Dynamite"));
		Assert.Equal(new Vector3(0, 0.1f, 0), Find("Dynamite(Clone)").transform.position);
		// Send resolves "SAM Site" to that object. The charge is still there at 4.8 s and has gone
		// at 5.0 s, together with its target, leaving one explosion.
		Do("send Dynamite(Clone): SetObjectToDestroy SAM Site", "wait 4.8");
		Assert.Equal(1, Count("Dynamite(Clone)"));
		Do("wait 0.2");
		Assert.Equal(0, Count("Dynamite(Clone)"));
		Assert.Equal(0, Count("SAM Site"));
		Assert.Equal(1, Count("Explosion(Clone)"));
	}

	[Fact]
	public void SmokeGrenadeInsideTheFreeZoneSetsTheMarker()
	{
		Take("Smoke Grenade");
		// "enter FreeZone" sends OnTriggerEnter with the Player's collider, so the zone reports
		// the Player inside. Using the grenade then replaces the marker objective with the next
		// one.
		Do("send Game Controller: AddObjective Set marker for helicopter|Use the smoke grenade",
			"enter FreeZone", "key I", "click InventoryBase/0", "click UseButton");
		Assert.Equal(1, Count("Smoke Grenade(Clone)"));
		Assert.False(Inventory.HaveObjectInInventory("Smoke Grenade"));
		Assert.Equal("Current objective: Move to the safe area", Text("ObjectiveNew"));
	}

	[Fact]
	public void SmokeGrenadeOutsideTheZoneOrBeforeTheSamSiteOnlyNotesWhy()
	{
		Take("Smoke Grenade");
		// The captured console output is checked at the end so that neither refusal logs a missing
		// EventObject.
		string log = Output(() => Do("key I", "click InventoryBase/0", "click UseButton"));
		Assert.Equal("Note:\nYou should destroy the SAM Site before placing marker for helicopter!", Text("DialogueText"));
		// The 3 s waits let each note expire. Entering and then leaving the zone leaves the Player
		// outside it again.
		Do("wait 3", "send Game Controller: AddObjective Set marker for helicopter|Use the smoke grenade", "enter FreeZone", "leave FreeZone", "wait 3");
		log += Output(() => Do("click InventoryBase/0", "click UseButton"));
		Assert.Equal("Note:\nYou should be in free for helicopter landing zone for placing marker!", Text("DialogueText"));
		Assert.True(Inventory.HaveObjectInInventory("Smoke Grenade"));
		Assert.Equal(0, Count("Smoke Grenade(Clone)"));
		Assert.DoesNotContain("No EventObject", log);
	}

	[Fact]
	public void HealthkitHealsFifteenAndIsUsedUp()
	{
		Messages player = Find("Player").AddComponent<Messages>();
		Take("Healthkit");
		Do("key I", "click InventoryBase/0", "click UseButton");
		Assert.Equal("AddHealth 15;", player.Got);
		Assert.False(Inventory.HaveObjectInInventory("Healthkit"));
	}

	[Fact]
	public void SkillUpSpendsPointsOnTheThreeStats()
	{
		Messages player = Find("Player").AddComponent<Messages>();
		// "3" has no dot, so it is stored with SetInt.
		Do("pref Points 3");
		Assert.Equal("3", Text("Points"));
		Do("click Plus 1", "click Plus 2", "click Plus 3");
		Assert.Equal("0", Text("Points"));
		Assert.Equal(1, PlayerPrefs.GetInt("MovingSpeed"));
		Assert.Equal("UpMaxHealth;UpMovingSpeed;UpWeaponDamage;", player.Got);
		// One point in WeaponDamage gives its bar a size of 19 by 19, compared as text.
		Assert.Equal(new Vector2(19, 19).ToString(), ((RectTransform)Find("WeaponDamage").transform).sizeDelta.ToString());
	}

	[Fact]
	public void SkillUpNeedsAPointAndStopsAtTen()
	{
		// With no points, the click changes nothing.
		Do("click Plus 1");
		Assert.Equal(0, PlayerPrefs.GetInt("MaxHealth"));
		// At 10, MaxHealth is capped: the point is kept, and the bar is 190 wide.
		Do("pref MaxHealth 10", "pref Points 1", "click Plus 1");
		Assert.Equal(10, PlayerPrefs.GetInt("MaxHealth"));
		Assert.Equal(1, PlayerPrefs.GetInt("Points"));
		Assert.Equal(190, ((RectTransform)Find("MaxHealth").transform).sizeDelta.x);
	}

	[Fact]
	public void TheSpawnerSpawnsAtOnceOnCAndP()
	{
		// C is held while P is down in the next frame, and the zombie appears at once at the
		// spawner's position.
		Do("hold C", "key P");
		Assert.Equal(Find("Spawner").transform.position, Find("Zombie(Clone)").transform.position);
	}

	[Fact]
	public void TheSpawnerFollowsTheModifierItsCapAndVisibility()
	{
		// "2.0" contains a dot, so it is stored as a float. The scene is reloaded so that the
		// spawner starts with it, and one frame runs its Start.
		Do("pref ZombiesModifier 2.0");
		Host.Load(2);
		Do("wait 0.02");
		game_spawner spawner = Find("Spawner").GetComponent<game_spawner>();
		Assert.Equal(80, spawner.MaxZombies);
		Assert.Equal(5f, spawner.Timer);
		// While the spawner is visible, nothing spawns, even over two 5-second timer periods.
		Find("Spawner").GetComponent<Renderer>().isVisible = true;
		Do("wait 10.1");
		Assert.Equal(0, Count("Zombie(Clone)"));
		Find("Spawner").GetComponent<Renderer>().isVisible = false;
		Do("wait 0.02", "pref Zombies 80", "wait 5");
		Assert.Equal(1, Count("Zombie(Clone)"));
		Do("wait 45");
		Assert.Equal(85, spawner.MaxZombies);
	}

	[Fact]
	public void TheDoorOpensOnceToItsTarget()
	{
		// Before Open the door stays at its built position.
		Do("wait 0.5");
		Assert.Equal(new Vector3(5, 0, 5), Find("Door").transform.position);
		// At 45 degrees a second, the 90-degree turn takes 2 s. A second Open after that neither
		// moves the door again nor plays the sound again.
		Do("send Door: Open", "wait 2", "send Door: Open");
		Assert.Equal(new Vector3(5, 0, 6), Find("Door").transform.position);
		Assert.Equal(new Vector3(0, 90, 0), Find("Door").transform.eulerAngles);
		Assert.Equal(1, Find("Door").GetComponent<AudioSource>().timesPlayed);

		// A negative offset ends below 0, where the angles read back wrapped.
		var backDoor = new GameObject("Back Door").AddComponent<object_door>();
		backDoor.Speed = 45;
		backDoor.NewEulerAngles = new Vector3(0, -90, 0);
		Do("wait 0.02", "send Back Door: Open", "wait 3");
		Assert.Equal(new Vector3(0, 270, 0), Find("Back Door").transform.eulerAngles);
	}

	[Fact]
	public void ADestroyableIsReplacedAtZeroHealth()
	{
		// Two hits of 50 bring the health to zero, and the ruins are cloned at the site's
		// position.
		Do("send SAM Site: TakeDamage 50");
		Assert.Equal(50, Find("SAM Site").GetComponent<object_destroyable>().Health);
		Do("send SAM Site: TakeDamage 50");
		Assert.Equal(0, Count("SAM Site"));
		Assert.Equal(new Vector3(10, 0, 10), Find("SAM Site Ruins(Clone)").transform.position);
	}

	[Fact]
	public void TheTimerDestructorDestroysItsObjectAfterItsTime()
	{
		// The object is made without Awake. It is still there at 1.4 s and gone at 1.6 s.
		new GameObject("Flash", typeof(game_timerDestructor));
		Do("wait 1.4");
		Assert.Equal(1, Count("Flash"));
		Do("wait 0.2");
		Assert.Equal(0, Count("Flash"));
	}
}
