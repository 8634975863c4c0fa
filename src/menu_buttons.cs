/*
 * Runs every button in the main menu and its settings panel from one script, choosing what each
 * instance does by its GameObject's name. Awake and Start store first-run defaults in PlayerPrefs,
 * find the Menu and Settings panels, and write each label in English or Russian from the stored
 * Language value. Clicks go through ButtonWorker. Switching panels is split between two instances
 * that signal each other with SendMessage: Options fades the menu out while Back fades the
 * settings in, and a Back click does the reverse. Update advances those fades once per frame
 * through four flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu_buttons : MonoBehaviour
{

    /// <summary>
    /// Awake overwrites this with the GameObject's name, so any Inspector value is ignored. Every
    /// branch compares against it, so renaming a button object changes what it does.
    /// </summary>
    public string ButtonName;
    public Text ThisText;
    public Button ThisButton;
    /// <summary>
    /// Only Options, Back and Language look these panels up, so other buttons leave them null. That
    /// is fine because only Options and Back set the flags that make Update use them.
    /// </summary>
    private GameObject _settings;
    private GameObject _menu;

    /// <summary>
    /// Update polls these flags. The hide flags fade and grow a panel until it is deactivated, and
    /// the show flags fade a panel's texts back in. Options sets _hideButtonsMenu and Back receives
    /// ShowButtonsSettings; Back sets _hideButtonsSettings and Options receives ShowButtonsMenu.
    /// </summary>
    private bool _hideButtonsSettings;
    private bool _hideButtonsMenu;
    private bool _showButtonsSettings;
    private bool _showButtonsMenu;
    /// <summary>
    /// This is the direction for stepping through graphics levels. It starts upward, flips only at
    /// quality levels 0 and 3, and returns to true on every scene load.
    /// </summary>
    private bool _increase = true;

    void Awake()
    {
        ButtonName = gameObject.name;
        // Back sits inside the settings panel, so its parent is that panel, while the menu is
        // found by name. GameObject.Find returns only active objects, so Menu must be active when
        // this Awake runs.
        if ((ButtonName == "Back") || (ButtonName == "Language"))
        {
            _menu = GameObject.Find("Menu");
            _settings = transform.parent.gameObject;
        }

        if (ButtonName == "Language")
        {
            // A Language value of 0 gives the English caption and any other value gives the
            // Russian one.
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                GameObject.Find("Caption").GetComponent<Text>().text = "SETTINGS";
            }
            else
            {
                GameObject.Find("Caption").GetComponent<Text>().text = "НАСТРОЙКИ";
            }
        }

        if (ButtonName == "Options")
        {
            _menu = transform.parent.gameObject;

            // First-run defaults: music on and ZombiesModifier 2, which the Difficulty label shows
            // as HARD.
            if (!PlayerPrefs.HasKey("Music")) { PlayerPrefs.SetInt("Music", 1); }
            if (!PlayerPrefs.HasKey("ZombiesModifier")) { PlayerPrefs.SetFloat("ZombiesModifier", 2f); }

            // Makes the cursor visible and unlocked so the buttons can be clicked with the mouse.
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            // The settings panel is found while it is still active, because Find skips inactive
            // objects; Start hides it afterwards.
            _settings = GameObject.Find("Settings");
        }

        if (ButtonName == "Continue")
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so Continue stays hidden until a
            // nonzero Level has been saved.
            if (PlayerPrefs.GetInt("Level") == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }

    void Start()
    {
        // The panel is hidden in Start, not Awake, so that every Awake in the scene has already
        // run, including the Find call for Settings and the Back button's own lookups.
        if (ButtonName == "Options")
        {
            _settings.SetActive(false);
        }

        // Text and Button must both be on this same GameObject; the label writes and the click
        // listener below depend on them.
        ThisText = GetComponent<Text>();
        ThisButton = GetComponent<Button>();

        // Every click goes through ButtonWorker, which dispatches on ButtonName.
        ThisButton.onClick.AddListener(() => { ButtonWorker(); });

        // Only a Language value of exactly 1 selects Russian labels. Otherwise labels keep their
        // scene text, except Graphics Level, whose text is built from the engine's quality names.
        if (PlayerPrefs.GetInt("Language") == 1)
        {
            if (ButtonName == "New Game") { ThisText.text = "НОВАЯ ИГРА"; }
            else if (ButtonName == "Continue") { ThisText.text = "ПРОДОЛЖИТЬ ИГРУ"; }
            else if (ButtonName == "Options") { ThisText.text = "НАСТРОЙКИ"; }
            else if (ButtonName == "Exit") { ThisText.text = "ВЫХОД"; }
            else if (ButtonName == "Back") { ThisText.text = "НАЗАД"; }
            else if (ButtonName == "Language") { ThisText.text = "ЯЗЫК: РУССКИЙ"; }
            else if (ButtonName == "Graphics Level") { ThisText.text = "УРОВЕНЬ ГРАФИКИ: " + GraphicsRus().ToUpper(); }
        }
        else if (ButtonName == "Graphics Level") { ThisText.text = "GRAPHICS LEVEL: " + QualitySettings.names[QualitySettings.GetQualityLevel()].ToUpper(); }


        if (ButtonName == "Difficulty")
        {
            if (PlayerPrefs.GetInt("Language") == 1)
            {
                // These are exact float comparisons against the four values ButtonWorker cycles
                // through. A stored value outside them leaves the label unchanged.
                if (PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: ЛЕГКО";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: СРЕДНЕ";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: СЛОЖНО";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: НЕВОЗМОЖНО";
                }
            }
            else
            {
                if (PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
                {
                    ThisText.text = "DIFFICULTY: EASY";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
                {
                    ThisText.text = "DIFFICULTY: NORMAL";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
                {
                    ThisText.text = "DIFFICULTY: HARD";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
                {
                    ThisText.text = "DIFFICULTY: IMPOSSIBLE";
                }
            }

        }

        // A Music value of 0 shows as off, and any other value shows as on.
        if (ButtonName == "Music")
        {
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "МУЗЫКА: ВЫКЛ.";
                }
                else
                {
                    ThisText.text = "MUSIC: OFF";
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "МУЗЫКА: ВКЛ.";
                }
                else
                {
                    ThisText.text = "MUSIC: ON";
                }
            }
        }

        // Sound state is read from the global AudioListener.volume, not PlayerPrefs, so any
        // nonzero volume shows as on.
        if (ButtonName == "Sound")
        {
            if (AudioListener.volume == 0f)
            {
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "ЗВУК: ВЫКЛ.";
                }
                else
                {
                    ThisText.text = "SOUND: OFF";
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "ЗВУК: ВКЛ.";
                }
                else
                {
                    ThisText.text = "SOUND: ON";
                }
            }
        }
    }

    void Update()
    {
        // Holding C and pressing 1, 2, 3 or 4 loads scene 1, 3, 5 or 7 directly. Every active
        // instance of this script runs this check.
        if (Input.GetKey(KeyCode.C))
        {
            if (Input.GetKeyDown(KeyCode.Alpha1)) { Application.LoadLevel(1); }
            else if (Input.GetKeyDown(KeyCode.Alpha2)) { Application.LoadLevel(3); }
            else if (Input.GetKeyDown(KeyCode.Alpha3)) { Application.LoadLevel(5); }
            else if (Input.GetKeyDown(KeyCode.Alpha4)) { Application.LoadLevel(7); }
        }

        // The Back instance runs this fade-out of the settings panel. Each frame the panel grows
        // by 0.02 per axis and each Text child loses 0.04 alpha, so an opaque text reaches zero
        // after about 25 frames.
        if (_hideButtonsSettings == true)
        {
            _settings.transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);

            for (int a = 0; a < _settings.transform.childCount; a++)
            {
                if (_settings.transform.GetChild(a).GetComponent<Text>() != null)
                {
                    _settings.transform.GetChild(a).GetComponent<Text>().color -= new Color(0f, 0f, 0f, 0.04f);

                    // The first Text child at or below zero alpha ends the fade, and break leaves
                    // the loop because the panel has just been deactivated.
                    if (_settings.transform.GetChild(a).GetComponent<Text>().color.a <= 0f)
                    {
                        // Position is reset before hiding. Scale is not reset here; it is set to
                        // 0.2 when the panel is next shown.
                        _settings.transform.localPosition = Vector3.zero;
                        _settings.SetActive(false);
                        _hideButtonsSettings = false;

                        break;
                    }
                }
            }
        }

        // The Options instance runs this fade-out of the menu. Options is a child of the menu, so
        // deactivating the menu also stops this Update until Back reactivates the menu.
        if (_hideButtonsMenu == true)
        {
            _menu.transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);

            for (int a = 0; a < _menu.transform.childCount; a++)
            {
                if (_menu.transform.GetChild(a).GetComponent<Text>() != null)
                {
                    _menu.transform.GetChild(a).GetComponent<Text>().color -= new Color(0f, 0f, 0f, 0.04f);

                    if (_menu.transform.GetChild(a).GetComponent<Text>().color.a <= 0f)
                    {
                        _menu.transform.localPosition = Vector3.zero;
                        _menu.SetActive(false);
                        _hideButtonsMenu = false;
                       
                        break;
                    }
                }
            }
        }

        // Texts gain 0.04 alpha per frame, and the fade stops as soon as the first Text child
        // reaches 1. After a full fade-out that takes about 25 frames.
        if (_showButtonsMenu == true)
        {
            for (int a = 0; a < _menu.transform.childCount; a++)
            {
                if (_menu.transform.GetChild(a).GetComponent<Text>() != null)
                {
                    _menu.transform.GetChild(a).GetComponent<Text>().color += new Color(0f, 0f, 0f, 0.04f);

                    if (_menu.transform.GetChild(a).GetComponent<Text>().color.a >= 1f)
                    {
                        _showButtonsMenu = false;
                       
                        break;
                    }
                }
            }
        }

        // The Back instance runs this fade-in of the settings panel after receiving
        // ShowButtonsSettings; it works the same way as the menu fade-in.
        if (_showButtonsSettings == true)
        {
            for (int a = 0; a < _settings.transform.childCount; a++)
            {
                if (_settings.transform.GetChild(a).GetComponent<Text>() != null)
                {
                    _settings.transform.GetChild(a).GetComponent<Text>().color += new Color(0f, 0f, 0f, 0.04f);

                    if (_settings.transform.GetChild(a).GetComponent<Text>().color.a >= 1f)
                    {
                        _showButtonsSettings = false;

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Indexes 0 to 3 have their own Russian names, and any higher index reuses the name for 3.
    /// </summary>
    string GraphicsRus()
    {

        switch (QualitySettings.GetQualityLevel())
        {
            case 0: return "Низкий";
            case 1: return "Средний";
            case 2: return "Высокий";
            case 3: return "Ультра";
            default: return "Ультра";

        }
    }

    /// <summary>
    /// These two are reached only through SendMessage from the other panel's button, so their names
    /// must match the strings in ButtonWorker.
    /// </summary>
    void ShowButtonsMenu() { _showButtonsMenu = true; }

    void ShowButtonsSettings() { _showButtonsSettings = true; }

    /// <summary>
    /// Hovering lowers green and blue by 0.5 and leaving adds the same amount back, so each
    /// enter/exit pair restores the colour. Unity sends these events only to objects with a
    /// collider.
    /// </summary>
    void OnMouseEnter() { ThisText.color -= new Color(0f, 0.5f, 0.5f, 0f); }

    void OnMouseExit() { ThisText.color += new Color(0f, 0.5f, 0.5f, 0f); }

    /// <summary>
    /// Dispatches a click by ButtonName; a name with no branch does nothing.
    /// </summary>
    void ButtonWorker()
    {
        if (ButtonName == "New Game") { Application.LoadLevel(1); }
        else if (ButtonName == "Continue") { Application.LoadLevel(PlayerPrefs.GetInt("Level")); }
        else if (ButtonName == "Options")
        {
            // The settings panel is activated before Find looks up Back inside it, since Find
            // skips inactive objects. The panel starts at scale 0.2 and its texts fade in while
            // this instance fades the menu out.
            _settings.SetActive(true);
            GameObject.Find("Back").SendMessage("ShowButtonsSettings", SendMessageOptions.DontRequireReceiver);
            _settings.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            _hideButtonsMenu = true;
        }
        else if (ButtonName == "Back")
        {
            // This reverses Options. The menu is activated first so Find can see the Options
            // button, the menu starts at scale 0.2, and the settings panel begins fading out.
            _menu.SetActive(true);
            _menu.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            _hideButtonsSettings = true;
            GameObject.Find("Options").SendMessage("ShowButtonsMenu", SendMessageOptions.DontRequireReceiver);
        }
        else if (ButtonName == "Music")
        {
            // Only the stored Music flag is toggled between 0 and 1; nothing in this class plays
            // or stops music.
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                PlayerPrefs.SetInt("Music", 1);

                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "МУЗЫКА: ВКЛ.";
                }
                else
                {
                    ThisText.text = "MUSIC: ON";
                }
            }
            else
            {
                PlayerPrefs.SetInt("Music", 0);

                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "МУЗЫКА: ВЫКЛ.";
                }
                else
                {
                    ThisText.text = "MUSIC: OFF";
                }
            }
        }
        else if (ButtonName == "Sound")
        {
            // Toggles the global listener volume between 0 and 1. A partial volume counts as on
            // and is muted by the first click. The volume is not saved to PlayerPrefs.
            if (AudioListener.volume != 0f)
            {
                AudioListener.volume = 0f;

                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "ЗВУК: ВЫКЛ.";
                }
                else
                {
                    ThisText.text = "SOUND: OFF";
                }
            }
            else
            {
                AudioListener.volume = 1f;

                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    ThisText.text = "ЗВУК: ВКЛ.";
                }
                else
                {
                    ThisText.text = "SOUND: ON";
                }
            }

        }
        else if (ButtonName == "Difficulty")
        {
            // Cycles 1, 1.3, 2, 3.5, then back to 1; any other stored value restarts at 1. For
            // example, the first-run default of 2 becomes 3.5 after one click.
            if (PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
            {
                PlayerPrefs.SetFloat("ZombiesModifier", 1.3f);
            }
            else if (PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
            {
                PlayerPrefs.SetFloat("ZombiesModifier", 2f);
            }
            else if (PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
            {
                PlayerPrefs.SetFloat("ZombiesModifier", 3.5f);
            }
            else
            {
                PlayerPrefs.SetFloat("ZombiesModifier", 1f);
            }

            // The label is rebuilt from the value just stored, using the same four cases as Start.
            if (PlayerPrefs.GetInt("Language") == 1)
            {
                if (PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: ЛЕГКО";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: СРЕДНЕ";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: СЛОЖНО";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
                {
                    ThisText.text = "СЛОЖНОСТЬ: НЕВОЗМОЖНО";
                }
            }
            else
            {
                if (PlayerPrefs.GetFloat("ZombiesModifier") == 1f)
                {
                    ThisText.text = "DIFFICULTY: EASY";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 1.3f)
                {
                    ThisText.text = "DIFFICULTY: NORMAL";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 2f)
                {
                    ThisText.text = "DIFFICULTY: HARD";
                }
                else if (PlayerPrefs.GetFloat("ZombiesModifier") == 3.5f)
                {
                    ThisText.text = "DIFFICULTY: IMPOSSIBLE";
                }
            }
        }
        else if (ButtonName == "Language")
        {
            // Flips 0 to 1, and any other value to 0, then reloads scene 0 so Awake and Start
            // rewrite every label in the new language.
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                PlayerPrefs.SetInt("Language", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Language", 0);
            }

            Application.LoadLevel(0);
        }
        else if (ButtonName == "Graphics Level")
        {

            // The direction turns only at the ends, levels 0 and 3. For example, starting at level
            // 1, successive clicks give 2, 3, then 2, 1, 0, then 1 again.
            if (QualitySettings.GetQualityLevel() == 3) { _increase = false; }
            else if (QualitySettings.GetQualityLevel() == 0) { _increase = true; }


            if (_increase == true) { QualitySettings.IncreaseLevel(); }
            else { QualitySettings.DecreaseLevel(); }

            if (PlayerPrefs.GetInt("Language") == 1)
            {
                ThisText.text = "УРОВЕНЬ ГРАФИКИ: " + GraphicsRus().ToUpper();
            }
            else
            {
                // The English label shows the engine's own name for the new quality level,
                // upper-cased.
                ThisText.text = "GRAPHICS LEVEL: " + QualitySettings.names[QualitySettings.GetQualityLevel()].ToUpper();
            }
        }
        else if (ButtonName == "Exit") { Application.Quit(); }
    }
}
