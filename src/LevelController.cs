/// <summary>
/// The level chosen in the menu, 1-based; LevelManager and Pause read it and Pause sets the next.
/// </summary>
public static class LevelController
{
    public static int SelectedLevel = 1;
}
