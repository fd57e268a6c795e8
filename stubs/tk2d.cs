// Stand-in for 2D Toolkit's text mesh and button: the members the scripts use, nothing drawn.
// A tk2dButton only holds whether it takes taps; the host sends its message to the target object.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public Color color = new Color(1, 1, 1, 1);
}

public class tk2dButton : MonoBehaviour
{
}
