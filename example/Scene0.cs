// Scene 0 as its scene file would hold it: the objects that the scripts find by name, each with the
// component looked up on it, and Scene1's public fields. Art is blank placeholder sprites.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 by hand. Program registers Build as level 0, and the engine runs it at the end of
/// the frame in which Application.LoadLevel(0) was called, so scripts added here get their Start on
/// the following frame.
/// </summary>
public static class Scene0
{
    public static void Build()
    {
        GameObject controller = new GameObject("GameController");
        // AddComponent runs any Awake of Scene1 straight away, before the fields below are
        // assigned; only Start, on a later frame, sees them filled in.
        Scene1 scene = controller.AddComponent<Scene1>();
        controller.AddComponent<MyButtonScript>();
        GameObject sounds = new GameObject("SoundController");
        sounds.AddComponent<SoundController>();
        // SoundController finds each sound by its object's name, so these names must match the
        // names the scripts pass to Play and Stop.
        foreach (string sound in new string[] { "taskSound1", "taskSound2", "challengesound", "lightsound" })
        {
            Add<AudioSource>(sound, sounds);
        }
        new GameObject("AdsManager").AddComponent<AdsManager>();
        // Same local position as healthanimation below; Gameplay stays at the origin, so both sit
        // at world (-2.5, 4.5).
        Add<tk2dTextMesh>("playerhealth", null).transform.localPosition = new Vector3(-2.5f, 4.5f, 0);
        // Kept at the root so GameObject.Find reaches it in the menu and in gameplay alike;
        // Program reads it after every line.
        Add<Text>("coinstext", null).text = "0";

        scene.Menu = Make("Menu", null);
        GameObject play = scene.Gameplay = Make("Gameplay", null);
        // While Gameplay is inactive, Find returns null for everything under it, and Program
        // reports "menu".
        play.SetActive(false);
        scene.bg = Add<SpriteRenderer>("bg", scene.Menu);
        scene.bg1 = Add<SpriteRenderer>("bg1", play);
        scene.bg2 = Add<SpriteRenderer>("bg2", play);
        scene.bg3 = Add<SpriteRenderer>("bg3", play);
        scene.bg4 = Add<SpriteRenderer>("bg4", play);
        // Gives sprites named background1 to background4; Program prints those names as bg=.
        scene.bgs = Sprites("background", 4);
        scene.team = Add<SpriteRenderer>("team", play);
        scene.teams = Sprites("team", 18);
        scene.Array_characters = new GameObject[18];
        for (int i = 0; i < 18; i++)
        {
            scene.Array_characters[i] = Make("character" + (i + 1), play);
            // Only character1 starts active, and Program lists each active character.
            scene.Array_characters[i].SetActive(i == 0);
        }

        // Three rows of three boxes at the bottom (0..8), in the middle (9..17) and at the top (18..26).
        float[] rows = { 1.14f, 3.22f, 5.35f, 9.5f, 13f, 16.5f, 26.68f, 28.76f, 30.89f };
        scene.Positions = new Vector3[27];
        for (int i = 0; i < 27; i++)
        {
            // i % 3 picks the column and i / 3 the row height. For example, i = 10 gives x = -2 +
            // 2 = 0 and y = rows[3] = 9.5.
            scene.Positions[i] = new Vector3(-2 + 2 * (i % 3), rows[i / 3], 0);
        }
        scene.Box = Make("Box", play);
        scene.Box.transform.localPosition = new Vector3(100, 0, 0);
        // Made before text, so body is child 0 and text is child 1; Program reads child 1 of each
        // CreateBox object for its tk2dTextMesh text.
        GameObject body = Make("body", scene.Box);
        body.AddComponent<BoxCollider>();
        body.AddComponent<CollisionScript>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject hurdle = Make("hurdle" + i, body);
            hurdle.tag = "hurdles";
            hurdle.AddComponent<BoxCollider>();
            hurdle.AddComponent<CollisionScript>();
        }
        Add<tk2dTextMesh>("text", scene.Box);

        Add<tk2dTextMesh>("healthanimation", play).transform.localPosition = new Vector3(-2.5f, 4.5f, 0);
        Add<Text>("Score", play).text = "0";
        Add<SpriteRenderer>("black1", play);
        Make("popup1", play);
        for (int i = 1; i <= 3; i++)
        {
            // The three game-over buttons sit at x = -10 with y = -1, -2 and -3; Program shows
            // "buttons" only when all three tk2dButtons are enabled.
            Add<tk2dButton>("finalbtn" + i, play).transform.localPosition = new Vector3(-10, -i, 0);
        }
        GameObject tank = Make("tank", play);
        tank.transform.localPosition = new Vector3(0, -3, 0);
        tank.AddComponent<BoxCollider>();
        tank.AddComponent<destroyship>();
        Add<TicketDragHandler>("shipdrag", play).gameObject.AddComponent<BoxCollider>();
        Add<ParticleSystem>("Fire", play);
        Add<ParticleSystem>("Sprays_01", play);
        Add<ParticleSystem>("rain", play);
        // Program reports "paused" only once something moves this to local x = 0.
        Make("pauseblack2", play).transform.localPosition = new Vector3(100, 100, 1);
        Make("power up shield", play);
        Make("power up Power", play);
        for (int i = 1; i <= 3; i++)
        {
            // Tagged so that FindGameObjectsWithTag("coins") finds the three coins while Gameplay
            // is active.
            Make("coin" + i, play).tag = "coins";
        }
        scene.rewardpopupshow = Make("rewardpopup", play);
        scene.fire1 = Make("fire1", play);
        scene.fire2 = Make("fire2", play);
        scene.fire3 = Make("fire3", play);
        scene.FbPanel = Make("FbPanel", play);
        scene.FbPanel.SetActive(false);
        scene.amazingText = Praise("amazingText", play);
        scene.fieryText = Praise("fieryText", play);
        scene.awesomeText = Praise("awesomeText", play);
        scene.greatText = Praise("greatText", play);
        scene.superText = Praise("superText", play);
        scene.brilliantText = Praise("brilliantText", play);
    }

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    static GameObject Make(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        return g;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name + (i + 1) };
        }
        return sprites;
    }

    static GameObject Praise(string name, GameObject parent)
    {
        GameObject text = Make(name, parent);
        // The praise texts start inactive with their Animation off, and Program lists whichever of
        // them become active.
        text.AddComponent<Animation>().enabled = false;
        text.SetActive(false);
        return text;
    }
}
