/*
 * Checks the game's rules by driving the example's scenes through the stub engine. xUnit runs the
 * constructor before each test, and Engine keeps its state in statics, so Play's wipe of every
 * object and invoke is what keeps tests apart. The constructor's 3 s are 150 frames, the last of
 * which loads Level_1, so each test begins with the level built but none of its behaviours
 * started.
 */
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.Engine;

public class GameTests
{
    static GameManager Manager => GameManager.Instance;
    static BrickController[] Bricks => Object.FindObjectsOfType<BrickController>();

    public GameTests()
    {
        BuildScenes();
        Play("Global");
        Run(3);
    }

    [Fact]
    public void NewGameLoadsLevel1ThreeSecondsAfterGlobal()
    {
        Play("Global");
        // Run rounds seconds to frames: 2.98 / 0.02 = 149, one short of the frame that loads the
        // level.
        Run(2.98f);
        Assert.Equal("Global", Scene);
        Run(Step);
        Assert.Equal(("Level_1", 0, 3), (Scene, Manager.score, Manager.lives));
    }

    [Fact]
    public void GeneratorLaysTheGridFromItsPositionOnePrefabPerPairOfRows()
    {
        // Two frames, enough for the generator to lay its bricks; Bricks follows creation order.
        Run(0.04f);
        var generator = Object.FindObjectOfType<BrickGenerator>().transform;
        Assert.Equal(40, Bricks.Length);
        Assert.All(Bricks, brick => Assert.Same(generator, brick.transform.parent));
        Assert.Equal(new Vector3(-2.25f, 2, 0), Bricks[23].transform.position);
        Assert.Equal(("Hits3", "Hits2"), (Bricks[19].gameObject.tag, Bricks[20].gameObject.tag));
    }

    [Fact]
    public void BallWaitsOneSecondThenLeavesDownwardAtItsSpeed()
    {
        var body = Ball.GetComponent<Rigidbody2D>();
        Run(0.98f);
        Assert.Equal((Vector2.zero, new Vector2(0, -3)), (body.velocity, (Vector2)Ball.transform.position));
        Run(Step);
        var v = body.velocity;
        Assert.True(v.y < 0);
        // A squared speed of 9 means a speed of 3, checked to three decimals.
        Assert.Equal(9, v.x * v.x + v.y * v.y, 3);
    }

    [Fact]
    public void HeldKeysPushThePaddleLeftFirstAndNoKeyNoForce()
    {
        var body = Paddle.GetComponent<Rigidbody2D>();
        Keys.Add(KeyCode.D);
        Run(0.04f);
        Assert.True(body.velocity.x > 0);
        Keys.UnionWith(new[] { KeyCode.A, KeyCode.RightArrow });
        Run(0.4f);
        Keys.Clear();
        Run(Step);
        // Velocity taken one frame after release must hold for five more frames: no key, no force,
        // and no drag in the stub.
        var still = body.velocity;
        Run(0.1f);
        Assert.True(still.x < 0);
        Assert.Equal(still, body.velocity);
    }

    [Fact]
    public void HitBrickGivesWayToTheNextWeakerPrefabAtItsSpotThenGoes()
    {
        Run(0.04f);
        var brick = Bricks[0];
        var spot = brick.transform.position;
        foreach (var (tag, points) in new[] { ("Hits3", 300), ("Hits2", 200), ("Hits1", 100) })
        {
            Assert.Equal((tag, points, spot), (brick.gameObject.tag, brick.points, brick.transform.position));
            Contact(Ball, brick.gameObject);
            Run(Step);
            // The replacement is the newest object, so it comes last in the list.
            brick = Bricks[^1];
        }
        Assert.Equal(39, Bricks.Length);
    }

    [Fact]
    public void EachHitAddsTheBricksPointsToTheScoreText()
    {
        Run(0.04f);
        var bricks = Bricks;
        Contact(Ball, bricks[0].gameObject);
        // No frame runs between contacts, so score and text change within the collision call
        // itself.
        Assert.Equal((300, "Score: 300"), (Manager.score, Manager.scoreText.text));
        Contact(Ball, bricks[39].gameObject);
        Assert.Equal((500, "Score: 500", 3), (Manager.score, Manager.scoreText.text, Manager.lives));
    }

    [Fact]
    public void ResetWallCostsALifeAndTheBallRelaunchesFromItsSpawn()
    {
        var body = Ball.GetComponent<Rigidbody2D>();
        // 1.5 s puts the ball half a second past its launch.
        Run(1.5f);
        Contact(Ball, Wall);
        Assert.Equal((2, Vector2.zero, new Vector2(0, -3)), (Manager.lives, body.velocity, (Vector2)Ball.transform.position));
        Run(1);
        Assert.NotEqual(Vector2.zero, body.velocity);
    }

    [Fact]
    public void ThirdLostLifeResetsLivesScoreAndTextAndLoadsGameOver()
    {
        Run(0.04f);
        Contact(Ball, Bricks[0].gameObject);
        for (var i = 0; i < 3; i++) Contact(Ball, Wall);
        // Lives, score and text reset during the third contact, but LoadScene only sets a pending
        // name, so the scene changes on the next frame.
        Assert.Equal((3, 0, ""), (Manager.lives, Manager.score, Manager.scoreText.text));
        Run(Step);
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void RestartButtonLoadsGlobalAndANewGameFollows()
    {
        Run(Step);
        for (var i = 0; i < 3; i++) Contact(Ball, Wall);
        Run(Step);
        Object.FindObjectOfType<RestartButton>().RestartGame();
        Run(Step);
        Assert.Equal("Global", Scene);
        Run(3);
        Assert.Equal("Level_1", Scene);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<Canvas>());
    }
}
