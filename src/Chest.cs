using UnityEngine;

/// <summary>
/// A chest that the key opens; isKey tells that it was opened.
/// </summary>
public class Chest : MonoBehaviour
{
    public bool isKey;
}
