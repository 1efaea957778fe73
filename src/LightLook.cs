using UnityEngine;

public class LightLook : MonoBehaviour
{
    GameObject mainCam;
    // Use this for initialization
    void Start()
    {
        mainCam = BackpackSystem.Instance.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps this object's own height so it turns only around the vertical axis toward the
        // player.
        Vector3 vect = mainCam.transform.position;
        vect = new Vector3(vect.x, transform.position.y, mainCam.transform.position.z);
        transform.LookAt(vect);
    }
}
