/*
 * Forwards the call to the parent peg's ZnicSe.
 */
using UnityEngine;

public class AnimEventCom : MonoBehaviour
{

    Kolik kolik;

	void Start ()
    {
        kolik = GetComponentInParent<Kolik>();
	}

    public void ZnicSe()
    {
        kolik.ZnicSe();
    }
}
