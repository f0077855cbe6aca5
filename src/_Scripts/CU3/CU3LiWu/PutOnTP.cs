/*
 * Places a water container or weight onto a scale panel when it is clicked, provided the panel
 * holds nothing. Only the listed tool names are accepted. After Tools.UseTool, the name is stored
 * in tpPanel.toolsOn and in PlayerPrefs under the panel's name. A copy of initGo is added under
 * the panel with its sprite taken from Resources "Tools/". The panel is then moved according to
 * weight. Start rebuilds the saved item the same way.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PutOnTP : MonoBehaviour, IPointerClickHandler
{
    public TP_UP_Down tpPanel;
    public GameObject initGo;
    public void OnPointerClick(PointerEventData eventData)
    {
        // The panel takes one item at a time, so any existing child blocks a second placement.
        if (tpPanel.transform.childCount > 0) return;
        string name = Tools.GetUsingName();
        if (name == "BigWarter0" || name == "BigWarter1" || name == "BigWarter2" || name == "BigWarter3" || name == "BigWarter4" || name == "BigWarter5"
            || name == "SmallWarter0" || name == "SmallWarter1" || name == "SmallWarter2" || name == "SmallWarter3"
            || name == "FaMa1" || name == "FaMaA" || name == "FaMaB")
            Tools.UseTool(transform, 0.01f, () =>
            {
                tpPanel.toolsOn = name;
                GameObject go = Instantiate(initGo, tpPanel.transform, false);
                go.name = name;
                if (name.Contains("Warter"))
                {
                    // Only water containers are marked CanRead; weights keep the type set on
                    // initGo.
                    go.GetComponent<PickUpTool>().type = ToolType.CanRead;
                } 
                go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + name);
                PlayerPrefs.SetString(tpPanel.name, name);
                tpPanel.UpDownByWeight(0.2f);
            });
    }
    private void Start()
    {
        // If nothing was saved for this panel, no object is restored and only the weight update
        // below runs.
        tpPanel.toolsOn = PlayerPrefs.GetString(tpPanel.name);
        
        if (tpPanel.toolsOn != string.Empty)
        {
            GameObject go = Instantiate(initGo, tpPanel.transform, false);
            go.name = tpPanel.toolsOn;           
            go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + tpPanel.toolsOn);
        }
        // The panel is updated even when empty, with a shorter duration than the 0.2 used after a
        // click.
        tpPanel.UpDownByWeight(0.02f);
    }
}
