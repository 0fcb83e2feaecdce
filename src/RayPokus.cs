/*
 * Each physics step, casts a ray from this object to the object tagged "Cerna" and logs the tags
 * of every collider it hits. The ray's length and direction are kept in public fields.
 */
using UnityEngine;

public class RayPokus : MonoBehaviour {

    GameObject cerny;
    public float distance;
    public Vector2 direction;

	void Start ()
    {
        cerny = GameObject.FindGameObjectWithTag("Cerna");
    }
	

	void FixedUpdate ()
    {

        distance = Mathf.Abs(Vector2.Distance(transform.position, cerny.transform.position));
        direction = cerny.transform.position - transform.position;
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, direction, distance);
        string str = string.Empty;
        foreach (RaycastHit2D hit in hits)
        {
            str += hit.transform.tag + " ";
        }
        Debug.Log(str);
    }
}
