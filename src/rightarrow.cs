using UnityEngine;

/// <summary>
/// Added by Scene1 to game-over button 2 once it is enabled.
/// </summary>
public class rightarrow : MonoBehaviour
{
}
