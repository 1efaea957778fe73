using UnityEngine;

/// <summary>
/// Bobs the object along y. Each frame adds the change of sin(timer)*height/4, so it swings around its
/// starting height instead of drifting away.
/// </summary>
public class UpAndDown : MonoBehaviour
{
    public float speed, height;
    float timer;

    private void Update()
    {
        timer += Time.deltaTime * speed;
        transform.position += Vector3.up / 4 * Mathf.Cos(timer) * Time.deltaTime * speed * height;
    }
}
