/*
 * Pours water from the tool in use into the container WarterShow describes. Clicks are ignored
 * when the target is full, the tool is empty, or the tool is the target itself. Otherwise the
 * tool's level is read from the last character of its name, AfterPulling splits the water, and
 * after the pour fade both containers are replaced by their new versions, the old ones removed,
 * and the held tool cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class GlassPullWarter : MonoBehaviour, IPointerClickHandler
{
    public GameObject showPic;
    public GameObject pullingGlass;
    int pullWarter;
    string pullingName;
    string after_old,after_pull;

    public void OnPointerClick(PointerEventData eventData)
    {
        pullingName = Tools.GetUsingName();
        // Size 1 is a small target with cap 3; any other size has cap 5, as in AfterPulling.
        if (WarterShow.warter == 5 || (WarterShow.warter == 3 && WarterShow.size == 1) || pullingName == "BigWarter0" || pullingName == "SmallWarter0" || pullingName == WarterShow.nameTool)
        {
            return;
        }
        if (pullingName.Contains("BigWarter") || pullingName.Contains("SmallWarter"))
        {
            if (pullingName != "BigWarter0" || pullingName != "SmallWarter0")
            {
                // Raycasts are turned off so this image stops taking clicks while the pour plays.
                GetComponent<Image>().raycastTarget = false;
                // Only the last character is read, so "BigWarter4" gives 4.
                pullWarter = int.Parse(pullingName.Substring(pullingName.Length - 1, 1));

                AfterPulling();
                pullingGlass.SetActive(true);
                Image pulling = pullingGlass.GetComponent<Image>();
                pulling.DOFade(1, 0.4f).OnKill(()=>
                {
                        pulling.DOFade(0, 0.3f);
                        Tools.InitTool(after_old, after_old, ToolType.CanRead, 1, string.Empty, after_old);
                        Tools.InitTool(after_pull, after_pull, ToolType.CanRead, 1, string.Empty, after_pull);
                        // The target's picture is loaded from Resources under Tools/ plus its new
                        // name.
                        showPic.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + after_old);
                        PanelManager.UnLoadUsingTools(false);
                        Tools.DecreaseTool(WarterShow.nameTool);
                        Tools.DecreaseTool(pullingName);
                        Tools.UnactiveToolsIma();
                        Tools.usingTool = null;
                });
                
            }
        }
    }

    void AfterPulling()
    {
        // Example: a small target at 1 and a tool at 4 give old = 5 > 3. The target becomes
        // SmallWarter3 and the tool keeps 4 - (3 - 1) = 2, so it becomes BigWarter2.
        int old = pullWarter + WarterShow.warter;
        if (WarterShow.size == 1)
        {
            if (old <= 3)
            {
                after_old = "SmallWarter" + old;
                // Everything fits, so the tool is left at 0.
                after_pull = "BigWarter" + 0;
            }
            else
            {
                after_old = "SmallWarter3";
                after_pull = "BigWarter" + (pullWarter - (3 - WarterShow.warter));
            }
        }
        else
        {
            if (old <= 5)
            {
                after_old = "BigWarter" + old;
                after_pull = "SmallWarter" + 0;
            }
            else
            {
                after_old = "BigWarter5";
                // Example: a big target at 4 and a tool at 3 give 7 > 5, so the tool keeps 3 - (5
                // - 4) = 2.
                after_pull = "SmallWarter" + (pullWarter - (5 - WarterShow.warter));
            }
        }
    }

}
