/*
 * Menu button that, while at least one energy unit remains, spends one and loads the game level
 * given in level.
 */
using UnityEngine;

namespace OBREVAN.Game.UI {
    public class LoadGameLevel : UIButton {
        public int level;

        protected override void OnClick() {
            base.OnClick();
            if (TimeEnegryManager.instance.energy > 0) {
                TimeEnegryManager.instance.SpendEnergy();
                LevelManager.instance.LoadGame(level);
            }
        }
    }
}
