/*
 * Runs the game without a window. It can first wipe the saved prefs, then builds the scene and
 * attaches the water source, its two hidden images and a CanRead pick-up jug, and opens the scene
 * so GameSave restores any saved state. While the jug still lies in the room, it picks the jug up,
 * selects it and clicks the source. It then selects BigWarter5, clicks the reading glass and
 * prints the inventory and close-up along the way.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays CU3's water source as a user would. "new" starts a new game; without it the saved game goes on.
if (args.Contains("new"))
{
    // With no prefs, GameSave.Start deletes nothing and restores no tools, so the jug is found
    // again below.
    PlayerPrefs.DeleteAll();
}
Scene.Build();
GameObject source = Scene.Make("Mains/CU3/WaterSource");
GetWarter getWarter = source.AddComponent<GetWarter>();
getWarter.getting = Scene.Make("Mains/CU3/WaterSource/Getting", false).GetComponent<Image>();
getWarter.pulling = Scene.Make("Mains/CU3/WaterSource/Pulling", false).GetComponent<Image>();
Scene.Make("Mains/CU3/BigWarter0").AddComponent<PickUpTool>().type = ToolType.CanRead;
Scene.Open();

Transform jug = PanelManager.mainRoot.Find("CU3/BigWarter0");
Console.WriteLine(jug != null ? "New game: the empty big jug lies in CU3." : "Saved game: no jug lies in CU3.");
Console.WriteLine("Inventory: " + Inventory());
if (jug != null)
{
    Scene.Click(jug.gameObject);
    Console.WriteLine("Picked up. Inventory: " + Inventory());
    Select("BigWarter0");
    Scene.Click(source);
    Console.WriteLine("Filled at the water source. Inventory: " + Inventory());
}
Select("BigWarter5");
Scene.Click(Scene.tools.readingGlass.gameObject);
Transform closeUp = PanelManager.GetInstance().usingRoot.GetChild(0);
Console.WriteLine("Reading glass: the close-up " + closeUp.name + " shows " + closeUp.GetComponent<WarterShow>().pic.sprite.name);

static void Select(string tool)
{
    Scene.Click(Tools.ToolRoot.Find(tool).gameObject);
    Console.WriteLine("Selected " + Tools.GetUsingName() + ", named \"" + Scene.tools.toolName.text + "\"");
}

static string Inventory()
{
    // Names, in child order, the slots that have uses left, or gives "empty" when none do.
    return string.Join(", ", Enumerable.Range(0, Tools.ToolRoot.childCount).Select(Tools.ToolRoot.GetChild)
        .Where(t => t.GetComponent<ClickOnTools>().useTimes > 0).Select(t => t.name).DefaultIfEmpty("empty"));
}
