/*
 * Holds score and lives in a single instance that survives scene loads along with its canvas;
 * three seconds after start it resets them and loads Level_1, bricks add points through Hit, and
 * LiveLost sends the game to the GameOver scene when lives reach zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public TextMeshProUGUI scoreText;
    public Canvas noDestroy;
    public int score { get; private set; }

    public int lives { get; private set; }

    public int level = 1;
 
    
    public void updateTMP()
    {
        scoreText.text = "Score: " + score.ToString() ;

    }
    private void resetTMP()
    {
        scoreText.text = "";
    }

    private void Awake()
    {
        Debug.Log("awake" + score.ToString() + " " + lives.ToString());
        score = 0;
        lives = 3;
        // A newer manager replaces an existing one, destroying the old object and its canvas so
        // only one keeps running.
        if (Instance != null) { Destroy(Instance.gameObject); Destroy(Instance.noDestroy.gameObject); }
        GameManager.Instance = this;
        DontDestroyOnLoad(this.gameObject);
        DontDestroyOnLoad(noDestroy);


    }

    

    private void Start()
    {

        Invoke(nameof(NewGame), 3f);
       

    }



    private void NewGame()
    {
        this.score = 0;
        this.lives = 3;
        LoadLevel(1);
    }

    private void LoadLevel(int level)
    {
        resetTMP();
        this.level = level;
        // The scene name is built from the number, so level 2 loads Level_2.
        SceneManager.LoadScene("Level_" + level.ToString());
    }


    public void Hit(BrickController brick)
    {

        this.score += brick.points;
        resetTMP();
        updateTMP();  
      
    }

    
    private void GameOver()
    {
        resetTMP();
        this.lives = 3;
        this.score= 0;
        SceneManager.LoadScene("GameOver");
    }


    public void LiveLost()
    {
        Debug.Log(lives);
        lives -= 1;
  

        if (lives == 0)
        {

            GameOver();
        }
    }

}
