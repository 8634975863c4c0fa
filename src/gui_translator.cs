/*
 * On start, sets the sibling Text to Eng when the Language pref is 0 (also when unset) and to Rus
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class gui_translator : MonoBehaviour
{
	public string Eng, Rus;
	
	void Start()
	{
		if (PlayerPrefs.GetInt("Language") == 0)
		{
			GetComponent<Text>().text = Eng;
		}
		else
		{
			GetComponent<Text>().text = Rus;
		}
	}
}
