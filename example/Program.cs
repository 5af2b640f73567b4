// Plays the editor's part: builds the scenes and prefabs that the scripts name, then starts the game and plays it.
using UnityEngine;
using TMPro;

public static class Program
{
    public static GameObject Ball, Paddle, Wall;

    public static void BuildScenes()
    {
        GameObject oneHit = Brick("Hits1"), twoHit = Brick("Hits2"), threeHit = Brick("Hits3");
        foreach (var brick in new[] { oneHit, twoHit, threeHit })
        {
            var controller = brick.GetComponent<BrickController>();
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

    static GameObject Brick(string tag)
    {
        var brick = new GameObject(tag, inScene: false);
        brick.AddComponent<BrickController>();
        return brick;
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
        Engine.Run(Engine.Step);
        Show("start");
        Engine.Run(3);
        Show("3 s later");
        Engine.Run(1);
        var body = Ball.GetComponent<Rigidbody2D>();
        Debug.Log($"{Object.FindObjectsOfType<BrickController>().Length} bricks laid; 1 s later the ball leaves at {body.velocity}");
        Engine.Keys.Add(KeyCode.D);
        Engine.Run(1);
        Engine.Keys.Clear();
        Debug.Log($"D held 1 s: paddle at {(Vector2)Paddle.transform.position}");
        var brick = Object.FindObjectOfType<BrickController>();
        Engine.Contact(Ball, brick.gameObject);
        Engine.Run(Engine.Step);
        var replacement = Object.FindObjectsOfType<BrickController>()[^1];
        Show($"ball hits the {brick.gameObject.tag} brick at {(Vector2)brick.transform.position}, a {replacement.gameObject.tag} brick replaces it");
        for (var i = 0; i < 3; i++)
        {
            Engine.Contact(Ball, Wall);
            Show($"ball touches Reset, back at {(Vector2)Ball.transform.position} with velocity {body.velocity}");
        }
        Engine.Run(Engine.Step);
        Show("next frame");
        Object.FindObjectOfType<RestartButton>().RestartGame();
        Engine.Run(Engine.Step);
        Debug.Log($"restart clicked: {Engine.Scene}");
        Engine.Run(3);
        Show("3 s later");
    }
}
