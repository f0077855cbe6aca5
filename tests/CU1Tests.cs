/*
 * Exercises CU1's stove, the pieces around it and the liquid it heats. The scripts covered are
 * PutByUsingName with its three woods and the match, ShowByGrids, HeJinLiquidCheck with
 * BTN_PullLiquid, and CU1RUDoorClose. Stove and Window build the objects each script points to and
 * open the scene; the tests then use tools or click, and read activity, Find results and prefs.
 * The prefs carry state between the scripts: the stove writes wood and MatchFire, and the window
 * reads wood, pull, CU1RUOpen and Bowing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// CU1's stove, its fire and the liquid it heats.
public class CU1Tests : GameTest
{
    // The stove: three woods put in turn, the match, and the fires from the stage given on.
    static PutByUsingName Stove(int stage = 1)
    {
        Tip("Wood1", "Wood2", "Wood3");
        PutByUsingName put = Add<PutByUsingName>("Mains/CU1/Stove");
        put.usingName = new List<string> { "Wood1", "Wood2", "Wood3" };
        put.correctShows1 = Objs("CU1", false, "Wood1In");
        put.correctHides1 = Objs("CU1", true, "EmptyStove");
        put.correctShows2 = Objs("CU1", false, "Wood2In");
        put.correctHides2 = Objs("CU1", false, "Wood1In");
        put.correctShows3 = Objs("CU1", false, "Wood3In");
        put.correctHides3 = Objs("CU1", false, "Wood2In");
        put.uncorrectShows = Objs("CU1", false, "Sparks");
        put.uncorrectHides = Objs("CU1", true, "Smoke");
        // Only the fires from stage up to 3 are set, so the fields below stage stay null. That is
        // how a test puts the stove at a later stage: stage 2 sets fire2, fire22, fire3 and
        // fire33.
        for (int i = stage; i <= 3; i++)
        {
            // The fields are reached by name through reflection: fireN gets a hidden FireN and
            // fireNN a shown FireNN. GetField gives null for an unknown name, so renaming a field
            // makes SetValue throw here.
            typeof(PutByUsingName).GetField("fire" + i).SetValue(put, Make("Mains/CU1/Fire" + i, false));
            typeof(PutByUsingName).GetField("fire" + i + i).SetValue(put, Make("Mains/CU1/Fire" + i + i));
        }
        put.grids = Make("Mains/CU1/Grids", false);
        put.doorOpenPut = Make("Mains/CU1/DoorOpenPut", false);
        put.woodIn = Make("Mains/CU1/Wood3In", false);
        put.RDFire = Make("Mains/CU1/RDFire", false);
        // These are the lit and dark CU1HeJinScene objects, which the match test expects to swap.
        Make("Mains/CU1/CU1HeJinMain/CU1HeJinScene_L", false);
        Make("Mains/CU1/CU1HeJinMain/CU1HeJinScene_D");
        Scene.Open();
        return put;
    }

    [Fact]
    public void EachWoodShowsItsStageAndRemovesTheOneBeforeForGood()
    {
        PutByUsingName put = Stove();
        Use("Wood1", put);
        Assert.True(Find("Mains/CU1/Wood1In").gameObject.activeSelf);
        // A null from Find means the object was destroyed, not just hidden.
        Assert.Null(Find("Mains/CU1/EmptyStove"));
        Use("Wood2", put);
        Assert.True(Find("Mains/CU1/Wood2In").gameObject.activeSelf);
        Assert.Null(Find("Mains/CU1/Wood1In"));
        Assert.Empty(Inventory());

        // The rebuild keeps the prefs written so far, so the second Stove restores from them:
        // EmptyStove, Wood1In and Fire1 stay gone, and Wood2In is shown.
        Scene.Build();
        Stove();
        Assert.Null(Find("Mains/CU1/EmptyStove"));
        Assert.Null(Find("Mains/CU1/Wood1In"));
        Assert.Null(Find("Mains/CU1/Fire1"));
        Assert.True(Find("Mains/CU1/Wood2In").gameObject.activeSelf);
    }

    [Fact]
    public void TheMatchLightsTheWoodIn()
    {
        PutByUsingName put = Stove();
        put.woodIn.SetActive(true);
        Use("Match", put);
        // MatchFire is saved as 6, the value the door test below pairs with a shown CU1HeJinMain
        // to remove the RU door's put.
        Assert.Equal(6, PlayerPrefs.GetInt("MatchFire"));
        Assert.False(put.woodIn.activeSelf);
        Assert.True(put.RDFire.activeSelf && put.grids.activeSelf);
        Assert.True(Find("Mains/CU1/CU1HeJinMain/CU1HeJinScene_L").gameObject.activeSelf);
        Assert.False(Find("Mains/CU1/CU1HeJinMain/CU1HeJinScene_D").gameObject.activeSelf);
        Assert.Contains("Secondary/CU1RU/CU1RUDoorOpenPut", PlayerPrefs.GetString("DeletePaths"));
    }

    /// <summary>
    /// Each row pairs a stage with the wood pref a plain click should leave, the stage digit
    /// written twice: stage 2 expects Fire22 shown, Fire2 hidden and wood 22.
    /// </summary>
    [Theory]
    [InlineData(1, 11)]
    [InlineData(2, 22)]
    [InlineData(3, 33)]
    public void AnyOtherClickShowsTheDoorPutAndMovesTheFireOn(int stage, int wood)
    {
        PutByUsingName put = Stove(stage);
        // The click carries no tool, so the uncorrect lists apply: Sparks is shown and Smoke is
        // hidden.
        put.grids.SetActive(true);
        Scene.Click(put.gameObject);
        Assert.True(put.doorOpenPut.activeSelf);
        Assert.True(Find("Mains/CU1/Sparks").gameObject.activeSelf);
        Assert.False(Find("Mains/CU1/Smoke").gameObject.activeSelf);
        Assert.True(Find("Mains/CU1/Fire" + stage + stage).gameObject.activeSelf);
        Assert.False(Find("Mains/CU1/Fire" + stage).gameObject.activeSelf);
        Assert.Equal(wood, PlayerPrefs.GetInt("wood"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void TheGridsShowTheFirstFireLeft(int stage)
    {
        // ShowByGrids gets the same reflected fire fields. A click at stage 1 or 3 is expected to
        // show FireN, hide FireNN, save FireNN's path in FalsePaths and set wood to the plain
        // stage number.
        ShowByGrids grids = Add<ShowByGrids>("Mains/CU1/Grids");
        for (int i = stage; i <= 3; i++)
        {
            typeof(ShowByGrids).GetField("fire" + i).SetValue(grids, Make("Mains/CU1/Fire" + i, false));
            typeof(ShowByGrids).GetField("fire" + i + i).SetValue(grids, Make("Mains/CU1/Fire" + i + i));
        }
        Scene.Open();
        Click(grids);
        Assert.True(Find("Mains/CU1/Fire" + stage).gameObject.activeSelf);
        Assert.False(Find("Mains/CU1/Fire" + stage + stage).gameObject.activeSelf);
        Assert.Equal(stage, PlayerPrefs.GetInt("wood"));
        Assert.Contains("Mains/CU1/Fire" + stage + stage, PlayerPrefs.GetString("FalsePaths"));
    }

    // The liquid's window, opened once the prefs are as the earlier steps leave them.
    static HeJinLiquidCheck Window(int wood, int pull, int open, int bowing)
    {
        // The prefs are written, and the window object is made inactive, before Scene.Open; the
        // window is switched on only afterwards, so it starts with these values.
        PlayerPrefs.SetInt("wood", wood);
        PlayerPrefs.SetInt("pull", pull);
        PlayerPrefs.SetInt("CU1RUOpen", open);
        PlayerPrefs.SetInt("Bowing", bowing);
        foreach (string n in new[] { "Liquid1", "Liquid2", "Liquid3", "Hot1Main", "Hot2Main", "Hot3Main" })
        {
            Make("Mains/CU1/CU1HeJinMain/" + n, false);
        }
        Make("Mains/CU1/EmptyBow");
        Make("Mains/CU1/EmptyBow3");
        Make("Mains/CU1/WarterBox1", false);
        Make("Mains/CU1/WarterBox3", false);
        HeJinLiquidCheck check = Add<HeJinLiquidCheck>("Secondary/Window", false);
        foreach (string n in new[] { "liquid1", "liquid2", "liquid3", "hot1", "hot2", "hot3" })
        {
            // Each sprite is named after its field, so a test can tell from ima.sprite.name which
            // of the six was chosen.
            typeof(HeJinLiquidCheck).GetField(n).SetValue(check, new Sprite { name = n });
        }
        BTN_PullLiquid pull3 = Add<BTN_PullLiquid>("Secondary/Window/Pull");
        check.btn = pull3.gameObject.AddComponent<Button>();
        // The window's button is wired to ClickTheButton through a Button, so Click(check.btn)
        // reaches it only while interactable is true.
        check.btn.onClick.AddListener(pull3.ClickTheButton);
        pull3.lightingWindow = check.gameObject;
        pull3.openDoorPut = Make("Secondary/CU1RU/DoorOpenPut", false);
        Scene.Open();
        check.gameObject.SetActive(true);
        Host.Run(0.5f);
        return check;
    }

    /// <summary>
    /// Columns: wood, pull, CU1RUOpen and Bowing, then the expected sprite, shown object, button
    /// state and imaName. Wood 11 with everything else set shows liquid1 and allows a pull. Wood 22
    /// with pull 2 shows hot2. Wood 33 with Bowing 0 shows liquid3 with the button off. Wood 3
    /// gives hot3 just as pull 3 does.
    /// </summary>
    [Theory]
    [InlineData(11, 0, 6, 6, "liquid1", "Liquid1", true, "L1")]
    [InlineData(22, 2, 0, 0, "hot2", "Hot2Main", false, "H2")]
    [InlineData(33, 0, 6, 0, "liquid3", "Liquid3", false, "L3")]
    [InlineData(33, 3, 6, 6, "hot3", "Hot3Main", false, "H3")]
    [InlineData(3, 0, 0, 0, "hot3", "Hot3Main", false, "H3")]
    public void TheWindowShowsWhatTheWoodAndPullCallFor(int wood, int pull, int open, int bowing, string sprite, string shown, bool canPull, string imaName)
    {
        HeJinLiquidCheck check = Window(wood, pull, open, bowing);
        Assert.Equal(sprite, check.ima.sprite.name);
        Assert.Equal(1, check.ima.color.a, 3);
        Assert.True(Find("Mains/CU1/CU1HeJinMain/" + shown).gameObject.activeSelf);
        Assert.Equal(canPull, check.btn.interactable);
        Assert.Equal(imaName, check.imaName);
    }

    [Theory]
    [InlineData(11, 1, "1")]
    [InlineData(33, 6, "3")]
    public void ThePullButtonPullsTheLiquidShown(int wood, int pulled, string n)
    {
        // A pull from the wood-11 window sets pull to 1, and from the wood-33 window to 6. Either
        // one switches to the hot sprite and main, destroys the matching EmptyBow (the plain one
        // for 1) and shows its WarterBox.
        HeJinLiquidCheck check = Window(wood, 0, 6, 6);
        Click(check.btn);
        Assert.Equal(pulled, PlayerPrefs.GetInt("pull"));
        Assert.Equal("hot" + n, check.ima.sprite.name);
        Assert.True(Find("Mains/CU1/CU1HeJinMain/Hot" + n + "Main").gameObject.activeSelf);
        Assert.Null(Find("Mains/CU1/EmptyBow" + (n == "1" ? "" : n)));
        Assert.True(Find("Mains/CU1/WarterBox" + n).gameObject.activeSelf);
        Assert.False(check.btn.interactable);
        // After either pull the button is no longer interactable. For the first liquid it stays
        // visible; for the third it is hidden and the RU door put is shown.
        Assert.Equal(n == "3", Find("Secondary/CU1RU/DoorOpenPut").gameObject.activeSelf);
        Assert.Equal(n != "3", check.btn.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(6, true, true)]
    [InlineData(0, true, false)]
    [InlineData(6, false, false)]
    public void TheDoorClosesOnceTheFireIsLitAndTheLiquidShown(int matchFire, bool hejin, bool removed)
    {
        // Rows: with MatchFire 6 and CU1HeJinMain shown, the put is destroyed and DeletePaths
        // holds exactly its path; if either is missing, the put is kept.
        CU1RUDoorClose door = Add<CU1RUDoorClose>("Secondary/CU1RU/Door");
        door.close = Make("Secondary/CU1RU/CU1RUDoorOpenPut");
        door.hejin = Make("Mains/CU1/CU1HeJinMain", hejin);
        Scene.Open();
        PlayerPrefs.SetInt("MatchFire", matchFire);
        Click(door);
        Assert.Equal(removed, Find("Secondary/CU1RU/CU1RUDoorOpenPut") == null);
        Assert.Equal(removed, PlayerPrefs.GetString("DeletePaths") == "Secondary/CU1RU/CU1RUDoorOpenPut");
    }
}
