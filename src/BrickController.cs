/*
 * Downgrades a brick on each ball hit: it is destroyed and, while hits remain, replaced at its
 * start position by the next weaker prefab, and every collision also adds its points to the score.
 */
using UnityEngine;

public class BrickController : MonoBehaviour
{
    int hits;
    public int points;
    public GameObject brickPrefabOneHit;
    public GameObject brickPrefabTwoHit;
    public GameObject brickPrefabThreeHit;
    public GameObject[] preFabs;
    private Vector2 startingPosition;

    // Start is called before the first frame update
    void Start()
    {
        preFabs = new GameObject[] { brickPrefabOneHit, brickPrefabTwoHit, brickPrefabThreeHit };
        startingPosition = transform.position;
        // The tag picks the points and the remaining replacements; Hits1 starts at 0, so it just
        // vanishes.
        if (this.gameObject.CompareTag("Hits1"))
        {
            points = 100;
            hits = 0;
        }
        else if (this.gameObject.CompareTag("Hits2"))
        {
            points = 200;
            hits = 1;
        }
        else if (this.gameObject.CompareTag("Hits3"))
        {
            points = 300;
            hits = 2;
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            hits--;
            if (hits < 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Destroy(this.gameObject);
                // A Hits3 brick drops to 1 and spawns preFabs[1], the two-hit prefab.
                Instantiate(preFabs[hits], startingPosition, Quaternion.identity);
            }

        }
        FindObjectOfType<GameManager>().Hit(this);
    }
}
