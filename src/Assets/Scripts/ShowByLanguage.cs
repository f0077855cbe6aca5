/*
 * At Start, hides all three language variants and then shows the one that matches the system
 * language. Any Chinese variant shows chinese, Japanese shows japanese, and every other language
 * shows english. Unassigned variants are skipped.
 */
using UnityEngine;

public class ShowByLanguage : MonoBehaviour {

	public GameObject chinese;
	public GameObject english;
    public GameObject japanese;

	void Start () 
	{
        if (chinese != null)
        {
            chinese.SetActive(false);
        }
        if (english != null)
        {
            english.SetActive(false);
        }
        if (japanese != null)
        {
            japanese.SetActive(false);
        }
		// The three Chinese enum values are checked together, so simplified and traditional
		// systems both get the chinese object.
		if(Application.systemLanguage == SystemLanguage.Chinese||Application.systemLanguage == SystemLanguage.ChineseSimplified||Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
            if (chinese != null)
            {
                chinese.SetActive(true);
            }
		}
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            if (japanese != null)
            {
                japanese.SetActive(true);
            }
        }
		else
		{
            if (english != null)
            {
                english.SetActive(true);
            }
		}
	}
}
