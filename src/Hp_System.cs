/*
 * Runs each unit's life cycle: it wanders, gets infected by one player's infection shots, and
 * counts down while hits from both players push its infection rate up or down. When the countdown
 * ends, it chases and strikes the other player until that player's kill shots use up HpInfected.
 * Bullet drives the state changes through InfectedHp, Update advances the countdown and movement,
 * and the trigger handlers deal contact damage with a cooldown. The tag Neutral, Red or Blue
 * records which side owns the unit, and Bullet, InfectedCount and Spawn read it too.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hp_System : MonoBehaviour
{
    /// <summary>
    /// Hp doubles as the infection countdown. It drains by InfectionCount per second while infected
    /// and is reset from HpInfected on a cure.
    /// </summary>
    public float Hp;
    /// <summary>
    /// Health once fully turned. Only kill shots from the player the unit is chasing lower it, and
    /// at zero the unit is destroyed.
    /// </summary>
    public float HpInfected;
    public bool infected;
    public bool infectedComplete;
    /// <summary>
    /// Net weight of infection hits, which is also the drain rate of Hp per second. At a count of
    /// 3, a unit with Hp 30 turns after 10 seconds.
    /// </summary>
    public int InfectionCount;
    public int Damage;
    public float Speed;

    public GameObject EnemyObjetive;
    public GameObject EnemyObjetive2; 

    public float AttackSpeed;
    /// <summary>
    /// An attack lands only when this is at or below zero, and it is then reset to AttackSpeed.
    /// </summary>
    public float TimeAttackSpeed;//Esto lo estoy usando como bool para ver si puedo golpear o no 
    public float TimeToDamage;

    int Counts;
    public Text PorcentInfection;

    public bool IsSlime;

    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;
    public GameObject ColorChanger;

    bool activeLookAt;

    /// <summary>
    /// Starts at zero, so the first wander frame takes one step toward the origin and then picks a
    /// real target.
    /// </summary>
    float MovementTime;
    Vector3 NewPos;
    // Start is called before the first frame update
    void Start()
    {
        EnemyObjetive = GameObject.Find("Player1");
        EnemyObjetive2 = GameObject.Find("Player2");

        // "Enemy 2" and "Enemy 1" are tested before plain "Enemy" because both contain it. The
        // chosen renderer gets the neutral colour for that kind.
        if (gameObject.name.Contains("Enemy 2")) { ColorChanger = Enemy3; ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(171, 131, 0, 255)); }
        else if (gameObject.name.Contains("Enemy 1")) { ColorChanger = Enemy2; ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(150, 150, 150, 255)); }
        else if (gameObject.name.Contains("Enemy")) { ColorChanger = Enemy1; ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(82, 203, 83, 255)); }
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing velocity every frame stops collisions from building up drift, since all motion
        // here is set directly on the transform.
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

        if (transform.position.y > 1) transform.position = new Vector3(transform.position.x, 1, transform.position.z);
    
        // This ticks in every state, so a unit that turns after waiting longer than its cooldown
        // strikes on its first contact.
        TimeAttackSpeed -= Time.deltaTime;
        if(!infected)       
        {
            MoveAleatory();
        }
        if (infected)
        {
            if (!infectedComplete)
            {
                MoveAleatory();
            }
            // For example, with InfectionCount 2, an Hp of 10 takes five seconds to reach zero.
            Hp -= Time.deltaTime * InfectionCount;

            if (Hp >= 0)
            {
                // The "00" format rounds to a whole number padded to two digits, so 7.6 shows as
                // "08".
                PorcentInfection.text = Hp.ToString("00");
            }
            else { PorcentInfection.text = ""; }

            if (Hp <= 0)
            {
                // One-off setup on the first frame of a full infection: it marks the unit complete
                // and takes a single wander step at height 1.5.
                if (Counts == 0)
                {
                    //Movimiento infectado
                    infectedComplete = true;
                    activeLookAt = true;

                    MovementTime -= Time.deltaTime;

                    NewPos.y = 1.5f; 
                    transform.position = Vector3.MoveTowards(transform.position, NewPos, Time.deltaTime * Speed);

                    var rotation = NewPos - this.transform.position;
                    var rotateto = Quaternion.LookRotation(rotation);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotateto, Time.deltaTime * 8);

                    if (MovementTime <= 0)
                    {
                        MovementTime = Random.Range(1f, 5f);
                        MovementDir();
                    }                

                    Counts = 1;
                }

                // Blue units, turned by Player 2, move toward Player 1 and face it, and are
                // recoloured blue every frame.
                if (gameObject.tag == "Blue")//Seguimiento del Player1
                {
                    NewPos.y = transform.position.y; 
                    Vector3 progressiveposition = new Vector3(EnemyObjetive.transform.position.x, 1.5f, EnemyObjetive.transform.position.z);
                    transform.position = Vector3.MoveTowards(transform.position, progressiveposition, Speed * Time.deltaTime);
                    Vector3 progressiveposition2 = new Vector3(EnemyObjetive.transform.position.x, transform.position.y, EnemyObjetive.transform.position.z);
                    // Looking at a point at the unit's own height keeps it upright instead of
                    // tilting toward the player.
                    transform.LookAt(progressiveposition2);

                    if (gameObject.name.Contains("Enemy 2")) { ColorChanger = Enemy3; }
                    else if (gameObject.name.Contains("Enemy 1")) { ColorChanger = Enemy2; }
                    else if (gameObject.name.Contains("Enemy")) { ColorChanger = Enemy1; }

                    ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(56, 78, 219, 255));
                }
                else if (gameObject.tag == "Red")//Seguimiento del Player2
                {
                    
                    // Red units, turned by Player 1, do the same toward Player 2 and are
                    // recoloured red.
                    Vector3 progressiveposition = new Vector3(EnemyObjetive2.transform.position.x, 1.5f, EnemyObjetive2.transform.position.z);
                    transform.position = Vector3.MoveTowards(transform.position, progressiveposition, Speed * Time.deltaTime);
                    Vector3 progressiveposition2 = new Vector3(EnemyObjetive2.transform.position.x, transform.position.y, EnemyObjetive2.transform.position.z);
                    transform.LookAt(progressiveposition2);

                    if (gameObject.name.Contains("Enemy 2")) { ColorChanger = Enemy3; }
                    else if (gameObject.name.Contains("Enemy 1")) { ColorChanger = Enemy2; }
                    else if (gameObject.name.Contains("Enemy")) { ColorChanger = Enemy1; }

                    ColorChanger.GetComponent<Renderer>().material.SetColor("_Color", new Color32(219, 56, 56, 255));
                }
            }
        }
    }

    /// <summary>
    /// Counts down the current leg, steps toward NewPos at Speed and turns smoothly toward it. A
    /// new random target comes every 1 to 5 seconds.
    /// </summary>
    public void MoveAleatory()
    {
        MovementTime -= Time.deltaTime;

        NewPos.y = 0.5f;
        transform.position = Vector3.MoveTowards(transform.position, NewPos, Time.deltaTime * Speed);

        var rotation = NewPos - this.transform.position;
        var rotateto = Quaternion.LookRotation(rotation);
        // A factor of deltaTime times 8 closes roughly 13% of the remaining angle per frame at 60
        // frames per second.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotateto, Time.deltaTime * 8);

        if (MovementTime <= 0)
        {
            MovementTime = Random.Range(1f, 5f);
            MovementDir();
        }
    }

    /// <summary>
    /// Deals contact damage while touching. A fully turned Red unit hurts only Player2 and a Blue
    /// one only Player1, at most once per AttackSpeed seconds.
    /// </summary>
    public void OnTriggerStay(Collider Enemy)
    {
        //Colision de Ataque del Red
        if (Enemy.transform.name == "Player2" && infectedComplete == true && gameObject.tag == "Red")
        {
            if(TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }          
        }
        //Colision de Ataque del Blue
        else if (Enemy.name == "Player1" && infectedComplete == true && gameObject.tag == "Blue")
        {            
            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;           
            }
         
        }
    }

    /// <summary>
    /// Strikes on first contact, so a hit lands at once if the cooldown is spent, rather than on a
    /// later stay callback.
    /// </summary>
    public void OnTriggerEnter(Collider Enemy)
    {
        //Colision de Ataque del Red
        if (Enemy.transform.name == "Player2" && infectedComplete == true && gameObject.tag == "Red")
        {
            activeLookAt = false;
            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }
        }
        //Colision de Ataque del Blue
        else if (Enemy.name == "Player1" && infectedComplete == true && gameObject.tag == "Blue")
        {
            activeLookAt = false;
            if (TimeAttackSpeed <= 0)
            {
                Enemy.gameObject.GetComponent<PlayerController>().Life -= Damage;
                TimeAttackSpeed = AttackSpeed;
            }
        }
    }

    public void MovementDir()
    {
        // Integer Random.Range excludes its maximum, so targets land on whole-number x from -5 to
        // 30 and z from -5 to 23. Spawn uses the same area.
        NewPos = new Vector3(Random.Range(-5, 31), 0.5f, Random.Range(-5, 24));
    }

    /// <summary>
    /// Bullet calls this with a hit of one, the shooter's number, and true for an infection shot or
    /// false for a kill shot. The Damage parameter hides the field of the same name.
    /// </summary>
    public void InfectedHp(int Damage, int Player, bool ShotType)
    {
        // A fully turned unit ignores infection shots, and only kill shots from the player it
        // chases lower HpInfected.
        if(infectedComplete == true)
        {
            if (Player == 2 && gameObject.tag == "Red")
            {
                if(ShotType == false)
                HpInfected -= Damage;
            }
            else if (Player == 1 && gameObject.tag == "Blue")
            {               
                if (ShotType == false)
                HpInfected -= Damage;
            }

            if (HpInfected <= 0)//Destruye el Infectado
            {            
                // A slime spawns its children before being destroyed and passes its tag, so they
                // belong to the same side.
                if (IsSlime)
                {
                    this.gameObject.GetComponent<Slime>().SpawnSlimers(this.gameObject.tag);  
                }                
                Destroy(gameObject);
            }
        }      
        else
        {
            // During the countdown, an infection shot from the owning player raises the rate and
            // one from the other player lowers it. Kill shots change nothing here.
            if (infected)
            {
                if (Player == 2)
                {
                    if(gameObject.tag == "Blue" && ShotType == true)
                    {
                        InfectionCount++;
                    }
                    else if (gameObject.tag == "Red")
                    {
                        if (ShotType == true)
                        {
                            InfectionCount--;
                        }
                    }
                }
                else if (Player == 1)
                {
                    if (gameObject.tag == "Blue" && ShotType == true)
                    {
                        InfectionCount--;
                    }
                    else if (gameObject.tag == "Red")
                    {
                        if (ShotType == true)
                        {
                            InfectionCount++;
                        }
                    }
                }

                // For example, a unit at count 1 hit by one rival infection shot drops to 0 and is
                // cured. Its countdown is reset, its tag goes back to Neutral and its label is
                // cleared.
                if (InfectionCount <= 0)
                {
                    Hp = HpInfected;

                    infected = false;
                    gameObject.tag = "Neutral";
                    PorcentInfection.text = "";
                }

            }
            else
            {
                // Every hit on a neutral unit raises the count, kill shots included, but only an
                // infection shot infects it. Player 2 turns it Blue and Player 1 turns it Red.
                InfectionCount++;

                if (Player == 2 && ShotType == true)
                {
                    infected = true;
                    gameObject.tag = "Blue";
                    PorcentInfection.color = Color.blue;
                }
                else if (Player == 1)
                {
                    if (ShotType == true)
                    {
                        infected = true;
                        gameObject.tag = "Red";
                        PorcentInfection.color = Color.red;
                    }
                }
            }
        }  
    }

        private void OnTriggerExit(Collider Enemy)
        {
            ////Colision de Ataque del Red
            if (Enemy.transform.name == "Player2" && infectedComplete == true && gameObject.tag == "Red")
            {
                activeLookAt = true;
            }
            //Colision de Ataque del Blue
            else if (Enemy.name == "Player1" && infectedComplete == true && gameObject.tag == "Blue")
            {
                activeLookAt = true;
            }
        }     
    }
