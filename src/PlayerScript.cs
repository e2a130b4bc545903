/*
 * Drives one player from input axes whose names end in its id. It handles walking, jumping under
 * its own gravity, picking up, using and dropping items, dying on contact with another player's
 * owned item, and winning at the far king seat. Animation goes through PlayerVisuals, deaths go to
 * the GameScript on the main camera, and wins go to WinController.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
    public int id;

    int direction;

    private ItemScript item;
    private PlayerVisuals visuals;


    private WinController winController;
    private bool dontmove;

    #region Player movement stuff
    private float moveSpeed = 7f;

    private float jumpHeight = 2.8f;
    private float timeToJumpApex = .4f;
    private Vector3 velocity;
    private float gravity;
    private float jumpVelocity;
    private bool onGround;
    #endregion

    // Use this for initialization
    void Start()
    {
        // These give the gravity and launch speed that reach jumpHeight in timeToJumpApex: -(2 *
        // 2.8) / 0.4² = -35, and 35 * 0.4 = 14.
        gravity = -(2 * jumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        jumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;

        visuals = GetComponent<PlayerVisuals>();
        winController = FindObjectOfType<WinController>();
    }

    // Update is called once per frame
    void Update()
    {
        // This is set when this player wins, and nothing clears it, so all input stays frozen
        // afterwards.
        if (dontmove)
        {
            return;
        }
        handleMovement();
        handleActions();
    }

    
    private void handleActions()
    {
        if (item != null)
        {
            // Drop is checked before use, and only a full axis value of 1 counts, so one frame
            // never does both.
            float drop = Input.GetAxis("Drop_" + id);
            if (drop == 1)
            {
                visuals.drop();
                item.drop(direction);
                item = null;
                return;
            }
            float use = Input.GetAxis("Use_" + id);
            if (use == 1 && item.isReady())
            {
                visuals.useItem();
                // A false result means the item left the hand, as a thrown ranged weapon does, so
                // the reference is released.
                if (!item.use(direction))
                {
                    item = null;
                }
            }
        }
        else
        {
            float use = Input.GetAxis("Use_" + id);
            if (use == 1)
            {
                visuals.useItem();
            }
        }
    }

    private void handleMovement()
    {
        float moveX = Input.GetAxis("Horizontal_" + id);

        float jump = Input.GetAxis("Jump_" + id);

        if (moveX != 0)
        {
            direction = moveX < 0 ? -1 : 1;
            // The sprite faces opposite to its x scale. A scale equal to the direction therefore
            // means it is facing the wrong way.
            if (direction == transform.localScale.x)
            {
                transform.localScale = new Vector3(direction*-1, 1, 1);
            }
        }

        if (jump != 0 && onGround == true) {
            velocity.y = jumpVelocity;
            onGround = false;
        }

        velocity.x = moveX * moveSpeed;

        if (velocity.x != 0) {
            visuals.move(true);
        } else {
            visuals.move(false);
        }

        velocity.y += gravity * Time.deltaTime;
        if (!onGround) {
            visuals.jump(true);
        } else {
            visuals.jump(false);
        }
        move(velocity * Time.deltaTime);
    }

    private void move(Vector3 velocity)
    {
        // The floor is y = 0: a falling player is snapped onto it and marked grounded. This
        // velocity is a struct copy, so zeroing its y affects only this frame's step.
        if (transform.position.y <= 0 && velocity.y <= 0)
        {
            velocity.y = 0;
            transform.position = new Vector3(transform.position.x, 0, 0);
            onGround = true;
        }
        transform.Translate(velocity);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "item")
        {
            int owner = other.gameObject.GetComponent<ItemScript>().getOwner();
            if (owner != 0 && owner != id)
            { // Player died!
                // The victim's own item falls with no throw force and no owner.
                if(item){
                    item.dropDead();
                    visuals.drop();
                    item = null;
                }
                Camera.main.GetComponent<GameScript>().KillAndRespawn(this.gameObject);
            }

        }
        if (other.gameObject.tag == "king")
        {
            // Player 1 wins only at a king seat on the positive side, and player 2 only at one on
            // the negative side.
            if (this.gameObject.transform.position.x > 0 && id == 1 || this.gameObject.transform.position.x < 0 && id == 2)
            {
                dontmove = true;
                winController.playerWins(id);
            }
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        // A pickup happens only with an empty hand, while overlapping an item, and with the take
        // axis nonzero.
        if (item == null && other.gameObject.tag == "item")
	{
		if (Input.GetAxis ("Take_" + id) != 0) 
		{
            		item = other.gameObject.GetComponent<ItemScript>();
           		 item.setOwner(id);
         		   visuals.collect(item);
		}
        }
    }
}
