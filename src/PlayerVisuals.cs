/*
 * Handles a player's look: random colors, animator flags for walking, jumping, pickup and use, and
 * holding an item by parenting it to the hand. itemTypeID mirrors the held item for the torso
 * animator: 0 for none, 1 for MeeleWapeon and 2 for RangedWapeon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerVisuals : MonoBehaviour {
    public Color player1Color, player2Color;
    public Color skinColorMin, skinColorMax;
    public List<Color> hairColors;
    public Color LegColor;
    public Animator legsAnimator;
    public Animator torsoAnimator;
    int itemTypeID;
    ItemScript item;
    public SpriteRenderer legs, skin, hair, torso;
    public GameObject hand;

    public void randomizeColors(int playerID)
    {
        legs.color = LegColor;
        // hairColors needs at least one entry.
        hair.color = hairColors[Random.Range(0, hairColors.Count)];
        float ran = Random.value;
        // One random value for all channels keeps the skin on the line between the two colors, so
        // 0.5 gives their midpoint.
        skin.color = new Color(skinColorMin.r + (skinColorMax.r - skinColorMin.r) * ran, skinColorMin.g + (skinColorMax.g - skinColorMin.g) * ran, skinColorMin.b + (skinColorMax.b - skinColorMin.b) * ran);
        
        if (playerID == 1)
        {
            torso.color = player1Color;
        }
        else
        {
            torso.color = player2Color;
        }

    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void move(bool moving)
    {
        legsAnimator.SetBool("moving", moving);
    }
    public void jump(bool jumping)
    {
        legsAnimator.SetBool("inAir", jumping);
    }

    public void collect(ItemScript item)
    {
        legsAnimator.SetTrigger("pickUp");
        torsoAnimator.SetTrigger("pickUp");
        updateItemTypeID(item);
        // The item follows the hand, with its local rotation, offset and scale reset.
        item.transform.parent = hand.transform;
        item.transform.localRotation = new Quaternion();
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
    }

    public void useItem()
    {
        if (item != null)
        {
            // A ranged item is thrown on use, so it leaves the hand and the type code falls back
            // to 0.
            if (itemTypeID == 2)
            {
                item.transform.parent = null;
                item = null;
            }
        }
        torsoAnimator.SetTrigger("useItem");
        updateItemTypeID(item);
    }

    public void updateItemTypeID(ItemScript item)
    {
        this.item = item;
        if (item == null)
        {
            itemTypeID = 0;
            torsoAnimator.SetInteger("itemType", itemTypeID);
            return;
        }
        if (item.GetComponent<MeeleWapeon>() != null)
        {
            itemTypeID = 1;
            torsoAnimator.SetInteger("itemType", itemTypeID);
            return;
        }

        // An item with neither component is still stored, but the previous type code stays.
        if (item.GetComponent<RangedWapeon>() != null)
        {
            itemTypeID = 2;
            torsoAnimator.SetInteger("itemType", itemTypeID);
            return;
        }
    }

    public void drop()
    {
        // This expects a held item; PlayerScript calls it only while it holds one.
        item.transform.parent = null;
        item = null;
        updateItemTypeID(item);
    }
}
