/*
 * A throwable item: use launches it and returns false, so the holder lets go.
 */
using UnityEngine;

public class RangedWapeon : ItemScript {

    public float range;



    void Start () {
        if (range == 0)
        {   //Default range
            range = 5;
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public override bool use(int direction)
    {

        GetComponent<Rigidbody2D>().isKinematic = false;
        // Range scales both axes: range 5 facing 1 gives a force of (200, 50).
        GetComponent<Rigidbody2D>().AddForce(new Vector2(40* direction* range, 10 * range));
        Invoke("looseFocus", 2);
        return false;
    }


}
