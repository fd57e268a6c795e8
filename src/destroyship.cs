using UnityEngine;

/// <summary>
/// Sits on the tank; Scene1 disables it when a challenge is won.
/// </summary>
public class destroyship : MonoBehaviour
{
}
