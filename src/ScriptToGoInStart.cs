/*
 * On start, waits until the end of the first frame, then loads the scene named Menu through the
 * legacy scene API.
 */
namespace OBREVAN
{

    using UnityEngine;
    using System.Collections;


    public class ScriptToGoInStart : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(LoadLevel("Menu"));
        }

        IEnumerator LoadLevel(string name)
        {
            yield return new WaitForEndOfFrame();
            Application.LoadLevel(name);
        }
    }
}
