/*
 * Fills a rows-by-columns grid of bricks to the right of and below this object at start, choosing
 * each row's prefab from the three assigned and parenting every brick to this object.
 */
using UnityEngine;

public class BrickGenerator : MonoBehaviour
{
    public GameObject brickPrefabFirstRow;
    public GameObject brickPrefabSecondRow;
    public GameObject brickPrefabThirdRow;
    public GameObject[] preFabs;
    public int rows = 4;
    public int columns = 10;
    public float xOffset = 1.5f;
    public float yOffset = 1f;
    // Start is called before the first frame update
    void Start()
    {
        preFabs = new GameObject[] { brickPrefabFirstRow, brickPrefabSecondRow, brickPrefabThirdRow };
        GenerateBricks();
    }

    private void GenerateBricks()
    {
        Vector2 startingPosition = transform.position;
        for (int row = 0; row < rows; row++)
        {

            for (int col = 0; col < columns; col++)
            {
                Vector2 position = startingPosition + new Vector2(xOffset * col, -yOffset * row);
                
                // Integer division shares one prefab per pair of rows: rows 0-1 use the first,
                // rows 2-3 the second.
                GameObject brick = Instantiate(preFabs[row / 2], position, Quaternion.identity);
                brick.transform.parent = this.transform;
                
            }
        }
    }
}
