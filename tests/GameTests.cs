/*
 * Each test boots a fresh world through Host.Boot, drives it with the same text commands Host.Main
 * reads, and checks either the state text returned by the last command or the scene's objects
 * directly. Play resets the world before running its commands, while Then carries on in the same
 * world, so later asserts in one test see the effects of earlier ones. Waiters and Targets look
 * objects up each time they are read, so they reflect spawns and scene reloads.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    static string Play(params string[] lines)
    {
        Host.Boot();
        return Then(lines);
    }

    /// <summary>
    /// All lines run in order, but only the output of the last one is returned.
    /// </summary>
    static string Then(params string[] lines) => System.Array.ConvertAll(lines, Host.Run)[^1];

    static WaiterMovement[] Waiters => Object.FindObjectsOfType<WaiterMovement>();

    static Transform[] Targets => Object.FindObjectOfType<CameraMovement>().GetTargets();

    [Fact]
    public void MenuSetsPlayersAndLoadsTheGame() => Assert.StartsWith("scene 1, players 2", Play("players 2"));

    [Fact]
    public void GameStartsWithAWaiterAndArrowEachPlayer()
    {
        var state = Play("players 3", "frames 1");
        // Three players give waiters 0 to 2, and the third carries the third bow tie, so it is
        // player 3.
        Assert.Contains("waiter 2: player 3, enabled True, at (6, 1, 0), arms 0 0, Walkspeed 0, Panic False", state);
        Assert.Contains("arrow: follows waiter 2", state);
        Assert.Contains("food: at (0, 7, -5)", state);
        // The third arrow's image is blue, the third of the player colours set in Host.
        Assert.Equal(1, Object.FindObjectsOfType<UnityEngine.UI.Image>()[2].color.b);
        Assert.Equal(new[] { Waiters[0].transform, Waiters[2].transform }, Targets);
    }

    [Fact]
    public void OnlyTheEnabledWaiterFollowsItsPlayersStick()
    {
        var state = Play("players 2", "frames 1", "plate 0 enter", "axis LeftArm1 0.5", "axis RightArm1 -1", "axis Triggers1 1", "food 0 1", "frames 2");
        // The arm speeds 50 and -100 are the stick values 0.5 and -1 times the armSpeed of 100 set
        // in Host.
        Assert.Contains("at (0.06, 1, 0), arms 50 -100, Walkspeed 0.02, Panic True", state);
        Assert.Contains("at (3, 1, 0), arms 0 0", state);
        Assert.Contains("enabled False, at (6, 1, 0), arms 0 0", state);
    }

    [Fact]
    public void ButtonsHandControlAlongThePlayersWaiters()
    {
        // A pressed key lasts one frame, so the frames command right after it is the frame that
        // sees it.
        var state = Play("players 2", "frames 1", "plate 0 enter", "press Joystick1Button5", "frames 1");
        Assert.Contains("waiter 0: player 1, enabled False", state);
        Assert.Contains("arrow: follows waiter 2", state);
        Assert.Equal(new[] { Waiters[1].transform, Waiters[2].transform }, Targets);
        // Each press line adds to the down set before the frame runs, so both keys are down in
        // that same frame.
        Assert.Contains("waiter 2: player 1, enabled True", Then("press Joystick1Button5", "press Joystick3Button5", "frames 1"));
        Assert.Contains("waiter 0: player 1, enabled True", Then("press Joystick1Button4", "frames 1", "press Joystick1Button4", "frames 1"));
    }

    [Fact]
    public void FirstTouchOfEachPlateSpawnsAWaiterForTheFewest()
    {
        Assert.Contains("FoodOnPlate True", Play("players 2", "frames 1", "plate 1 enter"));
        var state = Then("plate 1 exit");
        Assert.Contains("player 1, enabled False, at (6, 1, 0)", state);
        Assert.DoesNotContain("FoodOnPlate True", state);
        Assert.Contains("player 2, enabled False, at (9, 1, 0)", Then("plate 1 enter", "plate 0 enter"));
        Assert.Equal(4, Waiters.Length);
    }

    [Fact]
    public void FoodOnTheGroundRestartsWithTheSamePlayers()
    {
        Play("players 2", "frames 1", "plate 0 enter");
        var food = Object.FindObjectOfType<Food>();
        // A collision with the food's own collider, not the ground, leaves the three waiters in
        // place; the ground command below then reloads the game with two.
        food.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = food.GetComponent<Collider2D>() });
        Assert.Equal(3, Waiters.Length);
        Assert.StartsWith("scene 1, players 2", Then("ground", "frames 1"));
        Assert.Equal(2, Waiters.Length);
    }

    [Fact]
    public void CameraMovesToTheMiddleAndZoomsOut()
    {
        Assert.Contains("camera: at (0.364, 0.243, -0.243), size 5", Play("players 2", "frames 1"));
        Waiters[1].transform.position = new Vector3(20, 1, 0);
        Assert.Contains("size 8", Then("frames 1"));
    }

    [Fact]
    public void ArrowStandsOverItsWaiterOnScreen()
    {
        Assert.Contains("arrow: follows waiter 0, at (378.172, 525.448, 0.243)", Play("players 2", "frames 1"));
        // The trigger axis stays at 1 through all three frames, because axes are not cleared from
        // frame to frame.
        Assert.Contains("arrow: follows waiter 0, at (315.553, 482.357, 0.961)", Then("axis Triggers1 1", "frames 3"));
    }

    [Fact]
    public void EscalatorStepGoesRoundItsWaypoints()
    {
        // After 70 frames the step sits on the first waypoint; one more frame moves it 0.035 along
        // both x and y, toward the second waypoint at (21, 1, 0).
        Assert.Contains("step: at (20, 0, 0)", Play("players 1", "frames 70"));
        Assert.Contains("step: at (20.035, 0.035, 0)", Then("frames 1"));
    }

    [Fact]
    public void ScoreShowsTheFoodsDistance()
    {
        // Run prints the score text only while its object is active, and before the score command
        // it is not.
        Assert.DoesNotContain("score", Play("players 1", "frames 1", "food 3 3"));
        // 5 is the distance from the food at (3, 3, -5) to the start point at (0, 7, -5) set in
        // Host, since the sides are 3 and 4.
        Assert.Contains("score: 5", Then("score"));
    }

    [Fact]
    public void WaiterStateFollowsTheToggle()
    {
        // The waiter state starts inactive, and after the toggle command one frame is enough to
        // show it active.
        Assert.Contains("state active: False", Play("players 1", "frames 1"));
        Assert.Contains("state active: True", Then("active true", "frames 1"));
    }
}
