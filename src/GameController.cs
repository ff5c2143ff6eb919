/*
 * Watches both players' Life each frame. Once one falls to zero or below, it shows the game-over
 * panel tinted for the winner, freezes time and hides both players. Its public methods act as
 * buttons to return to the menu or replay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GameObject GameOverPanel;
    public GameObject Player1;
    public GameObject Player2;

    public Text Life_UI1;
    public Text Life_UI2;
    public Text FinalText;
    public Slider Bar1, Bar2;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Player 1 is checked first, so if both reach zero in the same frame the result reads as a
        // Player 2 win.
        if (Player1.GetComponent<PlayerController>().Life <= 0 )
        { 
            Life_UI1.text = "Player 1: " + Player1.GetComponent<PlayerController>().Life.ToString(); //Hago que se actualize esta informacion
            FinalText.text = "¡Player 2 Wins!";
            Bar1.value = 0;
            // A timeScale of zero stops every movement and timer driven by deltaTime.
            Time.timeScale = 0;
            GameOverPanel.GetComponent<Image>().color = new Color32(86, 123, 183, 210);
            GameOverPanel.SetActive(true);
            Player1.SetActive(false);
            Player2.SetActive(false);
        }
        else if (Player2.GetComponent<PlayerController>().Life <= 0)
        {
            Life_UI2.text = "Player 2: " + Player2.GetComponent<PlayerController>().Life.ToString(); //Hago que se actualize esta informacion
            FinalText.text = "¡Player 1 Wins!";
            Bar2.value = 0;
            Time.timeScale = 0;
            GameOverPanel.GetComponent<Image>().color = new Color32(183, 86, 86, 210);
            GameOverPanel.SetActive(true);
            Player1.SetActive(false);
            Player2.SetActive(false);
        }

    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void ReplayGame()
    {
        // timeScale survives scene loads, so it is restored before reloading; otherwise the new
        // round would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
}
