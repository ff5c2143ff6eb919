/*
 * Mirrors each player's Life on its label and slider, and fires bullets from the left trigger axis
 * with a separate 0.3-second cooldown per player. Pulling one way gives an infection shot in the
 * player's colour, the other way a green kill shot. The bullet's tag and PlayerNumber carry this
 * to Bullet and on to Hp_System, and GameController reads Life for the win check.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    public GameObject Bullet;
    /// <summary>
    /// Whole points; Hp_System and InfectedCount subtract from it.
    /// </summary>
    public int Life;
    public Text Life_UI;
    public Slider LifeBar;
    float cont1;
    float cont2;

    // Start is called before the first frame update
    void Start()
    {     
        
    }

    // Update is called once per frame
    void Update()
    {
        Life_UI.text = gameObject.name + ": " + Life.ToString(); //Hago que se actualize esta informacion
        LifeBar.value = Life;

        // These timers keep growing until a shot is fired, so after any pause the next trigger
        // pull fires at once.
        cont1 +=Time.deltaTime;
        cont2 += Time.deltaTime;
        // The object's tag, not its name, picks which trigger axis and colours a player uses.
        if (gameObject.tag == "Player1")
        {
            if (cont1 >= 0.3)
            {
                // A negative axis value gives an infection shot and a positive one a kill shot.
                // One value can't be both, so at most one bullet leaves per frame.
                if (Input.GetAxis("LeftTrigger1") < 0)
                {
                    GameObject bullet = Instantiate(Bullet, gameObject.transform.position, transform.rotation);
                    Renderer rend = bullet.GetComponent<Renderer>();
                    rend.material.SetColor("_Color", new Color32(219, 56, 56, 255));
                    bullet.tag = "InfBullet";
                    // Passed on to InfectedHp as the shooter; a value of 1 makes the units it
                    // infects Red.
                    bullet.GetComponent<Bullet>().PlayerNumber = 1;
                    cont1 = 0;
                }
                if (Input.GetAxis("LeftTrigger1") > 0)
                {
                    GameObject bullet = Instantiate(Bullet, gameObject.transform.position, transform.rotation);
                    Renderer rend = bullet.GetComponent<Renderer>();
                    rend.material.SetColor("_Color", new Color32(82, 203, 83, 255));
                    bullet.tag = "KillBullet";
                    bullet.GetComponent<Bullet>().PlayerNumber = 1;
                    cont1 = 0;
                }
            }
        }
        if (gameObject.tag == "Player2")
        {
            if (cont2 >= 0.3)
            {
                if (Input.GetAxis("LeftTrigger2") < 0)
                {
                    GameObject bullet = Instantiate(Bullet, gameObject.transform.position, transform.rotation);
                    Renderer rend = bullet.GetComponent<Renderer>();
                    rend.material.SetColor("_Color", new Color32(56, 78, 219, 255));
                    bullet.tag = "InfBullet";
                    bullet.GetComponent<Bullet>().PlayerNumber = 2;
                    cont2 = 0;
                }
                if (Input.GetAxis("LeftTrigger2") > 0)
                {
                    GameObject bullet = Instantiate(Bullet, gameObject.transform.position, transform.rotation);
                    Renderer rend = bullet.GetComponent<Renderer>();
                    rend.material.SetColor("_Color", new Color32(82, 203, 83, 255));
                    bullet.tag = "KillBullet";
                    bullet.GetComponent<Bullet>().PlayerNumber = 2;
                    cont2 = 0;
                }
            }

        }
    }
}
