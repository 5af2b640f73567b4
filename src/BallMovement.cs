/*
 * Serves the ball downward from its recorded start point one second after each reset, and on
 * touching a Reset-tagged object reports a lost life and resets.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour
{
    [SerializeField] public float speed = 3f;
    private Rigidbody2D rb;
    private Vector2 direction;
    private Vector2 startingPosition;


    private void Start()
    {
        startingPosition = transform.position;
        rb = GetComponent<Rigidbody2D>();
        ResetBall();
    }


    private void LaunchBall()
    {
        float dirX = Random.Range(-1f, 1f);
        // Normalizing fixes the speed whatever dirX is; dirX 1 gives about (0.71, -0.71).
        direction = new Vector2(dirX, -1).normalized;
       rb.velocity = direction * speed;
    }
    public void ResetBall()
    {
        rb.velocity = Vector2.zero;
        transform.position = startingPosition;
        Invoke(nameof(LaunchBall), 1);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Reset"))
        {
            GameManager.Instance.LiveLost();
            ResetBall();
        }
    }
}
