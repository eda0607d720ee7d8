/// <summary>
/// The game's global state, written through GameManager.
/// </summary>
public static class GameR
{
    public static GameStateRALMEVEL gameState;
    public static string packageName;
}

public enum GameStateRALMEVEL
{
    MENU, GAMEPLAY, PAUSE, GAMEOVER, EXIT
}
