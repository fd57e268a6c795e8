/// <summary>
/// The game's shared state. Made once and kept across scene loads, so each flag holds until a script
/// clears it.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();

    public bool challenges_start, general_play, win_challenge, menucheck, checkDrag, crossFB, challenge_check;
    public bool shieldactive, poweractive, check18col;
    // boxN set stops the copy of slot N into slot N - 18 on the next pass.
    public bool box18, box19, box20, box21, box22, box23, box24, box25, box26;
    // Direction flags, set by other scripts; Scene1 slides box 9 by leftcheck/rightcheck, 12 by 1 and 15 by 2.
    public bool leftcheck, rightcheck, leftcheck1, rightcheck1, leftcheck2, rightcheck2;
    public bool leftcheck3, rightcheck3, leftcheck4, rightcheck4, leftcheck5, rightcheck5;
}
