/*
 * Handles a click on this target by comparing the name of the tool in use against three configured
 * names and a "Match" case, and runs that case's show, hide and save steps once the tool icon has
 * flown here. Any other tool takes a fallback branch. It reveals doorOpenPut and swaps the first
 * fire pair that still exists, also writing a "wood" PlayerPrefs value. ShowOBJs fades objects in,
 * and HideOBJs fades them out before destroying or deactivating them. Both record each change in
 * GameSave. UseTool animates the icon, consumes one use, then runs the case's callback.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PutByUsingName : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Index 0 is always read, and indexes 1 and 2 are read when earlier names don't match, so the
    /// list needs three entries or an unmatched tool throws an out-of-range exception.
    /// </summary>
    public List<string> usingName;
    /// <summary>
    /// Each Shows/Hides pair with suffix 1, 2 or 3 belongs to the usingName entry at index 0, 1 or
    /// 2.
    /// </summary>
    public List<GameObject> correctShows1;
    public List<GameObject> correctHides1;
    public List<GameObject> correctShows2;
    public List<GameObject> correctHides2;
    public List<GameObject> correctShows3;
    public List<GameObject> correctHides3;
    /// <summary>
    /// Used only by the fallback branch, which shows uncorrectShows only while grids is active in
    /// the hierarchy.
    /// </summary>
    public List<GameObject> uncorrectShows;
    public List<GameObject> uncorrectHides;
    /// <summary>
    /// In the fallback, each unsuffixed fire object is deactivated and its doubled partner (fire11,
    /// fire22, fire33) is shown.
    /// </summary>
    public GameObject fire1;
    public GameObject fire11;
    public GameObject fire2;
    public GameObject fire22;
    public GameObject fire3;
    public GameObject fire33;
    public GameObject grids;
    public GameObject doorOpenPut;
    public GameObject woodIn;
    public GameObject RDFire;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Tools.GetUsingName() == usingName[0])
        {
            UseTool(() => {
                ShowOBJs(correctShows1);
                HideOBJs(correctHides1,true);
            });
        }else if(Tools.GetUsingName() == usingName[1])
        {
            UseTool(() =>
            {
                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(fire1.transform));
                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(fire11.transform));
                ShowOBJs(correctShows2);
                HideOBJs(correctHides2, true);
            });
        }
        else if (Tools.GetUsingName() == usingName[2])
        {
            UseTool(() =>
            {
                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(fire2.transform));
                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(fire22.transform));
                ShowOBJs(correctShows3);
                HideOBJs(correctHides3, true);
            });
        }
        else if (Tools.GetUsingName() == "Match"&& woodIn.activeInHierarchy)
        {
            // This is written immediately on click, before the tool animation finishes. If woodIn
            // is inactive, a Match tool falls through to the fallback instead.
            PlayerPrefs.SetInt("MatchFire", 6);
            UseTool(() =>
            {
                woodIn.SetActive(false);
                GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(woodIn.transform));
                RDFire.SetActive(true);
                grids.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(grids.transform));
                

                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(RDFire.transform));
                
                // Either scene transform may be missing under mainRoot, so each use is guarded by
                // a null check.
                Transform lingQuan = PanelManager.mainRoot.Find("CU1/CU1HeJinMain/CU1HeJinScene_L");
                Transform duiQuan = PanelManager.mainRoot.Find("CU1/CU1HeJinMain/CU1HeJinScene_D");
                if (lingQuan != null)
                {
                    lingQuan.gameObject.SetActive(true);
                }
                if(duiQuan != null)
                {
                    duiQuan.gameObject.SetActive(false);
                }
                // duiQuan was just deactivated, so in practice the delete path is recorded only
                // when lingQuan exists and is active in the hierarchy, which also requires its
                // parents to be active.
                if ((lingQuan != null && lingQuan.gameObject.activeInHierarchy) || (duiQuan != null && duiQuan.gameObject.activeInHierarchy))
                {
                    GameSave.instance.SaveDeletePath("Secondary/CU1RU/CU1RUDoorOpenPut");
                }
            });
        }
        else
        {
            // Stops any tween still running on the door's Image before it is shown again.
            doorOpenPut.GetComponent<Image>().DOKill();
            doorOpenPut.SetActive(true);
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(doorOpenPut.transform));
            if (grids.activeInHierarchy)
            {
                ShowOBJs(uncorrectShows);
            }
            HideOBJs(uncorrectHides, false);

            // Unity's overloaded != treats destroyed objects as null, so the first surviving pair
            // is swapped. For example, once fire1 is destroyed, a wrong tool swaps fire2 instead.
            if (fire1 != null)
            {
                fire11.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(fire11.transform));

                fire1.SetActive(false);
                GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(fire1.transform));
                // GetInt returns 0 for a missing key, so a save without "pull" gets "wood" set to
                // 11.
                if (PlayerPrefs.GetInt("pull") < 1)
                    PlayerPrefs.SetInt("wood", 11);
            }else if (fire2 != null)
            {
                if (fire1 != null)
                {
                    Destroy(fire1);
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(fire1.transform));

                }
                fire22.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(fire22.transform));

                fire2.SetActive(false);
                GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(fire2.transform));
                if (PlayerPrefs.GetInt("pull") < 2)
                    PlayerPrefs.SetInt("wood", 22);
            }
            else
            {
                if (fire2 != null)
                {
                    Destroy(fire2);
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(fire2.transform));
                }
                fire33.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(fire33.transform));

                fire3.SetActive(false);
                GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(fire3.transform));
                PlayerPrefs.SetInt("wood", 33);
            }
        }
        // Runs on every click, but the UseTool branches do their work only when the tween ends, so
        // this save happens before their callbacks run.
        GameSave.instance.SaveTools();
    }

    /// <summary>
    /// Each item is activated and recorded, and any Image restarts at alpha 0 and fades to 1 over
    /// 0.1s. Items without an Image are simply activated.
    /// </summary>
    private void ShowOBJs(List<GameObject> shows)
    {
        if (shows.Count > 0)
        {
            foreach (var item in shows)
            {
                item.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(item.transform));
                Image image = item.GetComponent<Image>();
                if (image != null)
                {
                    Color color = image.color;
                    image.color = new Color(color.r, color.g, color.b, 0);
                    image.DOFade(1, 0.1f);
                }
            }
        }
    }

    /// <summary>
    /// Objects with an Image fade out first, and the destroy-or-deactivate step waits in OnKill,
    /// which also fires if the fade is killed early. Objects without an Image are destroyed at
    /// once, whatever the destory flag says.
    /// </summary>
    private void HideOBJs(List<GameObject> hides,bool destory)
    {
        if (hides.Count > 0)
        {

            {
                foreach (var go in hides)
                {
                    Image image = go.GetComponent<Image>();
                    if(image != null)
                        image.DOFade(0,0.1f).OnKill(() => {
                            if (destory)
                            {
                                Destroy(go);
                                // go.transform can still be read here because Unity defers the
                                // actual destruction until the end of the frame.
                                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(go.transform));

                            }
                            else
                            {
                                go.SetActive(false);
                                GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(go.transform));
                            }
                        });
                    else
                    {
                        Destroy(go);
                        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(go.transform));
                    }
                }


            }
        }
    }

    private void UseTool(System.Action ac)
    {
        // The tool's first child is moved under PanelManager.panel so it can tween to this
        // object's position without staying inside the tool slot.
        Transform tr = Tools.usingTool.GetChild(0);
        tr.SetParent(PanelManager.panel);
        tr.DOMove(transform.position, 0.18f).SetEase(Ease.OutQuint).OnKill(() => {
            ClickOnTools cot = Tools.usingTool.GetComponent<ClickOnTools>();
            // A useTimes of 1 or less means this is the last use, so the icon is destroyed;
            // otherwise it returns to the slot at local origin.
            if (cot.useTimes <= 1)
            {
                Destroy(tr.gameObject);
            }
            else
            {
                tr.SetParent(Tools.usingTool);
                tr.localPosition = Vector3.zero;
            }

            // The decrement follows the check above, so that check sees the count from before this
            // use.
            Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
            ac();

        });
    }
}
