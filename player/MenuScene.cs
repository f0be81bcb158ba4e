// Scene 2, the main menu, built in code with just what the menu's scripts look up.
static class MenuScene
{
    public static void Register()
    {
    }
}
