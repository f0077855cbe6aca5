/*
 * Fills or empties a water-container tool when the player clicks here. The tool name picks the
 * case. BigWarter0 or SmallWarter0 plays the getting animation and becomes BigWarter5 or
 * SmallWarter3, while any other BigWarter or SmallWarter name plays the pulling animation and
 * becomes BigWarter0 or SmallWarter0. Each case runs inside a Tools.UseTool callback, replaces the
 * tool with Tools.InitTool and saves the tools. isGetting guards against overlapping clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class GetWarter : MonoBehaviour, IPointerClickHandler
{
    string nameUse;
    public Image getting, pulling;
    private bool isGetting;

    void Start()
    {
        isGetting = false;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // A click while the guard is set only clears it. If no case below matches, the guard stays
        // set, so the next click just clears it.
        if (isGetting)
        {
            isGetting = false;
            return;
        }
        isGetting = true;
        nameUse = Tools.GetUsingName();
        // The exact empty names are tested before the Contains checks, since "BigWarter0" also
        // contains "BigWarter" and would otherwise be emptied instead of filled.
        if (nameUse == "BigWarter0")
        {
            Tools.UseTool(transform,0.01f,()=>
                {
                    getting.gameObject.SetActive(true);
                    getting.DOFade(1, 0.2f).OnKill(() =>
                        {
                            isGetting = false;
                            // The start position is kept so the image can snap back after sliding
                            // 0.5 up and 1 left of this object, ready for the next use.
                            Vector3 rawPos = getting.transform.position;
                            getting.transform.DOMoveY(transform.position.y + 0.5f, 0.4f);
                            getting.transform.DOMoveX(transform.position.x - 1f, 0.4f).OnKill(() =>
                                {
                                    getting.transform.position = rawPos;
                                });
                            getting.DOFade(0, 0.4f).OnKill(() =>
                                {
                                    getting.gameObject.SetActive(false);
                                });
                            // A big container's full level is 5, the same cap GlassPullWarter uses
                            // for big targets.
                            Tools.InitTool("BigWarter5", "BigWarter5", ToolType.CanRead, 1, string.Empty, "BigWarter5");
                            GameSave.instance.SaveTools();
                        });
                });
        }
        else if (nameUse == "SmallWarter0")
        {
            // Same flow as the big case, but a small container fills to level 3.
            Tools.UseTool(transform,0.01f,()=>{
                getting.gameObject.SetActive(true);
                getting.DOFade(1, 0.2f).OnKill(()=>
                    {
                        isGetting = false;
                        Vector3 rawPos = getting.transform.position;
                        getting.transform.DOMoveY(transform.position.y + 0.5f, 0.4f);
                        getting.transform.DOMoveX(transform.position.x - 1f, 0.4f).OnKill(()=>
                            {
                                getting.transform.position = rawPos;
                            });
                        getting.DOFade(0, 0.4f).OnKill(() =>
                        {
                            getting.gameObject.SetActive(false);
                        });
                        Tools.InitTool("SmallWarter3", "SmallWarter3", ToolType.CanRead, 1, string.Empty, "SmallWarter3");
                        GameSave.instance.SaveTools();
                    });
            });
        }
        else if (nameUse.Contains("BigWarter"))
        {
            // A big container at any level above 0 is emptied back to BigWarter0.
            Tools.UseTool(transform,0.01f,()=>{
                pulling.gameObject.SetActive(true);
                pulling.DOFade(1, 0.2f).OnKill(() =>
                    {
                        isGetting = false;
                        // pulling only fades in and straight back out, 0.2 s each, with no
                        // movement.
                        pulling.DOFade(0, 0.2f).OnKill(() =>
                        {
                            pulling.gameObject.SetActive(false);
                        });
                        Tools.InitTool("BigWarter0", "BigWarter0", ToolType.CanRead, 1, string.Empty, "BigWarter0");
                        GameSave.instance.SaveTools();
                    });
            });
            
        }
        else if (nameUse.Contains("SmallWarter"))
        {
            Tools.UseTool(transform,0.01f,()=>
            {
                pulling.gameObject.SetActive(true);
                pulling.DOFade(1, 0.2f).OnKill(() =>
                    {
                        isGetting = false;
                        pulling.DOFade(0, 0.2f).OnKill(() =>
                        {
                            pulling.gameObject.SetActive(false);
                        });
                        Tools.InitTool("SmallWarter0", "SmallWarter0", ToolType.CanRead, 1, string.Empty, "SmallWarter0");
                        GameSave.instance.SaveTools();
                    });
            });
        }
    }

}
