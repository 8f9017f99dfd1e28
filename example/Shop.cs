/*
 * Runs the shop game from text input. Start registers Build as the scene named Shop, loads it so
 * that Build creates and wires every object, and reports the whole screen. Play turns each later
 * line into a wait or a message sent to an active object, runs a frame and reports the difference.
 * Changes renders every active object's visible components through Look and compares the result
 * with the static shown dictionary, which holds the last report; Start must clear that dictionary
 * before its first report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the game: builds the shop scene as the editor would, loads it, and turns each
/// input line into the mouse or button message the engine would send, then runs a frame and tells what
/// changed on screen.
/// </summary>
public static class Shop
{
    /// <summary>
    /// Flavour names are also the clickable fruit object names, their sprite names and the customer
    /// wants. A flavour's index picks its colour in colours, so the two arrays must keep the same
    /// length and order.
    /// </summary>
    static readonly string[] flavours = { "Strawberry", "Watermelon", "Kiwi", "Mocha", "Citrus" };
    static readonly Color[] colours =
    {
        new Color(1f, 0.35f, 0.45f), new Color(0.95f, 0.25f, 0.3f), new Color(0.55f, 0.8f, 0.25f),
        new Color(0.55f, 0.38f, 0.25f), new Color(1f, 0.8f, 0.2f)
    };
    /// <summary>
    /// Maps each object name to its look as last reported; Changes replaces it on every call, and a
    /// name missing from it is printed in full next time.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    static void Main()
    {
        Console.Write(Start());
        // Reads until end of input, so the loop ends when a pipe runs dry or the stream is closed.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (Console.IsInputRedirected)
            {
                // Piped input is not seen on the terminal, so each line is shown before what it changed.
                Console.WriteLine($"> {line}");
            }
            Console.Write(Play(line));
        }
    }

    /// <summary>Registers the shop in the build's scene list, loads it and tells the whole screen.</summary>
    public static string Start()
    {
        // LoadScene looks the builder up by name and only writes an error when it is missing, so
        // this must come first; registering again on a later Start just replaces the entry.
        Engine.buildScenes["Shop"] = Build;
        SceneManager.LoadScene("Shop");
        // With nothing remembered, the next report lists every active object, which is needed
        // because tests call Start again to reload.
        shown.Clear();
        // An empty line sends nothing and reports no error, so this runs the first frame, where
        // each behaviour's Start runs, and returns the full screen.
        return Play("");
    }

    /// <summary>
    /// Runs one line, `OBJECT MESSAGE [ARGUMENT]` or `wait SECONDS`, then one frame, and tells what changed.
    /// </summary>
    public static string Play(string line)
    {
        // Runs of spaces are dropped, so "Blender  OnMouseDown" still reads as two words; any
        // words past the third are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = "";
        // A wait with an unreadable number, such as "wait soon", falls through to the object
        // lookup and is reported as no active object named wait.
        if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // At 1/64 s per frame, wait 5 runs ceil(5 × 64) = 320 frames, and the frame below
            // makes 321.
            Engine.Run(seconds);
        }
        else if (words.Length > 1 && GameObject.Find(words[0]) is GameObject target)
        {
            // The third word goes as a string; Call passes it only to a method that takes a
            // parameter, and every behaviour on the object with that method name is called.
            target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
        }
        else if (words.Length > 0)
        {
            said = $"no active object named {words[0]}\n";
        }
        // Every line, even one that found no object, advances one frame so that Update and due
        // coroutines run before the report.
        Engine.Run(0);
        return said + Changes();
    }

    /// <summary>
    /// Builds the report: "name: look" for each new or changed entry, then "name: gone" for each
    /// entry that disappeared; unchanged entries print nothing.
    /// </summary>
    static string Changes()
    {
        Dictionary<string, string> now = new Dictionary<string, string>();
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            // Look returns null for scripts, so they drop out; for example, Customer as built,
            // before any script runs, gives "customer1, mehFace, animation none".
            string look = string.Join(", ", o.GetComponents<Component>().Select(Look).Where(l => l != null));
            // An object with nothing visible, such as GameController, is left out of the report
            // entirely.
            if (look != "")
            {
                // Objects that share a name collapse to the last one in Engine.objects.
                now[o.name] = look;
            }
        }
        // The window size is always recorded, but it is printed only on the first report and
        // whenever a resolution button changes it.
        now["Window"] = $"{Screen.width}x{Screen.height}";
        StringBuilder changes = new StringBuilder();
        foreach (KeyValuePair<string, string> o in now.Where(o => !shown.TryGetValue(o.Key, out string was) || was != o.Value))
        {
            changes.AppendLine($"{o.Key}: {o.Value}");
        }
        // A name present last time but absent now, such as WantBubble after OnMouseExit hides it,
        // is reported as gone.
        foreach (string gone in shown.Keys.Where(name => !now.ContainsKey(name)))
        {
            changes.AppendLine($"{gone}: gone");
        }
        // The swap happens only after both passes, because the gone pass still reads the old
        // entries.
        shown = now;
        return changes.ToString();
    }

    static string Look(Component component)
    {
        switch (component)
        {
            // White, the renderer's default, shows only the sprite name, and a tinted renderer
            // adds its colour, for example "blenderFill RGBA(0.95, 0.25, 0.30, 1.00)" after a
            // watermelon blend; a white renderer with no sprite gives null and is skipped.
            case SpriteRenderer r: return r.color.Equals(Color.white) ? r.sprite?.name : $"{r.sprite?.name} {r.color}";
            case Image i: return $"image {i.color}";
            case Text t: return $"\"{t.text}\"";
            // A state that was never played is null and shows as none.
            case Animator a: return $"animation {a.state ?? "none"}";
            case AudioSource s: return s.isPlaying ? $"playing {s.clip.name}" : "silent";
            default: return null;
        }
    }

    /// <summary>
    /// The object joins Engine.objects when created, but while inactive it gets no Start or Update,
    /// cannot be found by input lines and is left out of reports until a script activates it.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// The renderer starts white, so Look shows only the sprite name until a script tints it.
    /// </summary>
    static SpriteRenderer AddRenderer(GameObject o, Sprite sprite)
    {
        SpriteRenderer renderer = o.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite;
        return renderer;
    }

    /// <summary>The shop scene, with the values its inspector gives and every reference wired.</summary>
    static void Build()
    {
        // Each sprite is one object handed to several scripts, and the tests compare some of them
        // by reference, so a new Sprite with the same name would not pass as the same sprite.
        Sprite mehFace = new Sprite("mehFace"), faceNeutral = new Sprite("faceNeutral");
        Sprite emptyCup = new Sprite("emptyCup"), cupWithStraw = new Sprite("cupWithStraw");
        Sprite bobaMaskSprite = new Sprite("bobaMask");
        Sprite[] customerLooks = { new Sprite("customer1"), new Sprite("customer2"), new Sprite("customer3") };

        // The camera has only an Animator; scripts move it by playing states such as Base
        // Layer.Camera_moveright.
        Animator camera = new GameObject("Main Camera").AddComponent<Animator>();

        GameObject customer = new GameObject("Customer");
        // The body renderer is added before the face, so GetComponent<SpriteRenderer> on Customer
        // returns the body, not the face.
        SpriteRenderer customerLook = AddRenderer(customer, customerLooks[0]);
        SpriteRenderer customerFace = AddRenderer(customer, mehFace);
        Animator customerAnimator = customer.AddComponent<Animator>();
        CustomerEvts customerEvts = customer.AddComponent<CustomerEvts>();

        GameObject wantBubble = Hidden("WantBubble");
        Text wantText = wantBubble.AddComponent<Text>();
        Image preview = wantBubble.AddComponent<Image>();
        Text yearText = new GameObject("YearText").AddComponent<Text>();
        GameScript game = new GameObject("GameController").AddComponent<GameScript>();

        // The five fruits stay active so they can be clicked; their blender copies start hidden
        // and are named "Blender" plus the flavour, such as BlenderKiwi.
        GameObject[] fruits = flavours.Select(f => new GameObject(f)).ToArray();
        GameObject[] blenderFruits = flavours.Select(f => Hidden("Blender" + f)).ToArray();
        GameObject selection = Hidden("SelectionBubble");
        Text selectionText = selection.AddComponent<Text>();
        GameObject blenderObject = new GameObject("Blender");
        blenderObject.AddComponent<AudioSource>();
        BlenderScript blender = blenderObject.AddComponent<BlenderScript>();
        SpriteRenderer blenderFill = AddRenderer(Hidden("BlenderFill"), new Sprite("blenderFill"));

        GameObject cup = new GameObject("BobaCup");
        SpriteRenderer cupLook = AddRenderer(cup, emptyCup);
        BobaCupClick cupClick = cup.AddComponent<BobaCupClick>();
        SpriteRenderer bobaMask = AddRenderer(Hidden("BobaMask"), bobaMaskSprite);
        SpriteRenderer bobaFace = AddRenderer(Hidden("BobaFace"), faceNeutral);
        GameObject counterCup = Hidden("CounterCup");
        AddRenderer(counterCup, cupWithStraw);
        SpriteRenderer counterMask = AddRenderer(counterCup, bobaMaskSprite);
        SpriteRenderer counterFace = AddRenderer(counterCup, faceNeutral);
        CounterBobaClick counterClick = counterCup.AddComponent<CounterBobaClick>();

        new GameObject("ResolutionButtons").AddComponent<WindowRes>();
        new GameObject("SceneButton").AddComponent<BtnLoadsScene>();

        customerEvts.wantBub = wantBubble;
        customerEvts.cam = camera;
        customerEvts.canClick = true;

        game.personSprites = customerLooks;
        game.customerWants = flavours;
        game.customerMesh = customerLook;
        // The first want is set to Strawberry, and wantText and preview below are set to match it,
        // so the opening screen agrees with the game state.
        game.customerWant = flavours[0];
        game.bobaPreviewMask = preview;
        game.customerLimit = 3;
        game.wantText = wantText;
        game.year = 1995;
        game.customerNumber = 1;
        game.yearText = yearText;
        game.mehFace = mehFace;
        game.customerFace = customerFace;
        game.blender = blender;
        game.wantIndex = new[] { 0, 1, 2, 3, 4 };
        game.bobaColors = colours;
        wantText.text = flavours[0];
        preview.color = colours[0];

        for (int i = 0; i < fruits.Length; i++)
        {
            AddRenderer(fruits[i], new Sprite(flavours[i]));
            AddRenderer(blenderFruits[i], new Sprite(flavours[i]));
            FruitEvts fruit = fruits[i].AddComponent<FruitEvts>();
            fruit.fruitType = flavours[i];
            fruit.selectedFruitBub = selection;
            fruit.displayText = selectionText;
            // ToArray runs the filter now; left deferred, the query would read the shared loop
            // variable i after the loop ends, when it is 5, and fruits[5] would throw.
            fruit.allOtherFruits = fruits.Where(other => other != fruits[i]).ToArray();
            fruit.blenderFruit = blenderFruits[i];
            fruit.blender = blender;
        }

        blender.clickToTransfer = "Click to pour";
        blender.clickToStart = "Click to blend";
        // The blender starts unclickable, so a click before any fruit is picked starts nothing.
        blender.canClick = false;
        blender.selectionBub = selection;
        blender.displayText = selectionText;
        blender.startMode = true;
        // Five seconds to blend; the wait 5 in the tests' Pour depends on this value.
        blender.mixTime = 5;
        blender.bobaCup = cupLook;
        blender.bobaMask = bobaMask;
        blender.bobaFace = bobaFace;
        blender.faceHappy = new Sprite("faceHappy");
        blender.faceSad = new Sprite("faceSad");
        blender.cupWithStraw = cupWithStraw;
        blender.emptyCup = emptyCup;
        blender.bobaMaskSprite = bobaMaskSprite;
        blender.strawberry = colours[0];
        blender.watermelon = colours[1];
        blender.kiwi = colours[2];
        blender.mocha = colours[3];
        blender.citrus = colours[4];
        blender.blenderFill = blenderFill;
        // Ten objects: the five clickable fruits, then their five hidden blender copies.
        blender.fruitsObjs = fruits.Concat(blenderFruits).ToArray();
        blender.ahh = new AudioClip("ahh");
        blender.blenderRun = new AudioClip("blenderRun");
        blender.gameController = game;
        blender.bobaCupClick = cupClick;

        cupClick.cam = camera;
        cupClick.blender = blender;
        cupClick.fruites = fruits;
        cupClick.face = faceNeutral;
        cupClick.bobaMask = bobaMask;
        cupClick.bobaFace = bobaFace;
        cupClick.bobaCupEmpty = emptyCup;
        cupClick.bobaCupOnCounter = counterCup;
        cupClick.counterCupMask = counterMask;
        cupClick.counterCupFace = counterFace;
        cupClick.counterCup = counterCup;
        cupClick.gameController = game;

        counterClick.customer = customerAnimator;
        counterClick.customerFace = customerFace;
        counterClick.customerFaceHappy = new Sprite("customerHappy");
        counterClick.gameController = game;
    }
}
