using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's scripts share static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new game (empty PlayerPrefs) in the example's scene: the canvas panel with
// PanelManager and GameSave, Mains, UsingRoot, GameStart and the inventory with three empty slots.
public abstract class GameTest
{
    protected GameTest()
    {
        // Fixed so tool names read in English unless a test sets another culture.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        // Cleared before Build so nothing a previous test saved is applied.
        PlayerPrefs.DeleteAll();
        Scene.Build();
    }

    protected static GameObject Make(string path, bool active = true) => Scene.Make(path, active);
    protected static T Add<T>(string path, bool active = true) where T : Component => Make(path, active).AddComponent<T>();
    // Objects made under a room, all shown or all hidden.
    protected static List<GameObject> Objs(string room, bool active, params string[] names) =>
        names.Select(n => Make("Mains/" + room + "/" + n, active)).ToList();
    protected static Image Img(string path, bool active = true) => Make(path, active).GetComponent<Image>();
    protected static Transform Find(string path) => Scene.panel.Find(path);
    protected static void Click(Component c) => Scene.Click(c.gameObject);

    // The tools in the inventory's slots.
    protected static string[] Inventory() => Enumerable.Range(0, Tools.ToolRoot.childCount).Select(Tools.ToolRoot.GetChild)
        .Where(t => t.GetComponent<ClickOnTools>().useTimes > 0).Select(t => t.name).ToArray();

    protected static Transform Give(string tool, ToolType type = ToolType.Normal)
    {
        // Gives one use; the slot is then found under the tool's name.
        Tools.InitTool(tool, tool, type, 1, string.Empty, tool);
        return Tools.ToolRoot.Find(tool);
    }

    // Names in the tips for the test's own tools.
    protected static void Tip(params string[] tools)
    {
        foreach (string tool in tools) ReadXml.tipsAll["1" + tool + "美国"] = tool;
    }

    protected static void Select(string tool) => Click(Tools.ToolRoot.Find(tool));

    // The tool given, selected and clicked on the target.
    protected static void Use(string tool, Component target, ToolType type = ToolType.Normal)
    {
        // Selecting before the click makes it a tool use; a click with nothing selected is the
        // target's other click.
        Give(tool, type);
        Select(tool);
        Click(target);
    }
}
