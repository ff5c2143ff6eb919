/*
 * Shows how many units each player has infected. While a player has none, it takes one Life from
 * that player every three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfectedCount : MonoBehaviour
{
    public Text P1;
    public Text P2;

    int P1Num;
    int P2Num;

    GameObject Player1;
    GameObject Player2;
    float cont1; 
    float cont2;

    // Start is called before the first frame update
    void Start()
    {
        Player1 = GameObject.Find("Player1");
        Player2 = GameObject.Find("Player2");
    }

    // Update is called once per frame
    void Update()
    {
        // Red units belong to Player 1 and Blue units to Player 2, matching the tags InfectedHp
        // assigns.
        P1Num = GameObject.FindGameObjectsWithTag("Red").Length;
        P2Num = GameObject.FindGameObjectsWithTag("Blue").Length;

        P1.text = "P1 infected: " + P1Num.ToString();
        P2.text = "P2 infected: " + P2Num.ToString();

        // These timers run whether or not a side has units. A player whose last unit goes after
        // more than three seconds therefore loses a point at once.
        cont1 += Time.deltaTime;
        cont2 += Time.deltaTime;
        if (P1Num <= 0 && cont1 >= 3)
        {
            Player1.GetComponent<PlayerController>().Life -= 1;
            cont1 = 0;
        }
        if (P2Num <= 0 && cont2 >= 3)
        {
            Player2.GetComponent<PlayerController>().Life -= 1;
            cont2 = 0;
        }
    }
}
