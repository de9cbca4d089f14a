/*
 * Keeps this object at a fixed offset from the player every frame.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;

    public Vector3 offset;

    void Update () {
        transform.position = player.position + offset;
    }
}
