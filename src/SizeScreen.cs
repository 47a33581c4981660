using UnityEngine;
using UnityEngine.UI;

public class SizeScreen : MonoBehaviour
{
    public GridLayoutGroup editScreen;
    float x;
    float y;
    float z;

    void Start()
    {
        x = Screen.width;
        y = Screen.height;

        // Aspect ratio, e.g. 1920x1080 gives 1.78 and 4:3 gives 1.33; it is measured only once, at
        // start.
        z = (x / y);

        if(z <=1.6f)
        {
            editScreen.cellSize = new Vector2(170, 280);
        }
        // At exactly 1.6 both branches apply.
        if(z>=1.6f)
        {
            editScreen.spacing = new Vector2(0, -10);
        }
    }
}
