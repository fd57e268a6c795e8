/// <summary>
/// Button handlers that scripts register and remove.
/// </summary>
public class DelegatesHandler
{
    public delegate void ButtonDelegate();

    public static ButtonDelegate MyPauseDelegate;
    public static ButtonDelegate MyButtonDelegate;
}
