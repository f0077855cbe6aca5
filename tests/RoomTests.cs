/*
 * Tests CU3's SmallManClick, which reacts to the tool used on the man, and Y3's four
 * Y3CircleDeskPut plates, which take one item each and open the way when the items stand in order.
 * Man and Desk build the objects these scripts point to and open the scene. Results are read from
 * activity, Find, the Image's raycastTarget, the steps and the saved paths.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// CU3's small man and Y3's round desk.
public class RoomTests : GameTest
{
    static SmallManClick Man()
    {
        SmallManClick man = Add<SmallManClick>("Mains/CU3/SmallMan/Man");
        man.photo = Make("Mains/CU3/Photo", false);
        man.whiteLight = Make("Mains/CU3/WhiteLight", false);
        man.hat = Make("Mains/CU3/SmallMan/Hat");
        man.bird = Make("Mains/CU3/SmallMan/Bird", false);
        man.starts = Make("Mains/CU3/Stars", false);
        man.hand = Make("Mains/CU3/SmallMan/Hand").transform;
        man.beardL = Make("Mains/CU3/SmallMan/BeardL").transform;
        man.beardR = Make("Mains/CU3/SmallMan/BeardR").transform;
        Make("Mains/CU3/SmallManBirdSc", false);
        Make("Mains/CU3/SmallMan0InScene");
        Make("Mains/CU3/SmallManClean");
        Scene.Open();
        return man;
    }

    [Fact]
    public void TheCameraFlashesAndShowsThePhoto()
    {
        SmallManClick man = Man();
        // The camera is used up: WhiteLight is destroyed, Photo is shown and its path is saved in
        // OpenPaths.
        Use("Camera", man);
        Assert.Null(Find("Mains/CU3/WhiteLight"));
        Assert.True(man.photo.activeSelf);
        Assert.Contains("Mains/CU3/Photo", PlayerPrefs.GetString("OpenPaths"));
        Assert.Empty(Inventory());
    }

    [Fact]
    public void ThePhotoOpensTheBirdSceneAndTakesHisHat()
    {
        SmallManClick man = Man();
        Use("CU3Photo", man);
        // The extra second lets the photo's reaction finish before the bird scene, the hat's
        // removal and the bird are checked.
        Host.Run(1);
        Assert.True(Find("Mains/CU3/SmallManBirdSc").gameObject.activeSelf);
        Assert.Null(Find("Mains/CU3/SmallMan0InScene"));
        Assert.Null(Find("Mains/CU3/SmallMan/Hat"));
        Assert.True(man.bird.activeSelf);
        Assert.True(man.GetComponent<Image>().raycastTarget);
        Assert.Contains("Mains/CU3/SmallMan/Hat", PlayerPrefs.GetString("DeletePaths"));
    }

    [Fact]
    public void TheShitSpinsHimAwayAndShowsTheStars()
    {
        SmallManClick man = Man();
        Use("Shit", man);
        // The whole SmallMan object is destroyed, with Hand, Hat and the beard under it.
        // DeletePaths is split on '|' so that only the exact path matches, not a longer path that
        // contains it.
        Assert.Null(Find("Mains/CU3/SmallMan"));
        Assert.Null(Find("Mains/CU3/SmallManClean"));
        Assert.True(man.starts.activeSelf);
        Assert.True(Steps.CheckStep("StarsFlash"));
        Assert.Contains("Mains/CU3/SmallMan", PlayerPrefs.GetString("DeletePaths").Split('|'));
    }

    [Fact]
    public void AnyOtherClickStrokesHisBeard()
    {
        SmallManClick man = Man();
        // Host.Click skips Scene.Click's 1.5 s of frames, so the stroke is caught halfway: after
        // 0.03 s the hand is turned and raycastTarget is off; a second later the hand is back at 0
        // and raycastTarget is on again.
        Host.Click(man.gameObject);
        Host.Run(0.03f);
        Assert.NotEqual(0, man.hand.eulerAngles.z);
        Assert.False(man.GetComponent<Image>().raycastTarget);
        Host.Run(1);
        Assert.Equal(0, man.hand.eulerAngles.z, 3);
        Assert.True(man.GetComponent<Image>().raycastTarget);
        Assert.True(Find("Mains/CU3/SmallMan0InScene").gameObject.activeSelf);
    }

    static Y3CircleDeskPut[] Desk()
    {
        // All four plates are made before any fields are set, because each plate refers to all
        // four.
        var plates = new Y3CircleDeskPut[4];
        for (int i = 0; i < 4; i++)
        {
            plates[i] = Add<Y3CircleDeskPut>("Mains/Y3/Desk/M" + (i + 1));
        }
        foreach (Y3CircleDeskPut plate in plates)
        {
            plate.m1 = plates[0].transform;
            plate.m2 = plates[1].transform;
            plate.m3 = plates[2].transform;
            plate.m4 = plates[3].transform;
            // Every plate gets the same Open and Mask; Make returns the existing objects after the
            // first pass.
            plate.open = Make("Mains/Y3/Open", false);
            plate.mask = Make("Mains/Y3/Mask", false);
        }
        Scene.Open();
        return plates;
    }

    /// <summary>
    /// The first row is the order that opens the way. The second swaps the first two items; the
    /// plates still take all four, but nothing opens.
    /// </summary>
    [Theory]
    [InlineData("Y3Stone", "Y3Leaves", "Y3Flower", "Y3Dust", true)]
    [InlineData("Y3Leaves", "Y3Stone", "Y3Flower", "Y3Dust", false)]
    public void TheFourItemsInTheirOrderOpenTheWay(string m1, string m2, string m3, string m4, bool opens)
    {
        Y3CircleDeskPut[] plates = Desk();
        string[] items = { m1, m2, m3, m4 };
        for (int i = 0; i < 4; i++)
        {
            Use(items[i], plates[i]);
            // The placed item becomes the plate's first child, named and pictured after the tool.
            Assert.Equal(items[i], plates[i].transform.GetChild(0).name);
            Assert.Equal(items[i], plates[i].transform.GetChild(0).GetComponent<Image>().sprite.name);
        }
        Assert.Empty(Inventory());
        Assert.Equal(opens, plates[0].open.activeSelf && plates[0].mask.activeSelf);
        Assert.Equal(opens, PlayerPrefs.GetString("OpenPaths").Contains("Mains/Y3/Open"));
    }

    [Fact]
    public void APlateTakesOneItemAndRemembersItWhenLeft()
    {
        Y3CircleDeskPut[] plates = Desk();
        Use("Y3Stone", plates[0]);
        // A second item on a plate that already holds one is refused and stays in the inventory.
        Use("Y3Dust", plates[0]);
        Assert.Equal(1, plates[0].transform.childCount);
        Assert.Equal(new[] { "Y3Dust" }, Inventory());
        Find("Mains/Y3").gameObject.SetActive(false);

        Scene.Build();
        plates = Desk();
        // After the rebuild, the first plate shows Y3Stone again from the saved state, and the
        // second plate stays empty.
        Assert.Equal("Y3Stone", plates[0].transform.GetChild(0).name);
        Assert.Equal(0, plates[1].transform.childCount);
    }
}
