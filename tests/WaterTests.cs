/*
 * Tests for the water puzzles in the third close-up: the water source, pouring between jugs, the
 * two-tray balance and the box that rejects weights. Each test builds only the objects it needs at
 * fixed paths, wires their fields, opens the scene, then uses or clicks items through the GameTest
 * helpers. It checks inventory, sprite names, tray heights, the hand angle and recorded steps.
 * Pour and Balance are shared setups, and Balance keeps the trays and hand in fields that the
 * balance tests read afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The water source, pouring, the balance scale and its wrong weights.
public class WaterTests : GameTest
{
    [Theory]
    [InlineData("BigWarter0", "BigWarter5")]
    [InlineData("SmallWarter0", "SmallWarter3")]
    [InlineData("BigWarter3", "BigWarter0")]
    [InlineData("SmallWarter2", "SmallWarter0")]
    [InlineData("Match", "Match")]
    public void TheWaterSourceFillsAnEmptyJugAndEmptiesAFilledOne(string jug, string after)
    {
        // The source's two images are wired before Scene.Open, and both start inactive.
        GetWarter source = Add<GetWarter>("Mains/CU3/WaterSource");
        source.getting = Img("Mains/CU3/WaterSource/Getting", false);
        source.pulling = Img("Mains/CU3/WaterSource/Pulling", false);
        Scene.Open();
        Use(jug, source, ToolType.CanRead);
        // Each jug is swapped for its opposite state, so the inventory holds only the result:
        // BigWarter0 becomes BigWarter5 and BigWarter3 becomes BigWarter0. The Match row shows
        // that an item that is not a jug comes back unchanged.
        Assert.Equal(new[] { after }, Inventory());
        Assert.Equal(after, Tools.ToolRoot.Find(after).GetChild(0).GetComponent<Image>().sprite.name);
    }

    // The jug shown in the close-up, then another poured into it.
    static GameObject Pour(string shown, string pourer)
    {
        Scene.Open();
        Give(shown, ToolType.CanRead);
        // When both names match, only one item is given and nothing else is selected, so the
        // close-up is clicked with the shown jug itself still selected.
        if (pourer != shown) Give(pourer, ToolType.CanRead);
        Select(shown);
        Click(Scene.tools.readingGlass);
        // The reading glass opens the close-up under usingRoot, and this test finds it by the name
        // "Warters".
        GameObject closeUp = PanelManager.GetInstance().usingRoot.Find("Warters").gameObject;
        if (pourer != shown) Select(pourer);
        Scene.Click(closeUp);
        return closeUp;
    }

    [Theory]
    [InlineData("SmallWarter0", "BigWarter5", "SmallWarter3", "BigWarter2")]
    [InlineData("BigWarter3", "SmallWarter3", "BigWarter5", "SmallWarter1")]
    [InlineData("BigWarter1", "SmallWarter2", "BigWarter3", "SmallWarter0")]
    public void PouringFillsTheJugShownUpToItsSize(string shown, string pourer, string shownAfter, string pourerAfter)
    {
        // Worked rows: SmallWarter0 with BigWarter5 moves 3 units and leaves SmallWarter3 and
        // BigWarter2. BigWarter3 with SmallWarter3 moves only 2 units, because the big jug tops
        // out at 5, which leaves SmallWarter1.
        GameObject closeUp = Pour(shown, pourer);
        Assert.Equal(new[] { shownAfter, pourerAfter }, Inventory());
        Assert.Equal(shownAfter, closeUp.GetComponent<GlassPullWarter>().showPic.GetComponent<Image>().sprite.name);
        // A pour that succeeds closes the close-up and clears the selected tool.
        Assert.Equal(0, PanelManager.GetInstance().usingRoot.childCount);
        Assert.Null(Tools.usingTool);
    }

    [Theory]
    [InlineData("BigWarter5", "SmallWarter1")]
    [InlineData("SmallWarter3", "BigWarter2")]
    [InlineData("BigWarter2", "SmallWarter0")]
    [InlineData("BigWarter2", "BigWarter2")]
    public void PouringIntoAFullJugFromAnEmptyOneOrTheSameDoesNothing(string shown, string pourer)
    {
        Pour(shown, pourer);
        // Nothing is taken or changed, and the close-up stays open with its one child.
        Assert.Equal(pourer == shown ? new[] { shown } : new[] { shown, pourer }, Inventory());
        Assert.Equal(1, PanelManager.GetInstance().usingRoot.childCount);
    }

    /// <summary>
    /// These fields are set by Balance and read by the balance tests after it returns.
    /// </summary>
    TP_UP_Down left, right;
    Transform hand;

    // Two trays, where they stand level (y 0), low (y -1) and high (y 1), the middle hand, and the
    // places to click to put on them. The item put on a tray is a copy of a template.
    GameObject Balance()
    {
        var template = new GameObject("Templates");
        template.SetActive(false);
        var item = new GameObject("TrayItem");
        item.transform.SetParent(template.transform, false);
        item.AddComponent<Image>();
        item.AddComponent<PickUpTool>();
        item.AddComponent<ClickToReMovePRef>();
        // The Scale object itself is the level height y0, Y1 is the low height at -1 and Y2 is the
        // high height at 1.
        Make("Mains/CU3/Scale/Y1").transform.position = new Vector3(0, -1, 0);
        Make("Mains/CU3/Scale/Y2").transform.position = new Vector3(0, 1, 0);
        hand = Make("Mains/CU3/Scale/Hand").transform;
        foreach (string side in new[] { "LeftBow", "RightBow" })
        {
            TP_UP_Down tray = Add<TP_UP_Down>("Mains/CU3/Scale/" + side);
            tray.y0 = Find("Mains/CU3/Scale");
            tray.y1 = Find("Mains/CU3/Scale/Y1");
            tray.y2 = Find("Mains/CU3/Scale/Y2");
            tray.middleHand = hand;
            PutOnTP put = Add<PutOnTP>("Mains/CU3/Scale/Put" + side);
            put.tpPanel = tray;
            // The item is parented under an inactive template, so it stays hidden while each put
            // copies it onto a tray.
            put.initGo = item;
        }
        left = Find("Mains/CU3/Scale/LeftBow").GetComponent<TP_UP_Down>();
        right = Find("Mains/CU3/Scale/RightBow").GetComponent<TP_UP_Down>();
        // Each tray holds a link to the other, so both move together in opposite directions.
        left.panelOther = right.transform;
        right.panelOther = left.transform;
        Scene.Open();
        return item;
    }

    [Fact]
    public void TheWeightsLevelWithFaMa1AndTheTraysKeepThemAcrossARestart()
    {
        Balance();
        Give("FaMaA");
        Give("BigWarter5");
        Use("SmallWarter1", Find("Mains/CU3/Scale/PutLeftBow"));
        Assert.Equal("SmallWarter1", left.transform.GetChild(0).name);
        // With the right tray empty, one jug on the left drops it to -1 and turns the hand to 40
        // degrees.
        Assert.Equal(-1, left.transform.position.y, 3);
        Assert.Equal(40, hand.eulerAngles.z, 3);

        Use("FaMa1", Find("Mains/CU3/Scale/PutRightBow"));
        // SmallWarter1 against FaMa1 levels both trays and records FaMaCorrect. The item on the
        // left then stops taking clicks.
        Assert.Equal(0, left.transform.position.y, 3);
        Assert.Equal(0, right.transform.position.y, 3);
        Assert.True(Steps.CheckStep("FaMaCorrect"));
        Assert.Empty(Inventory());
        Assert.False(left.transform.GetChild(0).GetComponent<Image>().raycastTarget);

        // Rebuilding the scene and running Balance again acts as a restart, and the tray contents
        // come back from saved state.
        Scene.Build();
        Balance();
        Assert.Equal("SmallWarter1", left.transform.GetChild(0).name);
        Assert.Equal("FaMa1", right.transform.GetChild(0).name);
        Assert.Equal("FaMa1", right.transform.GetChild(0).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AClickOnTheItemClearsTheTrayAndGivesItBack()
    {
        Balance();
        Use("BigWarter5", Find("Mains/CU3/Scale/PutLeftBow"));
        Click(left.transform.GetChild(0));
        Assert.Equal(0, left.transform.childCount);
        // The tray's saved entry is kept under its own name and is cleared on removal.
        Assert.Equal(string.Empty, PlayerPrefs.GetString("LeftBow"));
        Assert.Equal(0, left.transform.position.y, 3);
        Assert.Equal(new[] { "BigWarter5" }, Inventory());
        Assert.Equal(ToolType.CanRead, Tools.ToolRoot.Find("BigWarter5").GetComponent<ClickOnTools>().type);
    }

    [Theory]
    [InlineData("FaMaA", "BigWarter4", 0, 0)]
    [InlineData("FaMaB", "BigWarter5", -1, 40)]
    [InlineData("SmallWarter2", "BigWarter3", 1, -40)]
    public void TheHeavierTrayGoesDown(string onLeft, string onRight, float leftY, float handAngle)
    {
        Balance();
        left.toolsOn = onLeft;
        right.toolsOn = onRight;
        // The tray contents are set directly and then weighed, and Host.Run gives the trays time
        // to move.
        left.UpDownByWeight(0);
        Host.Run(0.1f);
        Assert.Equal(leftY, left.transform.position.y, 3);
        Assert.Equal(-leftY, right.transform.position.y, 3);
        // eulerAngles reports angles from 0 to 360, so -40 is read back as 320.
        Assert.Equal((handAngle + 360) % 360, hand.eulerAngles.z, 3);
        // Levelling FaMaA against BigWarter4 still records no step, since only FaMa1 counts.
        Assert.False(Steps.CheckStep("FaMaCorrect"));
    }

    [Fact]
    public void AFullTrayOrAnotherToolTakesNothing()
    {
        Balance();
        Use("FaMaA", Find("Mains/CU3/Scale/PutLeftBow"));
        // The left tray is already full, so FaMaB stays in the inventory. Match is then refused by
        // the right tray.
        Use("FaMaB", Find("Mains/CU3/Scale/PutLeftBow"));
        Use("Match", Find("Mains/CU3/Scale/PutRightBow"));
        Assert.Equal(new[] { "FaMaB", "Match" }, Inventory());
        Assert.Equal(1, left.transform.childCount);
        Assert.Equal(0, right.transform.childCount);
    }

    [Theory]
    [InlineData("FaMaA", false, true)]
    [InlineData("FaMaA", true, false)]
    [InlineData("Match", false, false)]
    public void AWeightBeforeTheScaleIsSolvedShowsTheWrongImage(string tool, bool solved, bool shown)
    {
        FaMaGiveWrong wrong = Add<FaMaGiveWrong>("Mains/CU3/Box");
        wrong.wrongIma = Img("Mains/CU3/Wrong", false);
        Scene.Open();
        // Once FaMaCorrect is recorded, a weight no longer shows the wrong image.
        if (solved) Steps.AddStep("FaMaCorrect");
        Use(tool, wrong);
        Assert.Equal(shown, wrong.wrongIma.gameObject.activeSelf);
        // In every row the image is hidden again after 1.5 seconds.
        Host.Run(1.5f);
        Assert.False(wrong.wrongIma.gameObject.activeSelf);
    }
}
