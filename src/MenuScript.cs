using UnityEngine;

/// <summary>
/// The menu's choices. Its screens are not part of this code: the chooser sets these before the
/// scene starts.
/// </summary>
public class MenuScript : MonoBehaviour
{
    public static int countryselect, charselection, challenges_task, teamSelection;
}
