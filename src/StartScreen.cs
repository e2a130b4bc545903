/*
 * Polls the Start axis each frame and loads the scene named main once the axis reads nonzero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour {

	public StartScreen () {
		
	}
	public void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetAxis("Start") != 0) {
          startNewGame();		
        }
	}

    public void startNewGame() {
        SceneManager.LoadScene("main");
    }
}
