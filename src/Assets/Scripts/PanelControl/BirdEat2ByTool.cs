/*
 * On start, reveals parts according to the tool name that BirdEat2UsingTool stored on the last
 * click. "Fes" fades in head and body, while "String" fades in stringingBird, saves its path as
 * opened and picks up feTool if it is showing. Any other name, or none, changes nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BirdEat2ByTool : MonoBehaviour
{
    public GameObject head;
    public GameObject body;
    public GameObject stringingBird;
    public GameObject fes;
    public GameObject feTool;

	// Use this for initialization
	void Start () {
        if (BirdEat2UsingTool.usingToolName == "Fes")
        {
            head.SetActive(true);
            body.SetActive(true);
            head.GetComponent<Image>().DOFade(1, 0.4f);
            body.GetComponent<Image>().DOFade(1, 0.4f);
        }
        else if (BirdEat2UsingTool.usingToolName == "String")
        {
            stringingBird.SetActive(true);
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(stringingBird.transform));
            stringingBird.GetComponent<Image>().DOFade(1, 0.3f);
            if (feTool.activeInHierarchy)
            {
                feTool.GetComponent<PickUpTool>().PickupDo();
            }
        }
	}
}
