/*
 * On start, picks the liquid or hot sprite this image shows and which children of
 * Mains/CU1/CU1HeJinMain are active. The choice comes from the wood, pull, CU1RUOpen and Bowing
 * prefs and from whether a Liquid child is already active. Tiers are tested from 3 down to 1, so
 * the highest match wins. Within a tier, pull below the tier number with CU1RUOpen at 6 shows the
 * liquid sprite. Pull equal to the tier (or above, for tier 3) shows the hot sprite. imaName
 * records the result as L1–L3 or H1–H3.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HeJinLiquidCheck : MonoBehaviour 
{
    public Sprite liquid1, liquid2, liquid3, hot1, hot2, hot3;
    [HideInInspector]
    public Image ima;
    public Button btn;
    [HideInInspector]
    public string imaName;

    void Start()
    {
        Debug.Log(name);
        // btn starts disabled, and only a liquid case with Bowing at 6 enables it.
        btn.interactable = false;
        ima = GetComponent<Image>();
        Debug.Log(PlayerPrefs.GetInt("wood") + string.Empty + PlayerPrefs.GetInt("CU1RUOpen"));
        // Example: wood 22 with CU1RUOpen 6 reaches tier 2. Pull 1 shows liquid2 as L2, pull 2
        // shows hot2 as H2, and pull 3 matches neither branch, leaving the sprite and imaName
        // unchanged.
        if (PlayerPrefs.GetInt("wood") == 33 || IsActive("Liquid3"))
        {
            if (PlayerPrefs.GetInt("pull") < 3 && PlayerPrefs.GetInt("CU1RUOpen") == 6)
            {
                FadeAway(liquid3);
                SetTrue("Liquid3");
                // Lower-tier hot children are switched off so they do not show alongside the
                // liquid.
                SetFalse("Hot2Main");
                SetFalse("Hot1Main");
                if(PlayerPrefs.GetInt("Bowing")== 6)
                    btn.interactable = true;
                imaName = "L3";
            }
            else if (PlayerPrefs.GetInt("pull") >= 3)
            {
                FadeAway(hot3);
                SetTrue("Hot3Main");
                btn.interactable = false;
                imaName = "H3";
            }
        }
        else if (PlayerPrefs.GetInt("wood") == 22 || IsActive("Liquid2"))
        {
            if (PlayerPrefs.GetInt("pull") < 2 && PlayerPrefs.GetInt("CU1RUOpen") == 6)
            {
                FadeAway(liquid2);
                SetTrue("Liquid2");
                SetFalse("Hot1Main");
                if (PlayerPrefs.GetInt("Bowing") == 6)
                    btn.interactable = true;
                imaName = "L2";
            }
            else if (PlayerPrefs.GetInt("pull") == 2)
            {
                FadeAway(hot2);
                SetTrue("Hot2Main");
                btn.interactable = false;
                imaName = "H2";
            }
        }
        else if (PlayerPrefs.GetInt("wood") == 11 || IsActive("Liquid1"))
        {
            if (PlayerPrefs.GetInt("pull") < 1 && PlayerPrefs.GetInt("CU1RUOpen") == 6)
            {
                FadeAway(liquid1);
                SetTrue("Liquid1");
                SetFalse("Hot1Main");
                if (PlayerPrefs.GetInt("Bowing") == 6)
                    btn.interactable = true;
                imaName = "L1";
            }
            else if (PlayerPrefs.GetInt("pull") == 1)
            {
                FadeAway(hot1);
                SetTrue("Hot1Main");
                btn.interactable = false;
                imaName = "H1";
            }
        }
        else if (PlayerPrefs.GetInt("wood") == 2)
        {
            FadeAway(hot2);
            SetTrue("Hot2Main");
            imaName = "H2";
        }
        else if (PlayerPrefs.GetInt("wood") == 3)
        {
            FadeAway(hot3);
            SetTrue("Hot3Main");
            imaName = "H3";
        }
    }

    /// <summary>
    /// Fades out over 0.2 s, swaps the sprite when that tween is killed, then fades back in over
    /// 0.1 s. ima must already be set, which Start does before any call.
    /// </summary>
    public void FadeAway(Sprite sp)
    {
        ima.DOFade(0, 0.2f).OnKill(() =>
        {
            ima.sprite = sp;
            ima.DOFade(1, 0.1f);
        });
    }

    public void SetTrue(string name)
    {
        // Children are found by path under PanelManager.panel, and a missing one is skipped. The
        // change is saved by its full path through GameSave.
        Transform tsf = PanelManager.panel.Find("Mains/CU1/CU1HeJinMain/" + name);
        if (tsf != null)
        {
            tsf.gameObject.SetActive(true);
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(tsf));
        }
    }

    public void SetFalse(string name)
    {
        Transform tsf = PanelManager.panel.Find("Mains/CU1/CU1HeJinMain/" + name);
        if (tsf != null)
        {
            tsf.gameObject.SetActive(false);
            GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(tsf));
        }
    }

    /// <summary>
    /// Uses activeInHierarchy, so a child counts as inactive whenever any of its parents is hidden.
    /// </summary>
    bool IsActive(string name)
    {
        Transform tsf = PanelManager.panel.Find("Mains/CU1/CU1HeJinMain/" + name);
        if (tsf != null && tsf.gameObject.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    void OnDisable()
    {
        // Start runs only once per component, so after being re-enabled imaName stays empty.
        imaName = string.Empty;
    }

}
