// Plays the editor's part: builds the scenes and prefabs that the scripts name, then starts the game and plays it.
using UnityEngine;
using TMPro;

public static class Program
{
    public static GameObject Ball, Paddle, Wall;

    public static void BuildScenes()
    {
        GameObject oneHit = new("Hits1", false), twoHit = new("Hits2", false), threeHit = new("Hits3", false);
        foreach (var brick in new[] { oneHit, twoHit, threeHit })
        {
            var controller = brick.AddComponent<BrickController>();
            controller.brickPrefabOneHit = oneHit;
            controller.brickPrefabTwoHit = twoHit;
            controller.brickPrefabThreeHit = threeHit;
        }
        Engine.Scenes["Global"] = () =>
        {
            var manager = new GameObject().AddComponent<GameManager>();
            manager.noDestroy = new GameObject().AddComponent<Canvas>();
            manager.scoreText = manager.noDestroy.gameObject.AddComponent<TextMeshProUGUI>();
        };
        Engine.Scenes["Level_1"] = () =>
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
            Paddle.AddComponent<Rigidbody2D>().mass = 0.001f;
            Paddle.AddComponent<PaddleMovement>();
            Wall = new GameObject("Reset");
            Wall.transform.position = new Vector3(0, -5, 0);
        };
        Engine.Scenes["GameOver"] = () => new GameObject().AddComponent<RestartButton>();
    }

    static void Show(string step)
    {
        var manager = GameManager.Instance;
        Debug.Log($"{step}: {Engine.Scene}, score {manager.score}, lives {manager.lives}, text \"{manager.scoreText.text}\"");
    }

    public static void Main()
    {
        BuildScenes();
        Engine.Play("Global");
        Engine.Run(3);
        Show("3 s after Global");
        Engine.Run(1);
        var body = Ball.GetComponent<Rigidbody2D>();
        Debug.Log($"{Object.FindObjectsOfType<BrickController>().Length} bricks; after 1 s the ball leaves at {body.velocity}");
        Engine.Keys.Add(KeyCode.D);
        Engine.Run(1);
        Engine.Keys.Clear();
        Debug.Log($"D held 1 s: paddle at {(Vector2)Paddle.transform.position}");
        var brick = Object.FindObjectOfType<BrickController>();
        Engine.Contact(Ball, brick.gameObject);
        Engine.Run(Engine.Step);
        Show($"{brick.gameObject.tag} brick hit, a {Object.FindObjectsOfType<BrickController>()[^1].gameObject.tag} brick in its place");
        for (var i = 0; i < 3; i++)
        {
            Engine.Contact(Ball, Wall);
            Show($"Reset touched, ball at {(Vector2)Ball.transform.position}, velocity {body.velocity}");
        }
        Engine.Run(Engine.Step);
        Debug.Log($"next frame: {Engine.Scene}; restart clicked");
        Object.FindObjectOfType<RestartButton>().RestartGame();
        Engine.Run(Engine.Step);
        Debug.Log(Engine.Scene);
        Engine.Run(3);
        Show("3 s later");
    }
}
