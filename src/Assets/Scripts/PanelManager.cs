/*
 * Shares the panel, its Mains child and the close-up root; Awake fills the statics, so they are
 * null until the panel wakes. Load reuses a child of that name, or else instantiates folder/name
 * from Resources and renames it so the next Find by name hits it.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    static PanelManager instance = null;
    public static Transform panel;
    public static Transform mainRoot;
    public Transform usingRoot;

    void Awake()
    {
        instance = this;
        panel = transform;
        mainRoot = transform.Find("Mains");
    }
    public static PanelManager GetInstance()
    {
        return instance;
    }
    public GameObject Load(string folder, string name, Transform parent)
    {
        Transform tr = parent.Find(name);
        if (tr != null)
        {
            return tr.gameObject;
        }
        GameObject go = Instantiate(Resources.Load<GameObject>(folder + "/" + name), parent, false);
        go.name = name;
        return go;
    }
    static public void UnLoadUsingTools(bool hideRoot)
    {
        Transform root = instance.usingRoot;
        while (root.childCount > 0)
        {
            Transform tr = root.GetChild(0);
            // Hidden and detached at once, because Destroy waits for the frame's end and
            // childCount would otherwise never fall.
            tr.gameObject.SetActive(false);
            tr.SetParent(null);
            Destroy(tr.gameObject);
        }
        if (hideRoot)
        {
            root.gameObject.SetActive(false);
        }
    }
}
