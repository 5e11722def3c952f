/*
 * After the base handler runs, a click resumes the paused game through GameManager.
 */
namespace OBREVAN.Game.UI
{
    using UnityEngine;

    public class ResumeButton : UIButton
    {

        protected override void OnClick()
        {
            base.OnClick();
            GameManager.instance.ResumeGame();
        }
    }
}
