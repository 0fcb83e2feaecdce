/*
 * Board hole that stores its peg and its own instance ID.
 */
using UnityEngine;

public class Dira : MonoBehaviour
{
    public GameObject kolikNaDire;
    public int idDiry;

    void Start()
    {
        idDiry = GetInstanceID();
    }

}
