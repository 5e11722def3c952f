/*
 * After the base handler runs, a click has LevelManager load the shop.
 */
namespace OBREVAN.Game.UI
{
    using UnityEngine;

    public class ShopButton : UIButton
    {
        protected override void OnClick()
        {
            base.OnClick();
            LevelManager.instance.LoadShop();
        }
    }
}
