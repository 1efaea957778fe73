using UnityEngine;

public class MoveToPlayer : MonoBehaviour
{
    Transform player;
    // Use this for initialization
    void Start()
    {
        player = BackpackSystem.Instance.gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the player's X and Z at ground height, updating only every tenth frame.
        if(Time.frameCount % 10 == 0)
        transform.position = new Vector3(player.transform.position.x, 0, player.transform.position.z);
    }
}
