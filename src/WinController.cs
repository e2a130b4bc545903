/*
 * Shows the win screen for the first player to reach their king seat and keeps running totals in a
 * GameSave found at start. Player 1 counts as red and player 2 as blue, and both totals are
 * written to their labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinController : MonoBehaviour {
    public GameObject canvas;
    public GameSave gameSave;
    public GameObject redWins;
    public GameObject blueWins;
    public Text redWinsText, blueWinsText;
    private bool gameOver;

    // Use this for initialization
    void Start () {
        gameSave = FindObjectOfType<GameSave>();
        canvas.SetActive(false);
        redWins.SetActive(false);
        blueWins.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void playerWins( int playerID)
    {
        // Later calls are ignored, so one scene adds at most one win.
        if (gameOver)
        {
            return;
        }
        gameOver = true;
        canvas.SetActive(true);
        if (playerID == 1)
        {
            gameSave.redWins++;
            redWins.SetActive(true);
        }
        else
        {
            gameSave.blueWins++;
            blueWins.SetActive(true);
        }
        redWinsText.text = "" + gameSave.redWins;
        blueWinsText.text = "" + gameSave.blueWins;
    }
}
