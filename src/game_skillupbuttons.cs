/*
 * Drives one element of the skill-up screen from PlayerPrefs, choosing its role by its GameObject
 * name. A name containing "Points" shows the unspent points as text. Buttons named "Plus 1", "Plus
 * 2" or "Plus 3" spend a point to raise MaxHealth, MovingSpeed or WeaponDamage, up to 10, and
 * notify the Player. Any other name is a bar whose width follows the pref with that exact name.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class game_skillupbuttons : MonoBehaviour
{
	public string ButtonName;
	Button ThisButton;
	/// <summary>
	/// Only isText gets an initial value of true; isButton starts false unless set in the
	/// inspector.
	/// </summary>
	public bool isButton, isText = true;
	Text _text;
	RectTransform _rect;

	void Awake()
	{
		// The GameObject's name replaces any inspector value, since all behaviour is keyed on it.
		ButtonName = gameObject.name;
		if (isText)
		{
			_text = GetComponent<Text>();
		}
		else
		{
			_rect = GetComponent<RectTransform>();
		}
	}

	void Start()
	{
		if (isButton)
		{
			ThisButton = GetComponent<Button>();
			ThisButton.onClick.AddListener(()=>ButtonWorker());
		}
	}

	void Update()
	{
		if (ButtonName.Contains("Points"))
		{
			if (isText)
			{
				_text.text = Convert.ToString(PlayerPrefs.GetInt("Points"));
			}
		}
		else if (!ButtonName.Contains("Points") && !ButtonName.Contains("Plus"))
		{
			// Each level adds 19 units of width, so a level of 4 draws a bar 76 wide and 19 high.
			_rect.sizeDelta = new Vector2(19 * PlayerPrefs.GetInt(ButtonName), 19);
		}
	}

	private void ButtonWorker()
	{
		// A point is spent only when the chosen stat is still below 10.
		if (PlayerPrefs.GetInt("Points") > 0)
		{
			if (ButtonName == "Plus 1" && PlayerPrefs.GetInt("MaxHealth") < 10)
			{
				PlayerPrefs.SetInt("MaxHealth", PlayerPrefs.GetInt("MaxHealth") + 1);
				GameObject.Find("Player").SendMessage("UpMaxHealth", SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 1);
			}
			else if (ButtonName == "Plus 2" && PlayerPrefs.GetInt("MovingSpeed") < 10)
			{
				PlayerPrefs.SetInt("MovingSpeed", PlayerPrefs.GetInt("MovingSpeed") + 1);
				GameObject.Find("Player").SendMessage("UpMovingSpeed", SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 1);
			}
			else if (ButtonName == "Plus 3" && PlayerPrefs.GetInt("WeaponDamage") < 10)
			{
				PlayerPrefs.SetInt("WeaponDamage", PlayerPrefs.GetInt("WeaponDamage") + 1);
				GameObject.Find("Player").SendMessage("UpWeaponDamage", SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - 1);
			}
		}
	}
}
