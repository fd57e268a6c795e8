using UnityEngine;

/// <summary>
/// Sits on each box's colliders; Scene1 removes it when a box is hidden. gamespeed is set to 0 at
/// game over.
/// </summary>
public class CollisionScript : MonoBehaviour
{
    public static float gamespeed;
}
