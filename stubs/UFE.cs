// Stand-in for the UFE fighting engine: its configuration (the roster and the two fighters), the game mode,
// the players, and the end of a game, which a caller raises with EndGame. No fight is simulated.
using UnityEngine;

public enum GameMode { VersusMode, StoryMode }

public class CharacterInfo : ScriptableObject
{
    public string characterName;
    public Texture2D profilePictureBig;
    public float lifePoints;
    public GameObject characterPrefab;
}

public class GlobalInfo : ScriptableObject
{
    public CharacterInfo[] characters = new CharacterInfo[0];
    public CharacterInfo player1Character;
    public CharacterInfo player2Character;
}

public static class UFE
{
    public delegate void GameEndsHandler(CharacterInfo winner, CharacterInfo loser);
    public static event GameEndsHandler OnGameEnds;

    public static GlobalInfo config = new GlobalInfo();
    public static GameMode gameMode;

    public static CharacterInfo GetPlayer1() { return config.player1Character; }
    public static CharacterInfo GetPlayer2() { return config.player2Character; }

    public static void EndGame(CharacterInfo winner, CharacterInfo loser)
    {
        OnGameEnds?.Invoke(winner, loser);
    }

    internal static void Reset()
    {
        OnGameEnds = null;
        config = new GlobalInfo();
        gameMode = GameMode.VersusMode;
    }
}
