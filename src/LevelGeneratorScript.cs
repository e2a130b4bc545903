/*
 * Builds the arena at start. It lays mirrored rows of chairs and tables on both sides of x = 0
 * with one random weapon per table, plus floor tiles, background pairs, a king seat past each end
 * and a scaled scene collider. Every size comes from numberOfChairsPerSide and the 1.2-unit chair
 * width.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGeneratorScript : MonoBehaviour {
    public GameObject chair;
    public GameObject chair_2;
    public GameObject table;
    public GameObject background;
    public GameObject floor;
    public GameObject kingchair_1;
    public GameObject kingchair_2;
    public GameObject collider_prefab;

    public int numberOfChairsPerSide;
    public float bgWidth;
    float chairWidth = 1.2f;
    public List<GameObject> weapons;
 
    
    // Use this for initialization
    void Start () {
        // Zero, which includes an unset inspector value, falls back to 10 chairs per side.
        if (numberOfChairsPerSide == 0)
        {
            numberOfChairsPerSide = 10;
        }

        GameObject curr;
        for (int i = 0; i < numberOfChairsPerSide; i++)
        {
            // These are chair centers: i = 0 gives 0.6 and i = 9 gives 11.4. Each one is used at
            // both +x and -x.
            float posX = i * chairWidth + chairWidth / 2;

            // bot
            curr = Instantiate(chair_2, Vector3.zero, Quaternion.identity) as GameObject;
            // The bottom row sits at z -0.5, tables at 0.5 and the top row at 1.5, which orders
            // them in depth.
            curr.transform.position = new Vector3(posX, -0.5f, -0.5f);
            curr = Instantiate(chair, Vector3.zero, Quaternion.identity) as GameObject;
            curr.transform.position = new Vector3(-posX, -0.5f, -0.5f);

            //top
            curr = Instantiate(chair_2, Vector3.zero, Quaternion.identity) as GameObject;
            curr.transform.position = new Vector3(posX, 0.6f, 1.5f);
            curr = Instantiate(chair, Vector3.zero, Quaternion.identity) as GameObject;
            curr.transform.position = new Vector3(-posX, 0.6f, 1.5f);
            curr = Instantiate(table, Vector3.zero, Quaternion.identity) as GameObject;
            curr.transform.position = new Vector3(posX, -0.5f, 0.5f);
            curr = Instantiate(table, Vector3.zero, Quaternion.identity) as GameObject;
            curr.transform.position = new Vector3(-posX, -0.5f, 0.5f);

            generate_item(posX);
            generate_item(-posX);

        }

        //floor
        float floorX = -numberOfChairsPerSide * chairWidth * 2;
        // For 10 chairs the floor spans roughly -24 to 24.
        float floorX_end = numberOfChairsPerSide * chairWidth * 2;

        // The step comes before each tile is placed. So the first tile lands 4 units past the
        // start, and the last one can land past the end.
        while (floorX <= floorX_end)
        {
            floorX += 4;
            curr = Instantiate(floor, Vector3.zero, Quaternion.identity) as GameObject;
            curr.transform.position = new Vector3(floorX, -1, 0.5f);
        }
        // backgrounds 
        int numofBG = numberOfChairsPerSide/10 +1;

        // Integer division gives one background pair per full ten chairs, plus one: 10 chairs give
        // 2 pairs, 9 give 1. Pair i sits at plus and minus bgWidth / 2 + i * bgWidth.
        Vector3 startPos = new Vector3(bgWidth / 2, 4, 10);
        for (int i = 0; i < numofBG; i++)
        {
            // Vector3 is a struct, so this copy can be mirrored without changing startPos.
            Vector3 negativBG = startPos;
            negativBG.x = -startPos.x;
            Instantiate(background, startPos, Quaternion.identity);
            Instantiate(background, negativBG, Quaternion.identity);
            startPos.x += bgWidth;
        }

        //king seats
        curr = Instantiate(kingchair_1, Vector3.zero, Quaternion.identity) as GameObject;
        // The seat goes just past the outermost chair, at 12.6 for 10 chairs. PlayerScript lets
        // player 1 win only on the positive side and player 2 only on the negative side.
        curr.transform.position = new Vector3(numberOfChairsPerSide* chairWidth + chairWidth / 2, -0.5f, 0);
        curr = Instantiate(kingchair_2, Vector3.zero, Quaternion.identity) as GameObject;
        curr.transform.position = new Vector3(-1*numberOfChairsPerSide * chairWidth - chairWidth / 2, -0.5f, 0);

        //scene collider
        GameObject coll = (GameObject)Instantiate(collider_prefab, new Vector3(0, 0, 0), Quaternion.identity);
        // The x scale is (N + 1) chair widths per side, 26.4 for 10 chairs.
        coll.transform.localScale = new Vector2((numberOfChairsPerSide+1)*chairWidth*2, 0.2f);
    }

    private void generate_item( float x )
    {
        // With no weapons assigned, tables get no item.
        if (weapons.Count == 0)
        {
            return;
        }
        // The integer overload excludes its upper bound, so any list index can be picked. The item
        // lands within half a unit of the table center, at y 0.5.
        int id = Random.Range(0, weapons.Count);
        GameObject item = Instantiate(weapons[id], Vector3.zero, Quaternion.identity) as GameObject;
        item.transform.position = new Vector2( x +  Random.Range(-0.5f, 0.5f), 0.5f);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
