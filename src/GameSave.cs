using UnityEngine;

/// <summary>
/// Red and blue win tally; kept across scene loads so that it counts the wins of several matches.
/// </summary>
public class GameSave : MonoBehaviour {
    public int redWins;
    public int blueWins;

    void Awake () {
        DontDestroyOnLoad(gameObject);
    }
}
