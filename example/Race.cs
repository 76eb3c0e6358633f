/*
 * Builds the fase 1 scene in code and runs it frame by frame through static engine state. Build
 * lays out two lanes and wires their objects into a GameLogic on the goal, and Start sends the
 * Start message once. Each Frame then runs FixedUpdate, one physics step, the clock and Update,
 * and Hold sets the axes that the next Frame reads. Build must come after any scene load, since a
 * load destroys every object already placed.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The engine's part for fase 1: builds the race scene as the level holds it, and plays its frames.
public static class Race
{
    /// <summary>
    /// Each frame is 0.02 s, so 50 frames make a second and a speed of 25 moves a body 0.5 per
    /// frame.
    /// </summary>
    private const float Step = 0.02f;
    /// <summary>
    /// Ground sits on layer 8, and the lanes' enemies take layers 9 and 10, outside the ground mask
    /// 1 &lt;&lt; 8 = 256.
    /// </summary>
    private const int GroundLayer = 8;

    // Two lanes, one a player, each running right from x 0 to the goal at x 100.
    public static GameLogic Build()
    {
        LayerMask.names[GroundLayer] = "Ground";
        GameLogic logic = Place("goal", null, 100, 0).AddComponent<GameLogic>();
        logic.StartPositionObject = Place("start", null, 0, 0).transform;
        logic.Players = new[] { Lane(1, 0), Lane(2, -20) };
        logic.slider1 = Place("slider1", null, 0, 0).AddComponent<Slider>();
        logic.slider2 = Place("slider2", null, 0, 0).AddComponent<Slider>();
        logic.slide1image = Place("slide1image", null, 0, 0).AddComponent<Image>();
        logic.slide2image = Place("slide2image", null, 0, 0).AddComponent<Image>();
        logic.happy = new Sprite { name = "happy" };
        logic.Angry = new Sprite { name = "Angry" };
        logic.fadeout = Place("fadeout", null, 0, 0).AddComponent<SpriteRenderer>();
        logic.text = Place("text", null, 0, 0);
        logic.text.AddComponent<Text>();
        logic.text.SetActive(false);
        return logic;
    }

    private static GameObject Lane(int player, float y)
    {
        string tag = "Player" + player;
        // Layer 9 or 10 is named after this lane's player tag, and the lane's enemy is put on that
        // layer.
        LayerMask.names[GroundLayer + player] = tag;
        // The ground spans x -50 to 250 with its top at y - 0.5, where the grounded point below
        // the cat sits.
        Box("Untagged", 100, y - 1, 300, false).layer = GroundLayer;
        Box("FaixaAviso", 10, y, 8, true);
        Box("Faixa", 22, y, 8, true);
        Box("LadderAhead", 60, y, 4, true);

        GameObject enemy = Box("Enemy", 80, y, 1, false);
        enemy.layer = GroundLayer + player;
        enemy.AddComponent<EnemyScript>().enemyType = EnemyType.Cat;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        BoxCollider2D view = enemy.AddComponent<BoxCollider2D>();
        view.size = new Vector2(10, 1);
        view.isTrigger = true;

        GameObject cat = Box(tag, 0, y, 1, false);
        cat.AddComponent<Rigidbody2D>();
        cat.AddComponent<SpriteRenderer>();
        cat.AddComponent<Animator>();
        cat.AddComponent<AudioSource>();
        CharacterController controller = cat.AddComponent<CharacterController>();
        controller.player = player;
        controller.layerGround = 1 << GroundLayer;
        // The parent is set before the position, so this world point is kept as the offset (0,
        // -0.5) and follows the cat.
        controller.grounded = Place("grounded", cat, 0, y - 0.5f).transform;
        controller.escada = Place("escada", cat, 0, y, false);
        controller.faixabalao = Place("faixabalao", cat, 0, y, false);
        controller.freezeAction = Place("freezeAction", cat, 0, y, false).transform;
        // Player 1's view takes the top half of the screen (y 0.5), and player 2's the bottom half
        // (y 0).
        Place("camera", cat, 0, y).AddComponent<Camera>().rect = new Rect(0, (2 - player) * 0.5f, 1, 0.5f);
        return cat;
    }

    // A tagged box of the given width, one unit high.
    public static GameObject Box(string tag, float x, float y, float width, bool isTrigger)
    {
        GameObject box = Place(tag, null, x, y);
        box.tag = tag;
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, 1);
        collider.isTrigger = isTrigger;
        return box;
    }

    private static GameObject Place(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = new Vector3(x, y);
        gameObject.SetActive(active);
        return gameObject;
    }

    // One line of input names the axes held for a frame, such as "Jump1 Horizontal2=-1"; a name alone is 1.
    public static void Hold(string line)
    {
        Input.ResetInputAxes();
        // A null line holds nothing, and ResetInputAxes first drops every axis of the last frame.
        // "Jump1 Horizontal2=-1" sets Jump1 to 1 and Horizontal2 to -1, and a value that is not a
        // number makes float.Parse throw.
        foreach (string axis in (line ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = axis.Split('=');
            Input.SetAxis(parts[0], parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1);
        }
    }

    public static void Start()
    {
        Send("Start");
    }

    public static void Frame()
    {
        // FixedUpdate sets velocities before the physics step moves the bodies, and collision
        // messages arrive before Update, which already sees the advanced time.
        Send("FixedUpdate");
        Physics2D.Simulate(Step);
        Time.time += Step;
        Time.fixedTime += Step;
        Send("Update");
    }

    private static void Send(string message)
    {
        // The array is taken once, so an object deactivated or destroyed during the loop is still
        // listed, but SendMessage gives it nothing.
        foreach (GameObject gameObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            gameObject.SendMessage(message);
        }
    }
}
