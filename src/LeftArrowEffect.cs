using UnityEngine;

/// <summary>
/// Added by Scene1 to game-over buttons 1 and 3 once they are enabled.
/// </summary>
public class LeftArrowEffect : MonoBehaviour
{
}
