/*
 * A reusable melee item: each use starts a cooldown that Update counts down, and isReady reports
 * false until it runs out.
 */
using UnityEngine;

public class MeeleWapeon : ItemScript {

    float remaining;
    public float cooldown = 2f;
    // Use this for initialization
    void Start () {
		
	}

    public override bool isReady() 
    {
        if (remaining > 0)
        {
            return false;
        }
        return true;
    }
    // Update is called once per frame
    void Update () {
        if (remaining > 0){ 
            remaining -= Time.deltaTime;
        }
	}

    public override bool use(int direction)
    {
        remaining = cooldown;
        return true;
    }
}
