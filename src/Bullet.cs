/*
 * Flies a fired projectile straight ahead until BulletLife runs out. On touching a Neutral, Red or
 * Blue unit, it reports a hit of one, the shooter's number and the shot kind to that unit's
 * Hp_System, then removes itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float BulletSpeed;
    public float BulletDamage;
    public float BulletLife;
    public int PlayerNumber;
    bool ShotType;
    public int Player;

    // Start is called before the first frame update
    public void Start()
    {
        Destroy(gameObject, BulletLife);

        // Start runs after the shooter sets the tag, so the tag is already in place here.
        // Infection shots map to true and kill shots to false.
        if (gameObject.tag == "KillBullet") ShotType = false;
        else if (gameObject.tag == "InfBullet") ShotType = true;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + transform.forward * BulletSpeed * Time.deltaTime;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Neutral" || other.tag == "Red" || other.tag == "Blue")
        { 
            other.GetComponent<Hp_System>().InfectedHp(1, PlayerNumber, ShotType);
            Destroy(this.gameObject);
        }
    }
}
