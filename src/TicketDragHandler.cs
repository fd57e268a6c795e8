using UnityEngine;

/// <summary>
/// Drags the player's ship; Scene1 disables it when a challenge is won.
/// </summary>
public class TicketDragHandler : MonoBehaviour
{
}
