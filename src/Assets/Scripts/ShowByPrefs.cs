/*
 * Each time the object is enabled, shows showTars and hides hideTars only if every key in
 * showPrefs holds the PlayerPrefs int 6. Otherwise it does the reverse. An empty showPrefs list
 * changes nothing.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ShowByPrefs : MonoBehaviour {

    public List<string> showPrefs;
    public List<GameObject> showTars;
    public List<GameObject> hideTars;
    void OnEnable()
    {
        if (showPrefs.Count > 0)
        {
            for (int i = 0; i < showPrefs.Count;i++ )
            {
                // A missing key reads as 0, so it counts as not done. The first key that is not 6
                // applies the not-done state and returns early.
                if (PlayerPrefs.GetInt(showPrefs[i]) != 6)
                {
                    for (int j = 0; j < showTars.Count;j++ )
                    {
                        if (showTars.Count > 0 && showTars[j] != null)
                        {
                            showTars[j].SetActive(false);
                        }
                    }
                    for (int j = 0; j < hideTars.Count; j++)
                    {
                        if (hideTars.Count > 0 && hideTars[j] != null)
                        {
                            hideTars[j].SetActive(true);
                        }
                    }
                    return;
                }
            }
            // Reached only when every key held 6.
            for (int j = 0; j < showTars.Count; j++)
            {
                if (showTars.Count > 0 && showTars[j] != null)
                {
                    showTars[j].SetActive(true);
                }
            }
            for (int j = 0; j < hideTars.Count; j++)
            {
                if (hideTars.Count > 0 && hideTars[j] != null)
                {
                    hideTars[j].SetActive(false);
                }
            }
        }
    }
}
