/*
 * Makes the sprite's transparency pulse back and forth between alphaMin and alphaMax and keeps its
 * RGB unchanged. Alpha moves by smoothFactor on every physics step, so the speed follows the fixed
 * timestep, not the frame rate.
 */
using UnityEngine;

public class BackgroundCtrl : MonoBehaviour {

    SpriteRenderer sr; //sprite renderer gomea


    public float smoothFactor; //smoothova rychlost zatmivani a rozsviceni gom
    public float alphaMin;    //graffiti min alfa
    public float alphaMax;    //graffiti max alfa

    float myAlpha;

    bool alphaNarusta;
    
    void Start()
    {
        sr = GetComponent<SpriteRenderer>(); //ziskani sprite renderer komponenty
    }

    void FixedUpdate()
    {
        if (alphaNarusta) //zatmivani a rozsviceni gom
        {
            // The rising check uses <=, so alpha overshoots before turning: with alphaMax 1 and
            // smoothFactor 0.3 it goes from 0.9 to 1.2. On the way down it likewise dips up to one
            // step below alphaMin.
            if (myAlpha <= alphaMax)
            {
                myAlpha += smoothFactor;
            }
            else
            {
                alphaNarusta = false;
            }
        }
        else
        {
            if (myAlpha > alphaMin)
            {
                myAlpha -= smoothFactor;
            }
            else
            {
                alphaNarusta = true;
            }
        }

        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, myAlpha); //zmena barvy gom (alpha se meni programove)
    }
}
