/*
 * Scales its object to the screen's aspect ratio in Awake: a 1920 by 1080 screen gives an x scale
 * of about 17.8 and a y scale of 10.
 */
namespace OBREVAN
{
    using UnityEngine;

    public class QuadAutoSize : MonoBehaviour
    {
        void Awake()
        {
            float aspectRatio = (float)Screen.width / Screen.height;
            transform.localScale = new Vector3(aspectRatio * 10, 10, 1);
        }
    }
}
