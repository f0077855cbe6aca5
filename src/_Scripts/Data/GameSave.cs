/*
 * Keeps progress in PlayerPrefs as "|"-joined string lists: the panel-relative paths of destroyed,
 * opened and hidden objects, and the inventory. Other scripts record each change as it happens.
 * Start, on the scene's first frame, replays those lists: it destroys the deleted paths, shows or
 * hides the saved ones and rebuilds each saved tool through Tools.InitTool.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSave : MonoBehaviour
{
    public static GameSave instance = null;

    void Awake()
    {
        instance = this;
    }
    // The saved game is applied once the scene is awake.
    void Start()
    {
        foreach (string path in Read("DeletePaths"))
        {
            Transform tr = PanelManager.panel.Find(path);
            if (tr != null)
            {
                Destroy(tr.gameObject);
            }
        }
        SetActive(Read("OpenPaths"), true);
        SetActive(Read("FalsePaths"), false);
        foreach (string tool in Read("Tools"))
        {
            string[] t = tool.Split(',');
            // Fields come in SaveTools' order: name, type as its int, uses, combine name and read
            // name. The name fills both of InitTool's first two arguments.
            Tools.InitTool(t[0], t[0], (ToolType)int.Parse(t[1]), int.Parse(t[2]), t[3], t[4]);
        }
    }
    public static string GetEntirePath(Transform tr)
    {
        string path = tr.name;
        // Stops under the panel: Panel/Mains/CU3/BigWarter0 gives Mains/CU3/BigWarter0, the form
        // that PanelManager.panel.Find in Start expects.
        while (tr.parent != null && tr.parent != PanelManager.panel)
        {
            tr = tr.parent;
            path = tr.name + "/" + path;
        }
        return path;
    }
    public void SaveDeletePath(string path)
    {
        Add("DeletePaths", path);
    }
    public void DeletePathRemove(string path)
    {
        Remove("DeletePaths", path);
    }
    public void SaveOpenPath(string path)
    {
        // Taking the path out of the other list first keeps it in at most one of the two.
        Remove("FalsePaths", path);
        Add("OpenPaths", path);
    }
    public void SaveSetFalse(string path)
    {
        Remove("OpenPaths", path);
        Add("FalsePaths", path);
    }
    // The tools in the inventory, each as Tools.InitTool makes it (its picture has its name).
    public void SaveTools()
    {
        List<string> tools = new List<string>();
        for (int i = 0; i < Tools.ToolRoot.childCount; i++)
        {
            Transform tr = Tools.ToolRoot.GetChild(i);
            ClickOnTools cot = tr.GetComponent<ClickOnTools>();
            // Empty slots are not written.
            if (cot.useTimes > 0)
            {
                // Commas split the fields and "|" splits the tools, so neither may occur in a
                // name.
                tools.Add(string.Join(",", tr.name, (int)cot.type, cot.useTimes, cot.combineName, cot.readName));
            }
        }
        Write("Tools", tools);
    }

    void SetActive(List<string> paths, bool active)
    {
        foreach (string path in paths)
        {
            Transform tr = PanelManager.panel.Find(path);
            if (tr != null)
            {
                tr.gameObject.SetActive(active);
            }
        }
    }
    static List<string> Read(string key)
    {
        string saved = PlayerPrefs.GetString(key);
        // An unset key reads as "", which becomes an empty list rather than a list holding one
        // empty path.
        return saved == string.Empty ? new List<string>() : new List<string>(saved.Split('|'));
    }
    static void Write(string key, List<string> list)
    {
        PlayerPrefs.SetString(key, string.Join("|", list));
    }
    static void Add(string key, string path)
    {
        List<string> list = Read(key);
        // Duplicates are skipped, and the prefs are written only when the list changes.
        if (!list.Contains(path))
        {
            list.Add(path);
            Write(key, list);
        }
    }
    static void Remove(string key, string path)
    {
        List<string> list = Read(key);
        if (list.Remove(path))
        {
            Write(key, list);
        }
    }
}
