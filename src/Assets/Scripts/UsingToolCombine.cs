/*
 * Lets the player apply a list of tools to this object one click at a time. Each click while
 * holding a tool whose name matches an entry spends one of its uses and applies that entry's
 * position in the parallel open, close and path lists. When every entry has been applied, it adds
 * a step, applies the final lists and destroys this object. Only one entry is applied per click.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UsingToolCombine : MonoBehaviour,IPointerClickHandler
{

    public List<string> usingToolNames;
    public string step_Add;
    public List<GameObject> openTars;
    public List<GameObject> closeTars;
    public List<GameObject> finalOpenTars;
    public List<GameObject> finalCloseTars;
    public string sceneName;
    public List<string> openTarsPaths;
    public List<string> closeTarsPaths;
    public List<string> finalOpenTarsPaths;
    public List<string> finalCloseTarsPaths;
    public bool SameTool;
    private int remainTimes;
    private int index = 0;
    public bool NotFade;
    public float fadeTime = 0.6f;
    // Use this for initialization
    void Start()
    {
        // The object finishes after usingToolNames.Count successful clicks.
        remainTimes = usingToolNames.Count;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Without SameTool the search restarts at 0 each click, and already-applied entries are
        // skipped by the activeInHierarchy check below. With SameTool the search resumes at index,
        // so a list such as [Key, Key] matches entry 0 and then entry 1.
        if (!SameTool)
        {
            index = 0;
        }
        for (int i = index; i < usingToolNames.Count; i++)
        {
            if (string.Equals(Tools.GetUsingName(), usingToolNames[i]))
            {
                // openTars must have an element at i, because it is read before the length check.
                // An entry whose target is already visible counts as done, and the click is
                // ignored.
                if (openTars[i].activeInHierarchy)
                {
                    return;
                }
                // index moves up by one per match, so with SameTool the next search starts one
                // entry later.
                index++;
                Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
                if (openTars.Count > i)
                {
                    openTars[i].SetActive(true);
                    if (!NotFade)
                    {
                        // Fades the image to full alpha over fadeTime, so the target needs an
                        // Image component and should start transparent.
                        openTars[i].GetComponent<UnityEngine.UI.Image>().DOFade(1, fadeTime);
                    }
                }
                if (closeTars.Count > i)
                {
                    Destroy(closeTars[i]);
                }
                if (!string.IsNullOrEmpty(sceneName))
                {
                    if (openTarsPaths.Count > i)
                    {
                        // Each path must resolve under sceneName, because Find's result is used
                        // directly.
                        PanelManager.mainRoot.Find(sceneName + "/" + openTarsPaths[i]).gameObject.SetActive(true);
                    }
                    if (closeTarsPaths.Count > i)
                    {
                        Destroy(PanelManager.mainRoot.Find(sceneName + "/" + closeTarsPaths[i]).gameObject);
                    }
                }
                remainTimes--;
                // On the last remaining entry the final lists run, and then this whole GameObject
                // is destroyed.
                if (remainTimes < 1)
                {
                    if (!string.IsNullOrEmpty(step_Add))
                    {
                        Steps.AddStep(step_Add);
                    }
                    if (finalOpenTars.Count > 0)
                    {
                        for (int j = 0; j < finalOpenTars.Count; j++)
                        {
                            finalOpenTars[j].SetActive(true);
                        }
                    }
                    if (finalCloseTars.Count > 0)
                    {
                        for (int j = 0; j < finalCloseTars.Count; j++)
                        {
                            Destroy(finalCloseTars[j]);
                        }
                    }
                    if (!string.IsNullOrEmpty(sceneName))
                    {
                        if (finalOpenTarsPaths.Count > 0)
                        {
                            for (int j = 0; j < finalOpenTarsPaths.Count; j++)
                            {
                                PanelManager.mainRoot.Find(sceneName + "/" + finalOpenTarsPaths[j]).gameObject.SetActive(true);
                            }
                        }
                        if (finalCloseTarsPaths.Count > 0)
                        {
                            for (int j = 0; j < finalCloseTarsPaths.Count; j++)
                            {
                                Destroy(PanelManager.mainRoot.Find(sceneName + "/" + finalCloseTarsPaths[j]).gameObject);
                            }
                        }
                    }
                    Destroy(gameObject);
                }
                // Stops after the first match, so one click never applies two entries.
                break;
            }
            else
            {
                // Logs each entry that does not match the held tool.
                Debug.Log(Tools.GetUsingName() + ":" + usingToolNames[i]);
            }
        }
    }
}
