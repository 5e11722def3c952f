/*
 * After the base handler runs, a click has LevelManager load the menu.
 */
namespace OBREVAN.Game.UI
{

    public class MenuButton : UIButton
    {
        protected override void OnClick()
        {
            base.OnClick();
            LevelManager.instance.LoadMenu();
        }
    }
}
