/*
 * Checks the inventory against the scene's Tools object and its three empty ClickOnTools slots:
 * picking up, selecting, reading through the reading glass, using with Tools.UseTool or
 * DecreaseTool, and saving through GameSave. Slots are reached by index or by name under
 * Tools.ToolRoot, since a filled slot takes its tool's name. The last test saves, rebuilds the
 * scene with the prefs kept, and reads what is applied when the scene opens again.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Pick up, select, read, use, save.
public class InventoryTests : GameTest
{
    [Fact]
    public void PickUpPutsTheToolInTheFirstFreeSlotAndSavesIt()
    {
        Add<PickUpTool>("Mains/CU3/Fes");
        Scene.Open();
        Click(Find("Mains/CU3/Fes"));

        // The tool is expected in slot 0, renamed Fes, with its picture on the slot's first child.
        // The room object is destroyed and its path is the only entry in DeletePaths, and the
        // Tools pref lists the tools split by '|', each name before the first ','.
        Transform slot = Tools.ToolRoot.GetChild(0);
        Assert.Equal("Fes", slot.name);
        Assert.Equal("Fes", slot.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Null(Find("Mains/CU3/Fes"));
        Assert.Equal("Mains/CU3/Fes", PlayerPrefs.GetString("DeletePaths"));
        Assert.Equal(new[] { "Fes" }, PlayerPrefs.GetString("Tools").Split('|').Select(t => t.Split(',')[0]));
    }

    [Fact]
    public void PickUpWithNoFreeSlotAddsOne()
    {
        Add<PickUpTool>("Mains/CU3/Match");
        Scene.Open();
        Give("Fes");
        Give("String");
        Give("Camera");
        Click(Find("Mains/CU3/Match"));
        // With all three slots filled by Give, a fourth pick-up is expected to add a slot rather
        // than fail.
        Assert.Equal(4, Tools.ToolRoot.childCount);
        Assert.Equal(new[] { "Fes", "String", "Camera", "Match" }, Inventory());
    }

    [Fact]
    public void SelectShowsTheNameAndTheReadingGlassAndAClickAgainUnselects()
    {
        Scene.Open();
        Transform jug = Give("BigWarter5", ToolType.CanRead);
        Transform fes = Give("Fes");
        Select("BigWarter5");
        Assert.Equal(jug, Tools.usingTool);
        // Selecting swaps the slot's sprite between the activing and unactiving sprites from
        // Scene.Build. The name text is the en-US one, since GameTest sets that culture.
        Assert.Equal("activing", jug.GetComponent<Image>().sprite.name);
        Assert.Equal("Full big jug (5 l)", Scene.tools.toolName.text);
        // The reading glass shows while the CanRead jug is selected; selecting Fes, a Normal tool,
        // hides it again.
        Assert.True(Scene.tools.readingGlass.gameObject.activeSelf);

        Select("Fes");
        Assert.Equal(fes, Tools.usingTool);
        Assert.Equal("unactiving", jug.GetComponent<Image>().sprite.name);
        Assert.False(Scene.tools.readingGlass.gameObject.activeSelf);

        // Selecting the tool that is already selected clears Tools.usingTool and sets its slot
        // back to unactiving.
        Select("Fes");
        Assert.Null(Tools.usingTool);
        Assert.Equal("unactiving", fes.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AnEmptySlotDoesNothing()
    {
        Scene.Open();
        // Slot 0 still holds no tool, so clicking it leaves nothing selected.
        Click(Tools.ToolRoot.GetChild(0));
        Assert.Null(Tools.usingTool);
    }

    [Theory]
    [InlineData("zh-CN", "鸟食")]
    [InlineData("ja-JP", "鳥の餌")]
    [InlineData("fr-FR", "Bird food")]
    public void TheToolsNameIsInTheSystemsLanguage(string culture, string name)
    {
        // The culture set here replaces GameTest's en-US; fr-FR is expected to get the English
        // name.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Scene.Open();
        Give("Fes");
        Select("Fes");
        Assert.Equal(name, Scene.tools.toolName.text);
    }

    [Fact]
    public void TheReadingGlassOpensTheCloseUpAndClosesTheOneBefore()
    {
        Scene.Open();
        Give("BigWarter3", ToolType.CanRead);
        Give("SmallWarter1", ToolType.CanRead);
        Select("BigWarter3");
        Click(Scene.tools.readingGlass);
        // Each read puts a Warters close-up under PanelManager's usingRoot, with its WarterShow
        // picture named after the tool. A second read replaces the first, leaving one child.
        Transform root = PanelManager.GetInstance().usingRoot;
        Assert.Equal("BigWarter3", root.Find("Warters").GetComponent<WarterShow>().pic.sprite.name);

        Select("SmallWarter1");
        Click(Scene.tools.readingGlass);
        Assert.Equal(1, root.childCount);
        Assert.Equal("SmallWarter1", root.Find("Warters").GetComponent<WarterShow>().pic.sprite.name);

        // An UnloadUsingS appearing under a room is expected, one frame later, to empty usingRoot.
        Add<UnloadUsingS>("Mains/CU5");
        Host.Run(0.1f);
        Assert.Equal(0, root.childCount);
    }

    [Fact]
    public void ReadingWithNoToolSelectedDoesNothing()
    {
        Scene.Open();
        Scene.tools.ReadTool();
        Host.Run(0.1f);
        Assert.Equal(0, PanelManager.GetInstance().usingRoot.childCount);
    }

    [Fact]
    public void UseRunsTheActionAndTheLastUseTakesTheToolAway()
    {
        Image door = Img("Mains/CU3/Door");
        Scene.Open();
        Transform slot = Give("Match");
        // With two uses, the slot click after the first UseTool runs the callback and keeps the
        // tool and its picture. The second UseTool passes a null callback; a second of frames
        // later the slot is empty, nothing is selected, and no Image under the panel still shows
        // the Match sprite.
        slot.GetComponent<ClickOnTools>().SetUseTimes(2);
        Select("Match");
        bool done = false;
        Tools.UseTool(door.transform, 0.1f, () => done = true);
        Click(slot);
        Assert.True(done);
        Assert.Equal(new[] { "Match" }, Inventory());
        Assert.Equal(1, slot.childCount);
        Select("Match");
        Tools.UseTool(door.transform, 0.1f, null);
        Host.Run(1);
        Assert.Empty(Inventory());
        Assert.Equal(0, slot.childCount);
        Assert.Null(Tools.usingTool);
        Assert.DoesNotContain(PanelManager.panel.gameObject.GetComponentsInChildren<Image>(), i => i.sprite != null && i.sprite.name == "Match");
    }

    [Fact]
    public void DecreaseToolTakesAUseByName()
    {
        Scene.Open();
        Give("Fes");
        Give("String").GetComponent<ClickOnTools>().SetUseTimes(2);
        // DecreaseTool works by name: String drops from 2 uses to 1 and stays, Fes drops to none
        // and leaves, so slot 0 (the one Fes had) loses its picture child.
        Tools.DecreaseTool("String");
        Tools.DecreaseTool("Fes");
        Host.Run(0.1f);
        Assert.Equal(new[] { "String" }, Inventory());
        Assert.Equal(0, Tools.ToolRoot.GetChild(0).childCount);
    }

    [Fact]
    public void TheSavedGameIsAppliedOnTheNextStart()
    {
        // Room is built the same way both times, so each assertion after the restart shows a saved
        // change overriding the state Room gave the object.
        void Room()
        {
            Make("Mains/CU1/Wood");
            Make("Mains/CU1/Fire", false);
            Make("Mains/CU1/Smoke");
            Make("Mains/CU1/Ash", false);
            Scene.Open();
        }
        Room();
        GameSave.instance.SaveDeletePath("Mains/CU1/Wood");
        // GetEntirePath turns the Fire transform into the path string that the other Save calls
        // are given directly.
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(Find("Mains/CU1/Fire")));
        GameSave.instance.SaveSetFalse("Mains/CU1/Smoke");
        GameSave.instance.SaveSetFalse("Mains/CU1/Ash");
        // Ash is both set false and opened; after the restart it is shown, so the opened path
        // wins.
        GameSave.instance.SaveOpenPath("Mains/CU1/Ash");
        Give("Match", ToolType.CanRead);
        // The tools are written only by this call; the Match given above comes back with its
        // CanRead type.
        GameSave.instance.SaveTools();

        Scene.Build();
        Room();
        Assert.Null(Find("Mains/CU1/Wood"));
        Assert.True(Find("Mains/CU1/Fire").gameObject.activeSelf);
        Assert.False(Find("Mains/CU1/Smoke").gameObject.activeSelf);
        Assert.True(Find("Mains/CU1/Ash").gameObject.activeSelf);
        Assert.Equal(new[] { "Match" }, Inventory());
        Assert.Equal(ToolType.CanRead, Tools.ToolRoot.Find("Match").GetComponent<ClickOnTools>().type);
    }
}
