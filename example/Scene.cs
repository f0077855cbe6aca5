using UnityEngine;
using UnityEngine.UI;

// The engine's part: the game's scene as the engine would load it, made in code. The canvas panel
// holds PanelManager and GameSave, the rooms under Mains, the close-ups' UsingRoot, the level's
// GameStart and the inventory (Tools with Viewport/Content, the reading glass and the tool's name).
public static class Scene
{
    public static Transform panel;
    public static Tools tools;

    public static void Build()
    {
        Host.Reset();
        panel = new GameObject("Panel").transform;
        panel.gameObject.SetActive(false);
        Make("Mains");
        panel.gameObject.AddComponent<PanelManager>().usingRoot = Make("UsingRoot").transform;
        panel.gameObject.AddComponent<GameSave>();
        Make("GameStart").AddComponent<GameStart>().thisLevel = 1;
        tools = Make("Tools").AddComponent<Tools>();
        for (int i = 0; i < 3; i++)
        {
            Make("Tools/Viewport/Content/EmptyTool" + i).AddComponent<ClickOnTools>();
        }
        tools.activingIma = new Sprite { name = "activing" };
        tools.unactivingIma = new Sprite { name = "unactiving" };
        GameObject glass = Make("Tools/ReadingGlass", false);
        glass.AddComponent<Button>().onClick.AddListener(tools.ReadTool);
        tools.readingGlass = glass.transform;
        tools.toolName = Make("Tools/ToolName", false).AddComponent<Text>();
    }

    // The scene opens: its scripts wake, then start with the first frame.
    public static void Open()
    {
        panel.gameObject.SetActive(true);
        Host.Run(0.1f);
    }

    // The object at this path under the panel, made with an Image where it is not there yet.
    public static GameObject Make(string path, bool active = true)
    {
        Transform tr = panel;
        foreach (string part in path.Split('/'))
        {
            Transform child = tr.Find(part);
            if (child == null)
            {
                child = new GameObject(part).transform;
                child.SetParent(tr, false);
                child.gameObject.AddComponent<Image>();
            }
            tr = child;
        }
        tr.gameObject.SetActive(active);
        return tr.gameObject;
    }

    // A click, then the frames of the animations it starts.
    public static void Click(GameObject go)
    {
        Host.Click(go);
        Host.Run(1.5f);
    }
}
