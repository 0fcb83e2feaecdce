/*
 * Once per frame, checks whether the screen aspect ratio has changed and, if so, fits the
 * orthographic main camera to the play area marked by three edge objects. cameraLastAspect starts
 * at 0, so the first frame always fits.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour {

    [Header("Reference")]
    public GameObject horniOkraj;
    public GameObject dolniOkraj;
    public GameObject levyOkraj;

    float gameAspect;
    float cameraAspect;
    float cameraLastAspect;

    // Update is called once per frame
    void Update()
    {
        cameraAspect = Camera.main.aspect;

        if (cameraAspect != cameraLastAspect)
        {
            cameraLastAspect = cameraAspect;
            NastavKameru();
        }
    }

    void NastavKameru()
    {
        // This is half width over half height. The half width is the left marker's distance from x
        // 0, so the area is taken as centred on x 0.
        gameAspect = Mathf.Abs(levyOkraj.transform.position.x) / Mathf.Abs((horniOkraj.transform.position.y - dolniOkraj.transform.position.y) / 2f);

        // The screen is narrower than the play area, so the view is sized to fit the width. For
        // example, a half width of 5 at aspect 0.5 gives size 10, and the camera is then raised so
        // its bottom edge sits on the lower marker.
        if (gameAspect > cameraAspect)      //cilovy pomer je vetsi nez pomer obrazovky
        {
            transform.position = new Vector3(0, 0, transform.position.z);


            float w = Mathf.Abs(levyOkraj.transform.position.x);
            Camera.main.orthographicSize = w / cameraAspect;
            transform.position = new Vector3(0, dolniOkraj.transform.position.y + Camera.main.orthographicSize, transform.position.z);
        }
        else
        {
            // Otherwise the view fits the height exactly and is centred between the upper and
            // lower markers.
            float h = horniOkraj.transform.position.y - dolniOkraj.transform.position.y;
            float yS = horniOkraj.transform.position.y - h / 2f;

            transform.position = new Vector3(0, yS, transform.position.z);

            Camera.main.orthographicSize = h / 2f;
        }
    }
}
