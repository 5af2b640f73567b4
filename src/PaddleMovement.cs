/*
 * Reads the keys each frame into direction, then pushes the paddle with a force along it on each
 * physics step; left takes priority when both sides are held.
 */
using UnityEngine;

public class PaddleMovement : MonoBehaviour
{
    [SerializeField] private float speed = 0.005f;
    public Rigidbody2D rigidbody { get; private set; }

    public Vector2 direction { get; private set; }

    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();

    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            direction = Vector2.left;
        }else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)){
            direction = Vector2.right;
        }
        else
        {
            // Clearing to zero when no key is held stops FixedUpdate from pushing.
            direction = Vector2.zero;
        }

    }

    private void FixedUpdate()
    {
        if (direction != Vector2.zero)
        {
            rigidbody.AddForce(direction * speed);
        }
    }
    
}
