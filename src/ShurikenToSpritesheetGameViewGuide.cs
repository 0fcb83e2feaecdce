/*
 * Draws a white square at 25% opacity, in the editor too, with its side equal to the shorter
 * screen side and centred along the longer side.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShurikenToSpritesheetGameViewGuide : MonoBehaviour
{
    public Vector2 position;
    public Vector2 size;

    void OnGUI()
    {
        float shortestSide = Screen.width > Screen.height ? Screen.height : Screen.width;
        float longestSide = Screen.width > Screen.height ? Screen.width : Screen.height;

        size.x = shortestSide;
        size.y = shortestSide;

        // Example: at 1920x1080 the square is 1080 wide at x = 960 - 540 = 420, y = 0.
        position.x = Screen.width > Screen.height ? (longestSide / 2) - (size.x / 2) : 0;
        position.y = Screen.width > Screen.height ? 0: (longestSide / 2) - (size.x / 2);

        Rect rect = new Rect(position, size);

        GUI.color = new Color(1, 1, 1, 0.25f);
        GUI.DrawTexture(rect, Texture2D.whiteTexture);
    }
}
