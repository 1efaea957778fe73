/*
 * When a Player-tagged collider enters, it removes the key, rotates a nested chest child to −130°
 * on z and sets isKey.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    public Chest chest;
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Destroy(gameObject);
            chest.transform.GetChild(0).GetChild(2).localRotation = Quaternion.Euler(new Vector3(0, 0, -130));
            chest.isKey = true;
           
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
