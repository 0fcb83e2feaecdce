/*
 * Each frame, logs the tags of up to 5 colliders, triggers included, that overlap this object's
 * collider.
 */
using UnityEngine;

public class OverLapPokus : MonoBehaviour
{
    Collider2D coll;
	void Start ()
    {
        coll = GetComponent<Collider2D>();
    }
	

	void Update ()
    {
        ContactFilter2D filter = new ContactFilter2D();
        filter.useTriggers = true;
        Collider2D[] pouzite = new Collider2D[5];
        int collisionCount = coll.OverlapCollider(filter, pouzite);
        string myList = string.Empty;
        for (int i = 0; i < collisionCount; i++)
        {
            myList += pouzite[i].tag + " ";
        }
        Debug.Log(myList);
    }
}
