using UnityEngine;

public class LightLook : MonoBehaviour
{
    GameObject player;
    // Use this for initialization
    void Start()
    {
        player = BackpackSystem.Instance.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps this object's own height so it turns only around the vertical axis toward the
        // player.
        Vector3 vect = player.transform.position;
        vect = new Vector3(vect.x, transform.position.y, player.transform.position.z);
        transform.LookAt(vect);
    }
}
