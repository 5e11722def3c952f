/*
 * After the base handler runs, a click restarts the game through LevelManager.
 */
namespace OBREVAN.Game.UI
{
    using UnityEngine;

    public class RestartButton : UIButton
    {
        
        protected override void OnClick()
        {
            base.OnClick();
            LevelManager.instance.RestartGame();
        }
    }
}
