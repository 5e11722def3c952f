/*
 * Rescales the object uniformly so its measured bounds width equals XMaxSize percent of the screen
 * width. It does this once in Awake and, unless calulateStartOnly is set, on every physics step.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

    public bool scaleDownOnly = false;
    public bool calulateStartOnly = false;
    public float XMaxSize = 10f;

    void Awake() {
        Calculate();
    }
    void FixedUpdate() {
        if(!calulateStartOnly)
            Calculate();
    }

    public void Calculate() {
        Rect bounds = PreviewScreenUtil.getObjectBounds(gameObject);
        float ScreenMaxSizeX = (Screen.width/100f)*XMaxSize;

        
        // With scaleDownOnly set, objects already narrower than the limit are left alone. For
        // example, a 1920-wide screen with XMaxSize 10 gives a limit of 192.
        if (bounds.width < ScreenMaxSizeX && scaleDownOnly == true)
            return;

        float scaleModifayer = ScreenMaxSizeX / bounds.width;

        transform.localScale *= scaleModifayer;
    }
}
