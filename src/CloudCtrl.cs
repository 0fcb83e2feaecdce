/*
 * Scrolls the object to the right at rychlost units per second. Once its x reaches endPosition, it
 * snaps back to the x it had at Start and keeps its y.
 */
using UnityEngine;

public class CloudCtrl : MonoBehaviour {

    float startPosition;    //pocatecni pozice objektu

    public float endPosition;   //pozice na ktere se objekt vraci na startPosition
    public float rychlost;      //rychlost pohybu objektu dopredu
    
    void Start ()
    {
        startPosition = transform.position.x;   //zapamatovani startPosition
    }

	void Update ()
    {
        // A move can pass endPosition within one frame; the reset then happens on the next frame.
        if (transform.position.x < endPosition) //pokud neni na endPosition tak se pohybuje dopredu
        {
            transform.position = new Vector2(transform.position.x + rychlost * Time.deltaTime, transform.position.y);
        }
        else    //jinak vraci na startPosition
        {
            transform.position = new Vector2(startPosition, transform.position.y);
        }

    }
}
