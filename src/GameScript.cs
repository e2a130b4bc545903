/*
 * Spawns two players from one prefab, then each frame moves and zooms the main camera to frame
 * both of them. The dead field holds the id of a player who is down, or 0 when both are up.
 * KillAndRespawn sets it, and ActivateRoutine clears it three seconds later after placing that
 * player 15 units from the other. LateUpdate reads it to frame only the survivor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameScript : MonoBehaviour {
    public GameObject player;
    [HideInInspector]
    public GameObject player1;
    [HideInInspector]
    public GameObject player2;
    private int dead;

    // Use this for initialization
    void Start () {
        // Players start 10 units apart. Ids 1 and 2 pick each player's input axes and torso color.
        player1 = Instantiate(player, new Vector3(-5, 0, 0), Quaternion.identity) as GameObject;
        player1.GetComponent<PlayerScript>().id = 1;
        player1.GetComponent<PlayerVisuals>().randomizeColors(1);
        player2 = Instantiate(player, new Vector3(5, 0, 0), Quaternion.identity) as GameObject;
        player2.GetComponent<PlayerScript>().id = 2;
        player2.GetComponent<PlayerVisuals>().randomizeColors(2);
    }

    private void LateUpdate()
    {
        float distance;
        float closest = 0;
        // With one player down the camera frames only the survivor: no gap, and its x as the
        // leftmost point.
        if (dead == 0)
        {
            distance = (player1.transform.position.x - player2.transform.position.x);
            closest = player1.transform.position.x < player2.transform.position.x ? player1.transform.position.x: player2.transform.position.x;
        }
        else if (dead == 1)
        {
            distance = 0;
            closest = player2.transform.position.x;
        }
        else
        {
            distance = 0;
            closest= player1.transform.position.x;
        }
        float gap = Mathf.Abs(distance);
        // This is the orthographic half-height that fits the gap plus 5 units across the screen
        // width. For a 10-unit gap on 1920 by 1080 it is 15 / 1920 * 1080 / 2, about 4.22. It is
        // never allowed below 4.
        float cameraSize = (gap + 5) / Screen.width * Screen.height / 2;
        if (cameraSize < 4)
        {
            cameraSize = 4;
        }
        if (Camera.main.orthographicSize != cameraSize)
        {
            // Each frame closes a fraction of the remaining difference, so the zoom eases in
            // rather than snapping.
            Camera.main.orthographicSize = Camera.main.orthographicSize- (Camera.main.orthographicSize - cameraSize) * Time.deltaTime * 2;
        }

        // The target is the midpoint between the players. Its height comes from a Camera on this
        // same object, so the script has to sit on a camera.
        Vector3 newCameraPosition = new Vector3(closest + gap / 2, GetComponent<Camera>().transform.position.y, -4);
        if (Camera.main.transform.position != newCameraPosition)
        {
            Camera.main.transform.position = Camera.main.transform.position - (Camera.main.transform.position - newCameraPosition) * Time.deltaTime * 3;
        }
    }

    public void KillAndRespawn(GameObject ob)
    {
        ob.SetActive(false);
        dead = ob.GetComponent<PlayerScript>().id;
        StartCoroutine (ActivateRoutine (3f, ob));
    }

    private IEnumerator ActivateRoutine(float time, GameObject playerObject) 
    {
        yield return new WaitForSeconds (time);
        if (playerObject.Equals (player1)) 
        {
            // The player respawns behind the living one: player 1 at 15 units left of player 2,
            // player 2 at 15 units right of player 1.
            playerObject.transform.position = new Vector3(player2.transform.position.x - 15, 0, 0);
            player1.GetComponent<PlayerVisuals>().randomizeColors(1);
        } 
        else 
        {
            playerObject.transform.position = new Vector3(player1.transform.position.x + 15, 0, 0);
            player2.GetComponent<PlayerVisuals>().randomizeColors(2);
        }
        playerObject.SetActive (true);
        dead = 0;
    }
}
