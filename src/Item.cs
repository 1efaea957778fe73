/*
 * Holds inspector data for a pickup: its type, prefab, icon and weapon details.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Item : MonoBehaviour
{
    public ItemType itemType;
    public GameObject itemPrefab;
    public Sprite sprite;
    public int numWeapon;
    public bool isWeapon;
}
