/*
 * Acts as one slot of a four-slot desk. Clicking it while it is empty with one of the four Y3
 * tools places that item from Resources and uses up one tool charge. After any click it checks
 * whether slots m1 to m4 hold stone, leaves, flower and dust in that order, and if so it shows
 * open and mask. The placed item's name is kept in PlayerPrefs across disable and enable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Y3CircleDeskPut : MonoBehaviour,IPointerClickHandler
{
    public Transform m1;
    public Transform m2;
    public Transform m3;
    public Transform m4;
    public GameObject open;
    public GameObject mask;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (transform.childCount == 0)
        {
            if (Tools.GetUsingName() == "Y3Leaves")
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Y3/Y3Leaves"), transform, false);
                // The clone is renamed to the bare tool name because both the solution check and
                // the PlayerPrefs entry compare child names.
                go.name = "Y3Leaves";
                go.transform.position = transform.position;
                Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
            }
            else if (Tools.GetUsingName() == "Y3Flower")
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Y3/Y3Flower"), transform, false);
                go.name = "Y3Flower";
                go.transform.position = transform.position;
                Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
            }
            else if (Tools.GetUsingName() == "Y3Dust")
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Y3/Y3Dust"), transform, false);
                go.name = "Y3Dust";
                go.transform.position = transform.position;
                Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
            }
            else if (Tools.GetUsingName() == "Y3Stone")
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Y3/Y3Stone"), transform, false);
                go.name = "Y3Stone";
                go.transform.position = transform.position;
                Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
            }
            // Saves even when the tool in use matched none of the four names.
            GameSave.instance.SaveTools();
        }
        // Runs on every click, whether or not this slot was already occupied, and compares only
        // the first child of each slot.
        if (m1.childCount > 0 && m2.childCount > 0 && m3.childCount > 0 && m4.childCount > 0)
        {
            if (m1.GetChild(0).name == "Y3Stone" && m2.GetChild(0).name == "Y3Leaves" && m3.GetChild(0).name == "Y3Flower" && m4.GetChild(0).name == "Y3Dust")
            {
                open.SetActive(true);
                mask.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(open.transform));

            }
        }
    }
    private void OnEnable()
    {
        // The key is the slot's own name, so slots need distinct names. An empty value means the
        // slot was saved empty.
        string name = PlayerPrefs.GetString(this.name);
        if (name != string.Empty)
        {
            if (transform.childCount == 0)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Y3/" + name), transform, false);
                go.name = name;
                go.transform.position = transform.position;
            }
        }
    }
    private void OnDisable()
    {
        if (transform.childCount > 0)
        {
            // The stored name must match a prefab under Resources/Y3 for OnEnable to restore it.
            PlayerPrefs.SetString(this.name, transform.GetChild(0).name);
            GameSave.instance.DeletePathRemove(GameSave.GetEntirePath(transform.GetChild(0)));
        }
        else
            PlayerPrefs.SetString(this.name, string.Empty);
    }
}
