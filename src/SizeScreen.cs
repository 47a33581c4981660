/*
 * Adjusts the edit grid once at start from width divided by height: ratios up to 1.6 get 170×280
 * cells, ratios from 1.6 get (0, -10) spacing, and exactly 1.6 gets both.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeScreen : MonoBehaviour
{
    public GridLayoutGroup editScreen;
    float width;
    float height;
    float aspectRatio;

    void Start()
    {
        width = Screen.width;
        height = Screen.height;

        aspectRatio = (width / height);

        if(aspectRatio <=1.6f)
        {
            editScreen.cellSize = new Vector2(170, 280);
        }
        if(aspectRatio>=1.6f)
        {
            editScreen.spacing = new Vector2(0, -10);
        }
    }
}
