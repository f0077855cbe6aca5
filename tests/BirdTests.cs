/*
 * Drives CU5's bird scripts in a scene built fresh for each test. The Bird helper wires a BirdEat,
 * and the BirdEat2 on the body, to objects under Mains/CU5. The tests then run frames and read
 * back rotations, positions, activity and prefs. A second Scene.Build inside a test starts the
 * game again with the prefs written so far, and the tool tests go through GameTest.Use, so each
 * give, select and click reaches a live inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The birds of CU5.
public class BirdTests : GameTest
{
    // A bird whose BirdEat stands on "Mains/CU5/<bird>/Eat" (Bird1, Bird3) or on the bird (Bird2),
    // with the body's BirdEat2 off until the bird wants food.
    static BirdEat Bird(string bird, string inInventory = "")
    {
        // ShitPos stands at (3, -2); the drop assertions below expect exactly this x of 3 and y of
        // -2, so both change together.
        Make("Mains/CU5/ShitPos").transform.position = new Vector3(3, -2, 0);
        BirdEat eat = Add<BirdEat>("Mains/CU5/" + (bird == "Bird2" ? bird : bird + "/Eat"));
        eat.head = Make("Mains/CU5/Head").transform;
        eat.fe = Make("Mains/CU5/Fe", false).transform;
        eat.shit = Make("Mains/CU5/Shit", false).transform;
        eat.fesTool = Make("Mains/CU5/FesTool", false).transform;
        eat.shitPos = Find("Mains/CU5/ShitPos");
        eat.body = Make("Mains/CU5/Body").transform;
        BirdEat2 eat2 = eat.body.gameObject.AddComponent<BirdEat2>();
        // BirdEat2 starts disabled, so in the Bird2 theory enabled reads true only if something
        // during the run switched it on.
        eat2.enabled = false;
        eat2.head = eat.head;
        eat2.fe = eat.fe;
        eat2.shitPos = eat.shitPos;
        eat2.fesTool = eat.fesTool;
        // The panel is switched on and the optional tool given before Host.Run, so the tool is
        // already in a slot when the first frames run.
        Scene.panel.gameObject.SetActive(true);
        if (inInventory != "") Give(inInventory);
        Host.Run(0.1f);
        return eat;
    }

    [Fact]
    public void Bird1DropsItsItemTheFirstTimeAndShowsItDroppedAfter()
    {
        BirdEat eat = Bird("Bird1");
        // At 1.4 s the head is expected mid-turn with nothing dropped; by 3.4 s the drop is shown
        // at ShitPos's x of 3, with the head back at 0 and its object hidden.
        Host.Run(1.4f);
        Assert.NotEqual(0, eat.head.eulerAngles.z);
        Assert.False(eat.shit.gameObject.activeSelf);
        Host.Run(2);
        Assert.True(eat.shit.gameObject.activeSelf);
        Assert.Equal(3, eat.shit.position.x, 3);
        Assert.Equal(0, eat.head.eulerAngles.z, 3);
        Assert.False(eat.fe.gameObject.activeSelf);
        // After Scene.Build, a new Bird1 is expected to show the drop within half a second,
        // already at y -2 with the head not turned, so the saved state is applied rather than
        // replayed.
        Assert.Equal(6, PlayerPrefs.GetInt("ShitOut"));

        Scene.Build();
        eat = Bird("Bird1");
        Host.Run(0.5f);
        Assert.True(eat.shit.gameObject.activeSelf);
        Assert.Equal(-2, eat.shit.position.y, 3);
        Assert.Equal(0, eat.head.eulerAngles.z, 3);
    }

    [Theory]
    [InlineData(false, "", true)]
    [InlineData(true, "Fes", true)]
    [InlineData(true, "", false)]
    public void Bird2NodsForFoodUntilFedAndTheFesToolIsGone(bool fed, string inInventory, bool nods)
    {
        // Rows: an unfed bird nods, a fed bird nods while Fes is still held, and a fed bird with
        // no Fes stops; either way FesTool ends up shown at x 3.
        if (fed) Steps.AddStep("CU5Fe");
        BirdEat eat = Bird("Bird2", inInventory);
        Host.Run(1.5f);
        Assert.Equal(nods, eat.body.GetComponent<BirdEat2>().enabled);
        Assert.Equal(nods, eat.head.eulerAngles.z > 1);
        Host.Run(2);
        Assert.True(eat.fesTool.gameObject.activeSelf);
        Assert.Equal(3, eat.fesTool.position.x, 3);
        Assert.Equal(nods, eat.fe.GetComponent<UnityEngine.UI.Image>().color.a < 0.1f);
    }

    [Theory]
    [InlineData("Fes")]
    [InlineData("String")]
    public void FeedingBird2ShowsWhatTheToolCallsFor(string tool)
    {
        // The UsingToolCombine lists only the tool under test, and its one open target is the
        // hidden Bird2Fed that carries BirdEat2ByTool.
        BirdEat2UsingTool bird = Add<BirdEat2UsingTool>("Mains/CU5/Bird2Eat");
        UsingToolCombine combine = bird.gameObject.AddComponent<UsingToolCombine>();
        combine.usingToolNames = new List<string> { tool };
        BirdEat2ByTool byTool = Add<BirdEat2ByTool>("Mains/CU5/Bird2Fed", false);
        combine.openTars = new List<GameObject> { byTool.gameObject };
        byTool.head = Make("Mains/CU5/Bird2Fed/Head", false);
        byTool.body = Make("Mains/CU5/Bird2Fed/Body", false);
        byTool.stringingBird = Make("Mains/CU5/Stringing", false);
        byTool.feTool = Make("Mains/CU5/Fes");
        byTool.feTool.AddComponent<PickUpTool>();
        Scene.Open();
        Use(tool, bird);
        // usingToolName is static and keeps the last tool used. With Fes the fed head and body
        // show; with String the Stringing object shows, its path lands in OpenPaths, and the Fes
        // lying in the room ends up in the inventory.
        Assert.Equal(tool, BirdEat2UsingTool.usingToolName);
        Assert.Equal(tool == "Fes", byTool.head.activeSelf && byTool.body.activeSelf);
        Assert.Equal(tool == "String", byTool.stringingBird.activeSelf);
        Assert.Equal(tool == "String", PlayerPrefs.GetString("OpenPaths").Contains("Mains/CU5/Stringing"));
        Assert.Equal(tool == "String" ? new[] { "Fes" } : new string[0], Inventory());
    }

    [Fact]
    public void Bird1ChangeGivesItsTool()
    {
        Bird1Change change = Add<Bird1Change>("Mains/CU5/Bird1Key");
        change.initToolName = "Shit";
        Scene.Open();
        // Clicking Bird1Key is expected to add initToolName to the inventory as a CanRead tool.
        Click(change);
        Assert.Equal(new[] { "Shit" }, Inventory());
        Assert.Equal(ToolType.CanRead, Tools.ToolRoot.Find("Shit").GetComponent<ClickOnTools>().type);
    }
}
