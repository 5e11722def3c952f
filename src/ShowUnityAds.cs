/*
 * On Start, an object shows a Unity Ads video with even odds if the previous non-switchOnly start
 * showed none. canShow is static and shared by all objects, and a switchOnly object allows showing
 * again.
 */
using UnityEngine;

namespace OBREVAN
{
    public class ShowUnityAds : MonoBehaviour
    {
        public bool switchOnly;
        static bool canShow = true;

        void Start()
        {
            if (switchOnly)
            {
                canShow = true;
            }
            else
                if (canShow && Random.Range(0, 2) == 0)
                {
                    canShow = false;
                    UnityEngine.Advertisements.Advertisement.Show();
                }
                else
                {
                    canShow = true;
                }
        }
    }
}
