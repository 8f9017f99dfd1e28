/*
 * Plays the shop the way a player would, through Shop.Play lines, and checks the scripts' effects
 * on the objects directly instead of reading the text report. Since xUnit makes a new instance for
 * every test, the constructor's Shop.Start gives each test a freshly built scene. Pour and Order
 * chain lines into the steps of an order, and Object and Get reach objects whether they are active
 * or not.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each test loads the example's scene afresh and plays lines; one class, as the engine is shared.</summary>
public class ShopTests
{
    public ShopTests()
    {
        // Runs before every test; Screen size is not part of the scene and carries over from one
        // test to the next.
        Shop.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Shop.Play(line);
        }
    }

    /// <summary>
    /// Single throws when the name matches no object or more than one, and unlike GameObject.Find
    /// it also sees hidden objects.
    /// </summary>
    static GameObject Object(string name)
    {
        return Engine.objects.Single(o => o.name == name);
    }

    /// <summary>
    /// Returns the first component of that type, or null when there is none.
    /// </summary>
    static T Get<T>(string name)
    {
        return Object(name).GetComponent<T>();
    }

    /// <summary>Picks the fruit, blends it and pours it.</summary>
    static void Pour(string fruit)
    {
        // wait 5 matches the mixTime of 5 that Build gives the blender, and the last click pours.
        Play($"{fruit} OnMouseDown", "Blender OnMouseDown", "Blender OnMouseUp", "wait 5", "Blender OnMouseDown");
    }

    static void Order(string fruit)
    {
        // Only the first click on the customer moves the camera, as the hover test shows.
        Play("Customer OnMouseDown");
        Pour(fruit);
        // wait 1 lets the pour finish showing its face, the two clicks serve the cup and then hand
        // it over, and the last wait lets the next customer come.
        Play("wait 1", "BobaCup OnMouseDown", "CounterCup OnMouseDown", "wait 1");
    }

    [Fact]
    public void HoverShowsTheWantAndOnlyTheFirstClickMovesTheCamera()
    {
        Play("Customer OnMouseEnter");
        Assert.True(Object("WantBubble").activeSelf);
        Play("Customer OnMouseExit");
        Assert.False(Object("WantBubble").activeSelf);

        Animator camera = Get<Animator>("Main Camera");
        Play("Customer OnMouseDown");
        Assert.Equal("Base Layer.Camera_moveright", camera.state);
        // Resetting the state by hand shows that the second click plays nothing, since a replay
        // would overwrite idle.
        camera.Play("idle");
        Play("Customer OnMouseDown");
        Assert.Equal("idle", camera.state);
    }

    [Fact]
    public void PickingAFruitNamesItAndPutsItInTheBlender()
    {
        Play("Kiwi OnMouseEnter");
        // GameObject.Find works here only because hovering activated the bubble; Find skips hidden
        // objects.
        Assert.Equal("Kiwi", GameObject.Find("SelectionBubble").GetComponent<Text>().text);
        Play("Kiwi OnMouseDown");
        // Among the clickable fruits, only the picked one stays active.
        Assert.Equal(new[] { "Kiwi" }, Get<BobaCupClick>("BobaCup").fruites.Where(o => o.activeSelf).Select(o => o.name));
        Assert.True(Object("BlenderKiwi").activeSelf);
        Assert.True(Get<BlenderScript>("Blender").canClick);
    }

    [Fact]
    public void TheBlenderRunsOnlyWithAFruitAndFillsAfterMixTime()
    {
        AudioSource sound = Get<AudioSource>("Blender");
        // With no fruit picked the blender is not clickable, so this click starts nothing.
        Play("Blender OnMouseDown");
        Assert.False(sound.isPlaying);
        Play("Watermelon OnMouseDown", "Blender OnMouseDown");
        Assert.Equal("blenderRun", sound.isPlaying ? sound.clip.name : null);
        // wait 4.5 runs 288 frames plus one, which falls short of the five-second mixTime; the
        // next half second crosses it.
        Play("Blender OnMouseUp", "wait 4.5");
        Assert.False(sound.isPlaying || Object("BlenderFill").activeSelf);
        Play("wait 0.5");
        Assert.True(Object("BlenderFill").activeSelf);
        Assert.Equal(Get<BlenderScript>("Blender").watermelon, Get<SpriteRenderer>("BlenderFill").color);
        Assert.Equal("Click to pour", Get<Text>("SelectionBubble").text);
    }

    [Fact]
    public void PouringFillsTheCupWithAFaceForTheOrder()
    {
        BlenderScript blender = Get<BlenderScript>("Blender");
        SpriteRenderer face = blender.bobaFace;
        Pour("Strawberry");
        Assert.Equal("faceNeutral", face.sprite.name);
        Play("wait 1");
        // Strawberry is the want Build sets for the first customer, hence the happy face; Mocha
        // after the reload does not match it and gets the sad face.
        Assert.Same(blender.faceHappy, face.sprite);
        Assert.Same(blender.cupWithStraw, blender.bobaCup.sprite);
        Assert.Equal(blender.strawberry, blender.bobaMask.color);
        Assert.True(blender.bobaMask.gameObject.activeSelf && face.gameObject.activeSelf);
        Assert.DoesNotContain(blender.fruitsObjs, fruit => fruit.activeSelf);
        Assert.True(blender.bobaCupClick.canClick && blender.startMode && !blender.transferMode && !blender.canClick);

        // The reload builds new objects, so the blender must be looked up again; the old reference
        // belongs to the discarded scene.
        Shop.Start();
        blender = Get<BlenderScript>("Blender");
        Pour("Mocha");
        Assert.Same(blender.faceSad, blender.bobaFace.sprite);
        Assert.Equal(blender.mocha, blender.bobaMask.color);
    }

    [Fact]
    public void ServingTheCupPutsItOnTheCounter()
    {
        Pour("Strawberry");
        Play("wait 1", "BobaCup OnMouseDown");
        BobaCupClick cup = Get<BobaCupClick>("BobaCup");
        // Serving brings back every clickable fruit that the pour had hidden.
        Assert.All(cup.fruites, fruit => Assert.True(fruit.activeSelf));
        Assert.Same(cup.bobaCupEmpty, Get<SpriteRenderer>("BobaCup").sprite);
        Assert.False(cup.bobaMask.gameObject.activeSelf || cup.bobaFace.gameObject.activeSelf);
        Assert.True(cup.counterCup.activeSelf && Get<CounterBobaClick>("CounterCup").isCorrectOrder);
        Assert.Equal("faceHappy", cup.counterCupFace.sprite.name);
        Assert.Equal(cup.blender.strawberry, cup.counterCupMask.color);
        Assert.Equal("Base Layer.Camera_moveleft", Get<Animator>("Main Camera").state);
    }

    [Fact]
    public void HandingItOverBringsTheNextCustomerAndTheYear()
    {
        GameScript game = Get<GameScript>("GameController");
        Animator customer = Get<Animator>("Customer");
        Pour("Strawberry");
        Play("wait 1", "BobaCup OnMouseDown", "CounterCup OnMouseDown", "BobaCup OnMouseDown");
        Assert.Equal("Base Layer.customer_walkaway", customer.state);
        Assert.Equal("customerHappy", game.customerFace.sprite.name);
        Assert.False(Object("CounterCup").activeSelf);

        Play("wait 1");
        Assert.Equal("Base Layer.Customer_come", customer.state);
        // The new customer's want may differ, so its index is looked up to check the text and
        // colour against the same slot.
        int want = Array.IndexOf(game.customerWants, game.customerWant);
        Assert.Equal(game.customerWant, Get<Text>("WantBubble").text);
        Assert.Equal(game.bobaColors[want], Get<Image>("WantBubble").color);
        Assert.True(Get<CustomerEvts>("Customer").canClick);

        // Any flavour but the want leaves the customer with the meh face and the year unchanged.
        Order(game.customerWants.First(flavour => flavour != game.customerWant));
        Assert.Same(game.mehFace, game.customerFace.sprite);
        Assert.Equal("Year: 1995", Get<Text>("YearText").text);
        // This is the third handover in the test, and the year text steps to 1996; Build sets year
        // 1995 and customerLimit 3.
        Order("Citrus");
        Assert.Equal("Year: 1996", Get<Text>("YearText").text);
    }

    [Fact]
    public void ResolutionButtonsStepTheWindowBy10()
    {
        // Screen is static and survives Start, so the test works from the current size instead of
        // assuming 800x600.
        int width = Screen.width, height = Screen.height;
        Play("ResolutionButtons UpRes");
        Assert.Equal((width + 10, height + 10), (Screen.width, Screen.height));
        // Two steps down from +10 end 10 below where the test began.
        Play("ResolutionButtons DownRes", "ResolutionButtons DownRes");
        Assert.Equal((width - 10, height - 10), (Screen.width, Screen.height));
    }

    [Fact]
    public void LoadSceneRestartsAListedSceneOnly()
    {
        Play("Customer OnMouseDown");
        GameObject customer = Object("Customer");
        // The third word reaches BtnLoadsScene as its argument; Nowhere is not in buildScenes, so
        // LoadScene writes an error and leaves the scene, and the same Customer object, in place.
        Play("SceneButton LoadScene Nowhere");
        Assert.Same(customer, Object("Customer"));
        Play("SceneButton LoadScene Shop");
        Assert.NotSame(customer, Object("Customer"));
        // The fresh camera Animator has never played, so its state is null even though the earlier
        // click had moved the old camera.
        Assert.Null(Get<Animator>("Main Camera").state);
    }
}
