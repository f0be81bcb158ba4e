// Scene 3, the battle, built in code with just what the battle's scripts look up.
static class BattleScene
{
    public static void Register()
    {
    }
}
