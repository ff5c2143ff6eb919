/*
 * Keeps the camera framing both players each frame. Within 43 units it eases toward a point 10
 * units behind their midpoint on z, aims at them and scales the field of view with their distance.
 * Farther apart, it eases back to a set overview spot with a field of view of 60.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{

    public GameObject Player1;
    public GameObject Player2;
    public float calculated;   

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = new Vector3((Player1.transform.position.x + Player2.transform.position.x) / 2, transform.position.y, (Player1.transform.position.z + Player2.transform.position.z) / 2); //cantidad Fija
        float dis = Vector3.Distance(Player1.transform.position, Player2.transform.position); //cantidad Varible
        print(dis);
        if (dis < 43)
        {
            // The field of view grows linearly with distance and reaches 60 at the 43 cutoff. For
            // example, players 21.5 units apart give 30.
            calculated = (60 * dis) / 43;
            print("1");
            pos = new Vector3((Player1.transform.position.x + Player2.transform.position.x) / 2, transform.position.y, (Player1.transform.position.z + Player2.transform.position.z) / 2 - 10);
            gameObject.transform.position = Vector3.Lerp(transform.position, pos, 4f * Time.deltaTime);
            gameObject.transform.LookAt(new Vector3((Player1.transform.position.x + Player2.transform.position.x)/ 2, (Player1.transform.position.y + Player2.transform.position.y) / 2, (Player1.transform.position.z + Player2.transform.position.z) / 2));

            // Once the view has narrowed to 35 or less and the players are within 25 units, this
            // value stops updating and holds.
            if (gameObject.GetComponent<Camera>().fieldOfView > 35 || dis > 25) gameObject.GetComponent<Camera>().fieldOfView = calculated;

        }
        else if (dis >= 43)
        {
            print("2");
            gameObject.transform.position = Vector3.Lerp(transform.position, new Vector3(12.82f, 25.2f, -8.6f), 2f * Time.deltaTime); 
            transform.rotation = Quaternion.Euler(new Vector3(61.83f, 0f ,0f));
            gameObject.GetComponent<Camera>().fieldOfView = 60;
        }

        // This runs after either branch, so the pitch always ends at 60 degrees, whatever LookAt
        // or the overview angle set.
        transform.rotation = Quaternion.Euler(new Vector3(60f, transform.eulerAngles.y, transform.eulerAngles.z));
    }
}
