using UnityEngine;

public class LookToCamera : MonoBehaviour
{

    public GameObject Cam;
    // Start is called before the first frame update
    void Start()
    {
        Cam = Camera.main.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Turns this object, such as a text label, to face the main camera every frame.
        transform.LookAt(Cam.transform.position);
    }
}
