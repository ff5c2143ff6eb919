using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject GameOverPanel;

    // Start is called before the first frame update
    void Start()
    {
        // A game over leaves timeScale at 0 across the load back to the menu.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick2Button0))
        {
            // Outside the game scene button 0 starts a game; inside it, it only restarts once the
            // game over panel is shown.
            if (SceneManager.GetActiveScene().name != "GameScene") Play();
            else if (GameOverPanel.activeSelf) Play();
        }
        else if (Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Joystick2Button2) || Input.GetKeyDown(KeyCode.Escape))
        {
            // Quitting is only allowed from the menu, so Escape does nothing during a game.
            if (SceneManager.GetActiveScene().name != "GameScene") Exit();
        }
        else if (Input.GetKeyDown(KeyCode.Joystick2Button1) || Input.GetKeyDown(KeyCode.Joystick1Button1))
        {
            if (SceneManager.GetActiveScene().name == "GameScene")
            {
                // Button 1 goes back to the menu only from the game over screen.
                if (GameOverPanel.activeSelf) SceneManager.LoadScene(0);
            }
        }
    }

    public void Exit()
    {
         Application.Quit();       
    }

    public void Play()
    {
        SceneManager.LoadScene(1);
    }
}
