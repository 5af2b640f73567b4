// Plays the editor's part: builds the scenes and prefabs that the scripts name, then starts the game and plays it.
using UnityEngine;
using TMPro;
using static UnityEngine.Engine;

public static class Program
{
    /// <summary>
    /// Reassigned on every Level_1 load, so they always name the current level's ball, paddle and
    /// reset wall; the tests read them through a static using.
    /// </summary>
    public static GameObject Ball, Paddle, Wall;

    public static void BuildScenes()
    {
        // Passing false keeps these out of Engine.objects, so no frame runs their scripts, no find
        // returns them and no scene load removes them; they serve only as prefabs for Instantiate,
        // which copies their tag, so the tag tells which prefab a brick came from.
        GameObject oneHit = new("Hits1", false), twoHit = new("Hits2", false), threeHit = new("Hits3", false);
        // Instantiate copies component fields, so each copy carries all three prefab references,
        // whichever prefab it came from.
        foreach (var brick in new[] { oneHit, twoHit, threeHit })
        {
            var controller = brick.AddComponent<BrickController>();
            controller.brickPrefabOneHit = oneHit;
            controller.brickPrefabTwoHit = twoHit;
            controller.brickPrefabThreeHit = threeHit;
        }
        // Engine.Load calls a scene's builder on every load of that scene, so each load makes
        // fresh objects.
        Scenes["Global"] = () =>
        {
            var manager = new GameObject().AddComponent<GameManager>();
            manager.noDestroy = new GameObject().AddComponent<Canvas>();
            manager.scoreText = manager.noDestroy.gameObject.AddComponent<TextMeshProUGUI>();
        };
        Scenes["Level_1"] = () =>
        {
            var generator = new GameObject().AddComponent<BrickGenerator>();
            generator.transform.position = new Vector3(-6.75f, 4, 0);
            generator.brickPrefabFirstRow = threeHit;
            generator.brickPrefabSecondRow = twoHit;
            generator.brickPrefabThirdRow = oneHit;
            Ball = new GameObject("Ball");
            Ball.transform.position = new Vector3(0, -3, 0);
            Ball.AddComponent<Rigidbody2D>();
            Ball.AddComponent<BallMovement>();
            Paddle = new GameObject();
            Paddle.transform.position = new Vector3(0, -4, 0);
            // AddForce changes velocity by force times Step over mass, here 0.02 / 0.001 = 20 per
            // unit of force each frame.
            Paddle.AddComponent<Rigidbody2D>().mass = 0.001f;
            Paddle.AddComponent<PaddleMovement>();
            // The constructor's string is the tag; the wall has no Rigidbody2D, so the frame loop
            // never moves it.
            Wall = new GameObject("Reset");
            Wall.transform.position = new Vector3(0, -5, 0);
        };
        Scenes["GameOver"] = () => new GameObject().AddComponent<RestartButton>();
    }

    static void Show(string step)
    {
        var manager = GameManager.Instance;
        Debug.Log($"{step}: {Scene}, score {manager.score}, lives {manager.lives}, text \"{manager.scoreText.text}\"");
    }

    public static void Main()
    {
        BuildScenes();
        Play("Global");
        Run(3);
        Show("3 s after Global");
        Run(1);
        var body = Ball.GetComponent<Rigidbody2D>();
        Debug.Log($"{Object.FindObjectsOfType<BrickController>().Length} bricks; after 1 s the ball leaves at {body.velocity}");
        Keys.Add(KeyCode.D);
        Run(1);
        Keys.Clear();
        Debug.Log($"D held 1 s: paddle at {(Vector2)Paddle.transform.position}");
        var brick = Object.FindObjectOfType<BrickController>();
        Contact(Ball, brick.gameObject);
        // One frame lets the replacement brick start and the destroyed one leave the object list.
        Run(Step);
        Show($"{brick.gameObject.tag} brick hit, a {Object.FindObjectsOfType<BrickController>()[^1].gameObject.tag} brick in its place");
        for (var i = 0; i < 3; i++)
        {
            Contact(Ball, Wall);
            Show($"Reset touched, ball at {(Vector2)Ball.transform.position}, velocity {body.velocity}");
        }
        Run(Step);
        Debug.Log($"next frame: {Scene}; restart clicked");
        Object.FindObjectOfType<RestartButton>().RestartGame();
        Run(Step);
        Debug.Log(Scene);
        Run(3);
        Show("3 s later");
    }
}
