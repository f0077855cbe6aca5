/*
 * Runs one button press that moves a liquid-pulling stage forward, picked by the imaName of the
 * HeJinLiquidCheck on lightingWindow. For L1, L2 or L3 it stores a PlayerPrefs value, fades that
 * stage's hot object, shows its main object, deletes an empty bowl and reveals a water box under
 * CU1. Each change is recorded through GameSave. The button is then made non-interactable for any
 * imaName.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class BTN_PullLiquid : MonoBehaviour {

    public GameObject lightingWindow;
    public GameObject openDoorPut;
    public GameObject _light;
    public GameObject dark;

    public void ClickTheButton()
    {
        HeJinLiquidCheck he = lightingWindow.GetComponent<HeJinLiquidCheck>();
        if (he.imaName == "L1")
        {
            PlayerPrefs.SetInt("pull",1);
            he.FadeAway(he.hot1);
            he.SetTrue("Hot1Main");
            DestorySth("EmptyBow");
            OpenSth("WarterBox1");
        }
        else if (he.imaName == "L2")
        {
            PlayerPrefs.SetInt("pull", 2);
            he.FadeAway(he.hot2);
            he.SetTrue("Hot2Main");
            DestorySth("EmptyBow2");
            OpenSth("WarterBox2");
        }
        else if (he.imaName == "L3")
        {
            PlayerPrefs.SetInt("pull", 3);
           

            PlayerPrefs.SetInt("wood", 4);
            he.FadeAway(he.hot3);
            he.SetTrue("Hot3Main");
            DestorySth("EmptyBow3");
            OpenSth("WarterBox3");
            openDoorPut.SetActive(true);
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(openDoorPut.transform));
            gameObject.SetActive(false);
            // The pull value ends as 6 for this stage, the value ShowByPrefs checks for on every
            // key it lists.
            PlayerPrefs.SetInt("pull",6);
        }
        GetComponent<Button>().interactable = false;
    }
    void DestorySth(string name)
    {
        // The named child must exist under CU1, because tr is used without a null check.
        Transform tr = PanelManager.mainRoot.Find("CU1/"+name);
        Destroy(tr.gameObject);
        // Unity's Destroy takes effect at the end of the frame, so tr's path can still be read
        // here for the delete record.
        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(tr));
    }
    void OpenSth(string name)
    {
        Transform tr = PanelManager.mainRoot.Find("CU1/"+name);
        tr.gameObject.SetActive(true);
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(tr));
    }



}
