using UnityEngine;

public class MoveCamMenu : MonoBehaviour
{
    Vector3 pos;
    float size = 1f;
    float speed = 0.5f;

    // Use this for initialization
    void Start()
    {
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Sine and cosine offsets trace a circle of radius size around the start point.
        transform.position = pos + transform.right * Mathf.Sin(Time.time * speed) * size + transform.up * Mathf.Cos(Time.time * speed) * size;

    }
}
