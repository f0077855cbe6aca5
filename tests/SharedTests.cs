/*
 * Covers the scripts the rooms share: UsingToolCombine, StackRotateDoor with Children_StackRotate,
 * AutoOpenClose, ShowByLanguage and DiaSpeak, ShowByPrefs, ClicktoChangePrefs, DestoryBySteps,
 * EscapeFadeColor, PhoneShow and UnityADInteractable. Each test makes the objects the script's
 * fields point to, hidden if they should appear and shown if they should go, then opens the scene.
 * It reads back activity, Find results, colours, steps and prefs. Combine gives each target list a
 * matching list of names, which are made under Mains/CU5, the room named by sceneName.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pieces the rooms share.
public class SharedTests : GameTest
{
    static UsingToolCombine Combine()
    {
        UsingToolCombine combine = Add<UsingToolCombine>("Mains/CU5/Box");
        // The two tools count in list order, and step_Add is expected only once both have been
        // used.
        combine.usingToolNames = new List<string> { "Match", "String" };
        combine.step_Add = "CU5Box";
        combine.openTars = Objs("CU5", false, "OpenA", "OpenB");
        combine.closeTars = Objs("CU5", true, "CloseA", "CloseB");
        combine.finalOpenTars = Objs("CU5", false, "FinalOpen");
        combine.finalCloseTars = Objs("CU5", true, "FinalClose");
        combine.sceneName = "CU5";
        // The path names are made under the room that sceneName names, so PathOpenA is
        // Mains/CU5/PathOpenA.
        combine.openTarsPaths = new List<string> { "PathOpenA", "PathOpenB" };
        combine.closeTarsPaths = new List<string> { "PathCloseA", "PathCloseB" };
        combine.finalOpenTarsPaths = new List<string> { "PathFinalOpen" };
        combine.finalCloseTarsPaths = new List<string> { "PathFinalClose" };
        Objs("CU5", false, "PathOpenA", "PathOpenB", "PathFinalOpen");
        Objs("CU5", true, "PathCloseA", "PathCloseB", "PathFinalClose");
        Scene.Open();
        return combine;
    }

    [Fact]
    public void TheToolsUsedInTurnOpenTheirTargetsAndTheLastFinishes()
    {
        UsingToolCombine combine = Combine();
        Use("Match", combine);
        // After the first tool only the first entry of each list acts: OpenA and PathOpenA are
        // shown, CloseA and PathCloseA are destroyed, and the final lists wait.
        Assert.True(Find("Mains/CU5/OpenA").gameObject.activeSelf && Find("Mains/CU5/PathOpenA").gameObject.activeSelf);
        Assert.Null(Find("Mains/CU5/CloseA"));
        Assert.Null(Find("Mains/CU5/PathCloseA"));
        Assert.False(Find("Mains/CU5/FinalOpen").gameObject.activeSelf);
        Assert.False(Steps.CheckStep("CU5Box"));

        Use("String", combine);
        Assert.True(Find("Mains/CU5/OpenB").gameObject.activeSelf);
        Assert.Null(Find("Mains/CU5/CloseB"));
        Assert.True(Steps.CheckStep("CU5Box"));
        Assert.True(Find("Mains/CU5/FinalOpen").gameObject.activeSelf && Find("Mains/CU5/PathFinalOpen").gameObject.activeSelf);
        Assert.Null(Find("Mains/CU5/FinalClose"));
        Assert.Null(Find("Mains/CU5/PathFinalClose"));
        // The last tool also destroys the Box that carries the combine, and both tools are used
        // up.
        Assert.Null(Find("Mains/CU5/Box"));
        Assert.Empty(Inventory());
    }

    [Fact]
    public void AToolNotListedOrUsedAlreadyDoesNothing()
    {
        UsingToolCombine combine = Combine();
        // Fes is not listed and stays. The first Match counts as the first tool; the second, given
        // again by Use, repeats it and stays, so OpenB never shows.
        Use("Fes", combine);
        Use("Match", combine);
        Use("Match", combine);
        Assert.Equal(new[] { "Fes", "Match" }, Inventory());
        Assert.False(Find("Mains/CU5/OpenB").gameObject.activeSelf);
        Assert.False(Steps.CheckStep("CU5Box"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheStackDoorOpensWhenEveryPieceStandsAtItsPlace(bool doScale)
    {
        StackRotateDoor door = Add<StackRotateDoor>("Mains/Y1/Door");
        GameObject father = Make("Mains/Y1/Door/Father");
        Transform piece = Add<Children_StackRotate>("Mains/Y1/Door/Piece").transform;
        // The piece starts at (1, 0) and its place is at (-1, 0). With rotateAngle 90, each click
        // on the father turns the piece a quarter turn: (1, 0) goes to (0, 1), then to (-1, 0).
        piece.position = new Vector3(1, 0, 0);
        piece.GetComponent<Children_StackRotate>().correctPos = Make("Mains/Y1/Door/Place").transform;
        piece.GetComponent<Children_StackRotate>().correctPos.position = new Vector3(-1, 0, 0);
        door.gos = new List<Transform> { piece };
        door.fathers = new List<Transform> { father.transform };
        door.rotateAngle = 90;
        door.disA = father.transform;
        door.disB = Make("Mains/Y1/Door/DisB").transform;
        door.disB.position = new Vector3(1, 0, 0);
        // The first openTars entry is null; the door is still expected to open, and the second
        // entry is the one checked.
        door.openTars = new List<GameObject> { null, Make("Mains/Y1/DoorOpen", false) };
        // Both doScale values are expected to end the same way.
        door.doScale = doScale;
        door.closeTars = new List<GameObject> { Make("Mains/Y1/DoorShut") };
        door.sceneName = "Y1";
        door.path_Open = new List<string> { "Exit" };
        door.path_Close = new List<string> { "Lock" };
        door.destoryToolNames = new List<string> { "Fes" };
        Make("Mains/Y1/Exit", false);
        Make("Mains/Y1/Lock");
        Scene.Open();
        Give("Fes");

        // The first click leaves the piece off its place and the door shut. The second brings the
        // piece to (-1, 0), which shows DoorOpen and Exit, destroys DoorShut and Lock, saves
        // DoorShut in DeletePaths and takes Fes, listed in destoryToolNames.
        Scene.Click(father);
        Assert.Equal(0, piece.position.x, 3);
        Assert.Equal(1, piece.position.y, 3);
        Assert.False(Find("Mains/Y1/DoorOpen").gameObject.activeSelf);
        Scene.Click(father);
        Assert.Equal(-1, piece.position.x, 3);
        Assert.True(Find("Mains/Y1/DoorOpen").gameObject.activeSelf && Find("Mains/Y1/Exit").gameObject.activeSelf);
        Assert.Null(Find("Mains/Y1/DoorShut"));
        Assert.Null(Find("Mains/Y1/Lock"));
        Assert.Empty(Inventory());
        Assert.Contains("Mains/Y1/DoorShut", PlayerPrefs.GetString("DeletePaths"));
        // A third click, once the door is open, leaves the piece where it is.
        Scene.Click(father);
        Assert.Equal(-1, piece.position.x, 3);
    }

    [Fact]
    public void AutoOpenCloseFadesItsTargetsInAndOut()
    {
        AutoOpenClose auto = Add<AutoOpenClose>("Mains/Y3/Auto");
        auto.open = new List<GameObject> { Make("Mains/Y3/Shown", false) };
        auto.close = new List<GameObject> { Make("Mains/Y3/Gone") };
        // With time 0.5, a second of frames is enough for Shown to reach full alpha and for Gone
        // to be destroyed and saved as the only deleted path.
        auto.time = 0.5f;
        Scene.Open();
        Host.Run(1);
        Assert.True(auto.open[0].activeSelf);
        Assert.Equal(1, auto.open[0].GetComponent<Image>().color.a, 3);
        Assert.Null(Find("Mains/Y3/Gone"));
        Assert.Equal("Mains/Y3/Gone", PlayerPrefs.GetString("DeletePaths"));
    }

    [Theory]
    [InlineData("zh-CN", "Chinese")]
    [InlineData("ja-JP", "Japanese")]
    [InlineData("en-US", "English")]
    public void TheTextsShowInTheSystemsLanguage(string culture, string shown)
    {
        // Only the children for the culture's language are shown, on both the sign and the
        // dialogue: zh-CN Chinese, ja-JP Japanese, en-US English.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        ShowByLanguage sign = Add<ShowByLanguage>("Mains/Y1/Sign");
        sign.chinese = Make("Mains/Y1/Sign/Chinese");
        sign.english = Make("Mains/Y1/Sign/English");
        sign.japanese = Make("Mains/Y1/Sign/Japanese");
        DiaSpeak man = Add<DiaSpeak>("Mains/Y1/Man");
        man.openDia = Make("Mains/Y1/Dia", false);
        man.Chinese = Add<Text>("Mains/Y1/Dia/Chinese");
        man.English = Add<Text>("Mains/Y1/Dia/English");
        man.Japanese = Add<Text>("Mains/Y1/Dia/Japanese");
        Scene.Open();
        // Only 0.1 s of frames follow the click, so the dialogue is caught open; 2.5 s more and it
        // is expected closed.
        Host.Click(man.gameObject);
        Host.Run(0.1f);
        foreach (string language in new[] { "Chinese", "English", "Japanese" })
        {
            Assert.Equal(language == shown, Find("Mains/Y1/Sign/" + language).gameObject.activeSelf);
            Assert.Equal(language == shown, Find("Mains/Y1/Dia/" + language).gameObject.activeSelf);
        }
        Assert.True(man.openDia.activeSelf);
        Host.Run(2.5f);
        Assert.False(man.openDia.activeSelf);
    }

    [Fact]
    public void ASignWithNoTextForTheSystemsLanguageShowsNone()
    {
        // With ja-JP and only an English child, the English one is hidden.
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        ShowByLanguage sign = Add<ShowByLanguage>("Mains/Y1/Sign");
        sign.english = Make("Mains/Y1/Sign/English");
        Scene.Open();
        Assert.False(sign.english.activeSelf);
    }

    [Fact]
    public void ClothesChangeTheManAndGiveTheClothes()
    {
        DiaSpeak man = Add<DiaSpeak>("Mains/Y1/Man");
        man.openDia = Make("Mains/Y1/Dia", false);
        man.getClothes = Make("Mains/Y1/GetClothes", false);
        // Clothes replace the man's Image sprite, show GetClothes, keep the dialogue closed and
        // are used up.
        man.getClothesMan = new Sprite { name = "ManInClothes" };
        Scene.Open();
        Use("Clothes", man);
        Assert.Equal("ManInClothes", man.GetComponent<Image>().sprite.name);
        Assert.True(man.getClothes.activeSelf);
        Assert.False(man.openDia.activeSelf);
        Assert.Empty(Inventory());
    }

    [Theory]
    [InlineData(6, 6, true)]
    [InlineData(6, 0, false)]
    public void ShowByPrefsShowsItsTargetsWhenEveryPrefIs6(int a, int b, bool shows)
    {
        PlayerPrefs.SetInt("A", a);
        PlayerPrefs.SetInt("B", b);
        ShowByPrefs show = Add<ShowByPrefs>("Mains/CU5/Show");
        show.showPrefs = new List<string> { "A", "B" };
        // In both rows each target starts opposite to the expected state, so ShowByPrefs must set
        // both either way: with A and B both 6, Shown appears and Hidden goes; a 0 in B does the
        // reverse.
        show.showTars = Objs("CU5", !shows, "Shown");
        show.hideTars = Objs("CU5", shows, "Hidden");
        Scene.Open();
        Assert.Equal(shows, show.showTars[0].activeSelf);
        Assert.Equal(!shows, show.hideTars[0].activeSelf);
    }

    [Fact]
    public void AClickSetsThePref()
    {
        ClicktoChangePrefs click = Add<ClicktoChangePrefs>("Mains/CU1/Switch");
        click.prefsName = "CU1RUOpen";
        click.count = 6;
        Scene.Open();
        Click(click);
        Assert.Equal(6, PlayerPrefs.GetInt("CU1RUOpen"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DestoryByStepsRemovesItsObjectOnceTheStepIsDone(bool done)
    {
        // With the step added before the scene opens, Dark is destroyed at start; without it, Dark
        // is kept.
        if (done) Steps.AddStep("StarsFlash");
        DestoryBySteps destroy = Add<DestoryBySteps>("Mains/CU3/Stars");
        destroy.close = Make("Mains/CU3/Stars/Dark");
        destroy.stepName = "StarsFlash";
        Scene.Open();
        Assert.Equal(done, Find("Mains/CU3/Stars/Dark") == null);
    }

    [Fact]
    public void TheEscapeSignPopsInAndFlashesRedForEver()
    {
        EscapeFadeColor sign = Add<EscapeFadeColor>("Mains/Y3/Escape");
        Scene.Open();
        // By 1.7 s the sign has scaled to 1 and its green is below 0.1. Another 1.8 s brings green
        // above 0.9, and 1.8 s after that it is below 0.1 again, so the colour keeps cycling.
        Host.Run(1.7f);
        Assert.Equal(1, sign.transform.localScale.x, 3);
        Assert.True(sign.GetComponent<Image>().color.g < 0.1f);
        Host.Run(1.8f);
        Assert.True(sign.GetComponent<Image>().color.g > 0.9f);
        Host.Run(1.8f);
        Assert.True(sign.GetComponent<Image>().color.g < 0.1f);
    }

    [Fact]
    public void ThePhoneRingsAndOpensDaZhao()
    {
        AudioSource ring = Add<AudioSource>("Mains/Y1/Phone");
        ring.gameObject.AddComponent<PhoneShow>();
        Scene.Open();
        // On start the AudioSource is playing and a DaZhao object stands directly under the panel.
        Assert.True(ring.isPlaying);
        Assert.NotNull(PanelManager.panel.Find("DaZhao"));
    }

    [Fact]
    public void TheAdButtonWorksOnlyWhileAnAdIsReady()
    {
        Button ad = Add<Button>("Mains/Y1/Ad");
        ad.gameObject.AddComponent<UnityADInteractable>();
        Scene.Open();
        // adReady is false unless a test sets it, so the button starts non-interactable.
        Assert.False(ad.interactable);
        UnityAD.adReady = true;
        // Switching the object off and on is what makes UnityADInteractable read adReady again.
        // Setting adReady back to false afterwards leaves the button interactable and resets the
        // static for later tests.
        ad.gameObject.SetActive(false);
        ad.gameObject.SetActive(true);
        UnityAD.adReady = false;
        Assert.True(ad.interactable);
    }
}
