// The game's start, doing the editor's part: it builds prefabs and scenes, then runs typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Prefabs and the waiter state live in static fields, outside the scene list, so a scene load
    /// does not take them away and each game scene reuses them.
    /// </summary>
    static GameObject waiterPrefab, arrowPrefab;
    static GameObject[] foodPrefabs;
    static WaiterState waiterState;

    /// <summary>
    /// Reads commands until input ends and prints the state text that Run gives for each one.
    /// </summary>
    public static void Main()
    {
        Boot();
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    public static void Boot()
    {
        // Clearing the scene list and the axes lets Boot be called again, as each test does,
        // without leftovers from an earlier run.
        Object.objects.Clear();
        Input.axes.Clear();
        // Prefabs are assets: loading scene 0 drops them from the scene.
        waiterPrefab = New(null);
        var waiter = waiterPrefab.AddComponent<WaiterMovement>();
        waiter.armSpeed = 100;
        waiter.legForce = 50;
        waiterPrefab.AddComponent<Rigidbody2D>();
        waiterPrefab.AddComponent<Animator>();
        // Two slider joints give the two motor speeds that Run prints as arms.
        waiterPrefab.AddComponent<SliderJoint2D>();
        waiterPrefab.AddComponent<SliderJoint2D>();
        // New takes world coordinates, so with the plate's parent at (0.5, 1) and the plate at (1,
        // 1), the plate stores a local offset of (0.5, 0, 0).
        waiter.bowTie = New(waiterPrefab, 0, 1).AddComponent<SpriteRenderer>();
        var plate = New(New(waiterPrefab, 0.5f, 1), 1, 1);
        plate.AddComponent<Collider2D>();
        plate.AddComponent<PlateColScript>();
        arrowPrefab = New(null);
        arrowPrefab.AddComponent<ActiveWaiterArrow>().offSet = new Vector3(0, 3, 0);
        arrowPrefab.AddComponent<Image>();
        foodPrefabs = new[] { New(null, tag: "food"), New(null, tag: "food") };
        foreach (var food in foodPrefabs)
        {
            food.AddComponent<Food>();
            food.AddComponent<Collider2D>();
        }
        // One state object is made per Boot and handed to every TempWaiterScript that Game builds,
        // so it outlives scene reloads.
        waiterState = new WaiterState();
        // Index 0 is the menu, which holds only GlobalVariables; index 1 builds the game, which
        // the players command asks for through SetScene(1).
        SceneManager.scenes = new Action[] { () => New(null).AddComponent<GlobalVariables>(), Game };
        SceneManager.LoadScene(0);
    }

    static GameObject New(GameObject parent, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        // The parent is set before the position, so the position setter turns the given world
        // point into an offset from the parent.
        var g = new GameObject { tag = tag };
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static void Game()
    {
        var rig = New(null);
        rig.AddComponent<CameraMovement>().targets = new Transform[2];
        var camera = New(rig);
        camera.AddComponent<Camera>();
        camera.AddComponent<ScreenShake>();
        var score = New(New(null));
        score.transform.parent.gameObject.AddComponent<Canvas>();
        New(score).AddComponent<Text>();
        score.AddComponent<KeepScore>().startPoint = New(null, 0, 7, -5).transform;
        var handler = New(null).AddComponent<WaiterHandler>();
        handler.spawnInterval = 3;
        handler.spawnHeight = 1;
        // Each colour has one channel at 1 and the rest at 0, giving red, green and blue in that
        // order.
        handler.playerColors = new[] { new Color { r = 1 }, new Color { g = 1 }, new Color { b = 1 } };
        handler.bowTies = new[] { new Sprite(), new Sprite(), new Sprite() };
        handler.waiterObject = waiterPrefab;
        handler.arrowObject = arrowPrefab;
        handler.foodObjects = foodPrefabs;
        // Run's ground command finds this collider by its ground tag.
        New(null, 0, -1, tag: "ground").AddComponent<Collider2D>();
        var escalator = New(null, 20);
        // The step is made at world x 20 under an escalator that is also at x 20, so its local
        // offset is 0 and it starts on the first waypoint.
        var step = New(escalator, 20).AddComponent<EscalatorStep>();
        step.escalator = escalator.AddComponent<Escalator>();
        step.escalator.waypoints = new[] { New(escalator, 20).transform, New(escalator, 21, 1).transform, New(escalator, 20, 1).transform };
        step.waypoint = step.escalator.waypoints[0];
        New(null).AddComponent<TempWaiterScript>().waiterState = waiterState;
    }

    public static string Run(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // These are looked up before the command runs, so they can be null in the menu scene; the
        // plate, ground and food commands then fail with a null reference.
        var food = Object.FindObjectOfType<Food>();
        var global = Object.FindObjectOfType<GlobalVariables>();
        // A blank line has no first word, so it falls through to the unknown command reply.
        switch (word.FirstOrDefault())
        {
            case "players": global.SetNoOfPlayers(int.Parse(word[1])); global.SetScene(1); break;
            // An axis keeps its value across frames until it is set again, while a pressed key
            // lasts one frame because RunFrame clears the down set.
            case "axis": Input.axes[word[1]] = float.Parse(word[2]); break;
            case "press": Input.down.Add(Enum.Parse<KeyCode>(word[1])); break;
            // A count of 0 or less runs no frame but still returns the state.
            case "frames": for (int i = int.Parse(word[1]); i > 0; i--) PlayerLoop.RunFrame(); break;
            case "plate":
                // The index counts waiters in scene order, which is the order they were created;
                // the food's collider is passed as the trigger's argument.
                Object.FindObjectsOfType<WaiterMovement>()[int.Parse(word[1])].gameObject.GetComponentInChildren<PlateColScript>().gameObject
                    .SendMessage(word[2] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", food.GetComponent<Collider2D>());
                break;
            case "ground":
                var ground = Object.FindObjectsOfType<Collider2D>().First(c => c.tag == "ground");
                food.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = ground });
                break;
            case "food": food.transform.position = new Vector3(float.Parse(word[1]), float.Parse(word[2]), -5); break;
            case "score": Object.FindObjectOfType<KeepScore>().DisplayScore(); break;
            case "active": Object.FindObjectOfType<TempWaiterScript>().isWaiterActive = bool.Parse(word[1]); break;
            default: return "unknown command: " + line;
        }
        // Waiters are numbered by their place in this array, and a waiter's player is the index of
        // its bow tie sprite in the handler's list plus one, so the first sprite means player 1
        // and a sprite not in the list gives 0.
        var waiters = Object.FindObjectsOfType<WaiterMovement>();
        // Only the game scene has a WaiterHandler, so a null here marks the menu and is printed as
        // scene 0.
        var bowTies = Object.FindObjectOfType<WaiterHandler>()?.bowTies;
        // Each component gets one line, in scene order; unmatched types give null and are dropped,
        // and the score text appears only while its object is active.
        return string.Join(Environment.NewLine, Object.FindObjectsOfType<Component>().Select(c => c switch
        {
            GlobalVariables g => $"scene {(bowTies == null ? 0 : 1)}, players {g.noOfPlayers}",
            WaiterMovement w => $"waiter {Array.IndexOf(waiters, w)}: player {Array.IndexOf(bowTies, w.bowTie.sprite) + 1}, enabled {w.enabled}, at "
                + $"{w.transform.position}, arms {string.Join(" ", w.GetComponents<SliderJoint2D>().Select(j => j.motor.motorSpeed))}, "
                + $"Walkspeed {w.GetComponent<Animator>().GetFloat("Walkspeed"):0.###}, Panic {w.GetComponent<Animator>().GetBool("Panic")}, "
                + $"FoodOnPlate {w.GetComponent<Animator>().GetBool("FoodOnPlate")}",
            ActiveWaiterArrow a => $"arrow: follows waiter {Array.IndexOf(waiters, a.follow)}, at {a.transform.position}",
            Camera camera => $"camera: at {camera.transform.position}, size {camera.orthographicSize}",
            Food f => $"food: at {f.transform.position}",
            EscalatorStep step => $"escalator step: at {step.transform.position}",
            TempWaiterScript t => $"waiter state active: {t.waiterState.isActive}",
            Text t when t.gameObject.activeSelf => "score: " + t.text,
            _ => null
        }).Where(l => l != null));
    }
}
