/*
 * Base class for pickups. owner holds the holding player's id, with 0 meaning nobody. A player
 * whose id differs from a nonzero owner dies on contact with the item.
 */
using UnityEngine;

public abstract class ItemScript : MonoBehaviour {

    public enum w_type
    {
        CUP
    }

    protected int owner;
    

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

  public abstract bool use(int direction);

    public virtual bool isReady()
    {
        return true;
    }

    public virtual void drop(int direction)
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-30* direction,70));
        // The owner stays set for one second after a drop, so a dropped item can still kill the
        // other player. setOwner cancels this if the item is picked up again in time.
        Invoke("looseFocus", 1);
    }

    void looseFocus()
    {
        owner = 0;
    }

    public void dropDead()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        owner = 0;
    }
    public virtual void setOwner(int id)
    {
        owner = id;
        CancelInvoke("looseFocus");
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    public virtual int getOwner()
    {
        return owner;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
       if(coll.gameObject.tag == "floor")
        {
            owner = 0;
        }
        if (coll.gameObject.tag == "player")
        {

        }

        if (owner !=0&&coll.gameObject.tag == "player" && coll.gameObject.GetComponent<PlayerScript>().id != owner)
        {
        }
    }
}
