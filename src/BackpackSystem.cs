using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the player object and counts the items the player carries, per type.
/// </summary>
public class BackpackSystem : MonoBehaviour
{
    private static BackpackSystem instance;
    public static BackpackSystem Instance
    {
        get { return instance; }
    }
    public Dictionary<ItemType, int> items = new Dictionary<ItemType, int>();
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public void AddItems(ItemType type, int count)
    {
        int have;
        items.TryGetValue(type, out have);
        items[type] = have + count;
    }
}
