/*
 * Moves a player through its CharacterController from one stick and turns it to face the direction
 * of the other stick. The object's tag picks which axes are read.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed;

    CharacterController Control;
    Vector3 MoveDir = Vector3.zero;
    Vector3 RotateDir = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        Control = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {

        // Pins the height to 1 every frame, before the move.
        transform.position = new Vector3(transform.position.x, 1, transform.position.z);

        if (gameObject.tag == "Player1")
        {
            MoveDir = new Vector3(Input.GetAxis("Horizontal1"), 0, Input.GetAxis("Vertical1"));
            RotateDir = new Vector3(Input.GetAxis("RotateHorizontal1"), 0, Input.GetAxis("RotateVertical1"));
        }
        if (gameObject.tag == "Player2")
        {
            MoveDir = new Vector3(Input.GetAxis("Horizontal2"), 0, Input.GetAxis("Vertical2"));
            RotateDir = new Vector3(Input.GetAxis("RotateHorizontal2"), 0, Input.GetAxis("RotateVertical2"));
        }

        MoveDir *= speed;
        // After the multiply by deltaTime below, this pulls down only about 0.0003 units per frame
        // at 60 frames per second.
        MoveDir.y -= Time.deltaTime;//Fisica de caida


        Control.Move(MoveDir * Time.deltaTime);

        // A centred stick gives a zero vector, so the last facing is kept instead of passing zero
        // to LookRotation.
        if(RotateDir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(RotateDir);
        }
    }
}
