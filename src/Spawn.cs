/*
 * Places NeutralNumber random enemy prefabs at start, then adds one more every few seconds. Spawns
 * come sooner while fewer than NeutralNumber Neutral units remain.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{

    public int NeutralNumber;
    public GameObject[] Enemies;
    public GameObject[] Neutrals;

    float Timer;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < NeutralNumber; i++)
        {
            Vector3 SpawnPos = new Vector3(Random.Range(-5, 31), 0.5f, Random.Range(-5, 24));
            Instantiate(Enemies[Random.Range(0, Enemies.Length)], SpawnPos, transform.rotation);

        }
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        // The threshold is rerolled every frame, so at a Timer of 3.5 each frame has a 25% chance
        // to spawn. With too few neutrals, the range shifts to 2 to 4.
        float aleatorio = Random.Range(3f, 5f);

        Neutrals = GameObject.FindGameObjectsWithTag("Neutral");

        if (Neutrals.Length < NeutralNumber)
        {
            aleatorio -= 1;
        }

        if (Timer > aleatorio)
        {
            Vector3 SpawnPos = new Vector3(Random.Range(-5, 31), 0.5f, Random.Range(-5, 24));
            Instantiate(Enemies[Random.Range(0, Enemies.Length)], SpawnPos, transform.rotation);
            Timer = 0;
        }
        
    }
}
