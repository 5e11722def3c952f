/*
 * Drives the game end to end through the GameTest helpers: each test clicks buttons, taps or holds
 * screen points, and moves game time on with Wait. It then checks the View text, counted log
 * lines, sprite positions or the managers' singleton instances. Tests begin on the booted menu. A
 * value written to PlayerPrefs is followed by Boot so that the reloaded scenes read it, so the
 * order of setting, Boot and Click matters. The timings in the asserts follow the level schedules
 * and gun rates in the game data, and they break if those values change.
 */
using System;
using System.Linq;
using System.Threading;
using OBREVAN.Game;
using OBREVAN.Game.Guns;
using UnityEngine;
using Xunit;

namespace OBREVAN.Tests
{
    /// <summary>
    /// One short test for each thing a player does, played through the example's scenes.
    /// </summary>
    public class PlayTests : GameTest
    {
        /// <summary>
        /// The first assert holds only if the boot scene has already passed on to Menu. Each scene
        /// load sends one screen hit, so going through Start and back counts Menu a second time,
        /// giving 2 against 1 for Start.
        /// </summary>
        [Fact]
        public void Boot_MovesOnToMenu_AndSendsScreenHitPerLoad()
        {
            Assert.Equal("Menu", Application.loadedLevelName);
            Click("ShopButton");
            Assert.Equal(1, Count("[analytics] screen hit: Menu"));
            Assert.Equal(1, Count("[analytics] screen hit: Shop"));
            Application.LoadLevel("Start");
            // The short wait lets Start move on to Menu before the counts are read.
            Wait(0.1f);
            Assert.Equal(1, Count("[analytics] screen hit: Start"));
            Assert.Equal(2, Count("[analytics] screen hit: Menu"));
        }

        [Fact]
        public void LevelSelect_OpensUpToLastLevel_AndLocksAllWithoutEnergy()
        {
            // With no saved LastLevel only Level1 is open. The trailing newline in the expected
            // text tells an open button apart from one that goes on with " (locked)".
            Assert.Contains("button Level1\n", View);
            Assert.Contains("button Level2 (locked)", View);
            // LastLevel 1 opens Level2, and exactly one Character sprite is shown, the one with
            // that number.
            PlayerPrefs.SetInt("LastLevel", 1);
            Boot();
            Assert.Contains("button Level2\n", View);
            Assert.Contains("button Level3 (locked)", View);
            Assert.Single(Sprites("Character\\d"));
            Assert.Single(Sprites("Character2"));
            Application.LoadLevel("Map");
            Engine.Step();
            // On the Map the marker sits where Head2 is drawn, and a single Flag2 is shown.
            Assert.Equal(Sprites("Head2"), Sprites("Marker"));
            Assert.Single(Sprites("Flag2"));
            // With zero energy every level reads locked, and a click on one leaves the player on
            // Menu.
            PlayerPrefs.SetInt("Energy", 0);
            Boot();
            Assert.Contains("button Level1 (locked)", View);
            Click("Level1");
            Assert.Equal("Menu", Application.loadedLevelName);
        }

        [Fact]
        public void StartLevel_SpendsEnergy_AndLoadsThatLevelsPrefab()
        {
            PlayerPrefs.SetInt("LastLevel", 1);
            Boot();
            Click("Level2");
            Assert.Equal("Game", Application.loadedLevelName);
            // Starting a level from a full three energy leaves two. The Game scene's spawner then
            // holds Level2's single wave of five.
            Assert.Equal(2, TimeEnegryManager.instance.energy);
            Assert.Equal(new[] { 5 }, UnityEngine.Object.FindObjectOfType<SpawnZombieScript>().CountZombie);
        }

        [Fact]
        public void Energy_ComesBackOverRealTime_UpToMax_AndSurvivesRestart()
        {
            // Two spends from three leave one, and that value has to survive Boot.
            TimeEnegryManager.instance.SpendEnergy();
            TimeEnegryManager.instance.SpendEnergy();
            Boot();
            Assert.Equal(1, TimeEnegryManager.instance.energy);
            // A period of 0.05 seconds with a 300 ms sleep covers six periods. Energy still stops
            // at 3, which opens Level1 again.
            TimeEnegryManager.instance.secondsPerEnergy = 0.05f;
            // This is a real sleep rather than Wait, because regeneration is counted in wall-clock
            // time. The Wait after it lets the manager update.
            Thread.Sleep(300);
            Wait(0.05f);
            Assert.Equal(3, TimeEnegryManager.instance.energy);
            Assert.Contains("button Level1\n", View);
        }

        [Fact]
        public void Zombies_SpawnBySchedule_AndWalkToTheHouse()
        {
            int spawned = 0;
            Click("Level1");
            GameEvents.instance.OnSpawnZombie += () => spawned++;
            // The first zombie is due between 1.5 and 2.5 seconds in, and it enters past x 1250 on
            // the right.
            Wait(1.5f);
            Assert.Equal(0, spawned);
            Wait(1);
            Assert.Equal(1, spawned);
            Assert.True(Sprites("Zombie").Single().x > 1250);
            // By 19.5 seconds three have spawned. Twelve seconds later all of them are left of x
            // 260, and the house is no longer at full health.
            Wait(16);
            Assert.Equal(3, spawned);
            Wait(12);
            Assert.All(Sprites("Zombie"), z => Assert.True(z.x < 260));
            Assert.DoesNotContain("slider HomeHealth: 100/100", View);
        }

        [Fact]
        public void Shooting_KillsZombie_PaysReward_FadesAndReturnsToPool()
        {
            Click("Level1");
            Wait(4);
            // Taps the first zombie up to 20 times, stopping once a Die line is logged or a reward
            // is paid, with 0.3 seconds between taps so shots and their hits can land.
            for (int i = 0; i < 20 && Count("Die") == 0 && UnityEngine.Object.FindObjectOfType<RewardManager>().reward == 0; i++)
            {
                Tap(Sprites("Zombie").First());
                Wait(0.3f);
            }
            // A kill pays at least 10, and the Reward label shows that same value.
            Assert.True(RewardManager.instance.reward >= 10);
            Assert.Contains("text Reward: \"" + RewardManager.instance.reward + "\"", View);
            // The body fades, which shows as alpha in the view, and it has left the view a second
            // later.
            Wait(1.5f);
            Assert.Contains("alpha", View);
            Wait(1);
            Assert.DoesNotContain("alpha", View);
        }

        [Fact]
        public void ShotgunFiresFourPellets_AndUziFiresWhileHeld()
        {
            // Stock is set before Boot so that the guns read it when the level loads.
            PlayerPrefs.SetInt("GunShotgunBullets", 10);
            PlayerPrefs.SetInt("GunUziBullets", 30);
            Boot();
            Click("Level1");
            Wait(3);
            Click("ShotgunButton");
            Tap(new Vector2(900, 600));
            // One shotgun tap spawns four pellets but uses one shell, taking the count from 10 to
            // 9.
            Assert.Equal(4, Sprites("ShotgunPellet").Count);
            Assert.Contains("text ShotgunBullets: \"9\"", View);
            Click("UziButton");
            Hold(new Vector2(900, 600), 1);
            // One second of uzi hold fires about ten rounds; the range allows one frame either
            // way.
            Assert.InRange(Sprites("UziBullet").Count, 9, 11);
            Hold(new Vector2(900, 600), 0.05f);
            // After roughly eleven shots from 30 stored, the clip shows 19 to 21, so each uzi
            // round comes out of nowBullets.
            Assert.InRange(PlayerGunsControl.instance.currentBaseGun.nowBullets, 19, 21);
        }

        [Fact]
        public void Ammo_ClipEmptiesThenReloads_AndAnimatorGetsTriggers()
        {
            Click("Level1");
            Wait(3);
            View.ToString();
            // Eight taps 0.3 seconds apart empty the eight-slot pistol clip, shown as dots. The
            // animator log gathers eight Strike triggers and then StartRecharge.
            for (int i = 0; i < 8; i++)
            {
                Tap(new Vector2(900, 600));
                Wait(0.3f);
            }
            string view = View;
            Assert.Contains("images PistolClip: ........", view);
            Assert.Contains("animator Player: Strike x8 StartRecharge", view);
            // Three seconds later the clip is full again and StopRecharge has fired.
            Wait(3);
            view = View;
            Assert.Contains("images PistolClip: ########", view);
            Assert.Contains("StopRecharge", view);
            Click("UziButton");
            // Changing to the uzi sends ChangeWeapon and sets Weapon to 2.
            Assert.Contains("animator Player: ChangeWeapon, Weapon 2", View);
        }

        [Fact]
        public void SwitchGuns_OnlyOnceAReloadHasFinished()
        {
            Click("Level1");
            // This click comes before the reload has finished and is ignored, so the pistol stays.
            // The same click after three seconds switches guns.
            Click("ShotgunButton");
            Assert.Equal(GunType.Pistol, PlayerGunsControl.instance.currentGunType);
            Wait(3);
            Click("ShotgunButton");
            Assert.Equal(GunType.Shotgun, PlayerGunsControl.instance.currentGunType);
            // The button images mark the chosen gun with # and the others with a dot.
            Assert.Contains("images ShotgunButton: #", View);
            Assert.Contains("images PistolButton: .", View);
        }

        [Fact]
        public void HouseFalls_GameIsLost()
        {
            Click("Level1");
            // Left alone for 30 seconds, the zombies bring the house to 0 of 100. That shows the
            // loss panel, locks pause, and sends the loss event, the banner and the interstitial
            // once each.
            Wait(30);
            Assert.Contains("slider HomeHealth: 0/100", View);
            Assert.Contains("panel LossPanel", View);
            Assert.Contains("button PauseButton (locked)", View);
            Assert.Equal(1, Count("event hit: Game / Player Loss / 1"));
            Assert.Equal(1, Count("(lost-banner-unit) shown"));
            Assert.Equal(1, Count("interstitial (lost-interstitial-unit) shown"));
            // After the loss a tap fires no pistol bullet.
            Tap(new Vector2(900, 600));
            Assert.Empty(Sprites("PistolBullet"));
        }

        [Fact]
        public void AllZombiesKilled_GameIsWon()
        {
            Click("Level1");
            // Money started at zero, so after the level's reward is paid out, money equals the
            // reward. Winning Level1 raises LastLevel to 1.
            KillAll(40);
            Assert.Contains("panel WonPanel", View);
            Assert.Equal(RewardManager.instance.reward, MoneyManager.instance.money);
            Assert.True(MoneyManager.instance.money >= 30);
            Assert.Equal(1, LevelManager.instance.LastLevel);
            Assert.Equal(1, Count("event hit: Game / Player Won / 1"));
            Assert.Equal(1, Count("(won-banner-unit) shown"));
            Assert.Equal(1, Count("interstitial (won-interstitial-unit) shown"));
        }

        [Fact]
        public void Pause_StopsTime_AndResumeGoesOn()
        {
            Click("Level1");
            Click("PauseButton");
            // While paused, time does not move during a one-second Wait. After Resume more than
            // 0.9 seconds pass, every panel closes and the pause banner is hidden.
            float time = Time.time;
            Wait(1);
            Assert.Equal(time, Time.time);
            Assert.Contains("panel PausePanel", View);
            Assert.Contains("button PauseButton (locked)", View);
            Assert.Equal(1, Count("(pause-banner-unit) shown"));
            Click("Resume");
            Wait(1);
            Assert.True(Time.time > time + 0.9f);
            Assert.DoesNotContain("panel", View);
            Assert.Equal(1, Count("(pause-banner-unit) hidden"));
        }

        [Fact]
        public void Navigation_ButtonsGoWhereTheySay()
        {
            Click("ShopButton");
            Assert.Equal("Shop", Application.loadedLevelName);
            Click("MenuButton");
            Assert.Equal("Menu", Application.loadedLevelName);
            Click("Level1");
            GameManager first = GameManager.instance;
            Click("PauseButton");
            // Restart reloads Game with a new GameManager instance.
            Click("Restart");
            Assert.Equal("Game", Application.loadedLevelName);
            Assert.NotSame(first, GameManager.instance);
            Click("PauseButton");
            Click("Menu");
            Assert.Equal("Menu", Application.loadedLevelName);
            // Leaving the pause for Menu has to reset timeScale to 1, or the next scene would stay
            // frozen.
            Assert.Equal(1, Time.timeScale);
            Click("Level1");
            // Each 30-second wait lets the house fall, so that the loss panel's Map and Shop
            // buttons can be clicked.
            Wait(30);
            Click("Map");
            Assert.Equal("Map", Application.loadedLevelName);
            Click("Level1");
            Wait(30);
            Click("Shop");
            Assert.Equal("Shop", Application.loadedLevelName);
        }

        [Fact]
        public void Donut_PaysWhenClicked_ElseGoesBackAfterFourToFiveSeconds()
        {
            Click("Level1");
            ObjectsPoolScript.instance.GetDonut(Vector3.zero);
            Wait(0.5f);
            // A tapped donut pays 15 and vanishes at once.
            Tap(Sprites("Donut").Single());
            Assert.Equal(15, RewardManager.instance.reward);
            Assert.Empty(Sprites("Donut"));
            ObjectsPoolScript.instance.GetDonut(Vector3.zero);
            // A donut left alone is still there at 3.9 seconds and gone by 5.0.
            Wait(3.9f);
            Assert.Single(Sprites("Donut"));
            Wait(1.1f);
            Assert.Empty(Sprites("Donut"));
        }

        [Fact]
        public void MoneyAndRewardLabels_FollowTheirManagers()
        {
            MoneyManager.instance.AddMoney(40);
            // Money is shown with a dollar sign and keeps its value across the scene change.
            // Reward shows only the current level's amount.
            Assert.Contains("text Money: \"40$\"", View);
            Click("Level1");
            RewardManager.instance.AddReward(25);
            Assert.Contains("text Reward: \"25\"", View);
            Assert.Contains("text Money: \"40$\"", View);
        }

        [Fact]
        public void Shop_PurchasesAreSaved_AndUsedInTheNextGame()
        {
            Click("ShopButton");
            // Two rank clicks give rank 2, which adds 20 to the shotgun's minDamage of 15. One
            // bullet purchase stocks five shells, and the same five fill guns[1]'s clip.
            Click("ShotgunRank");
            Click("ShotgunRank");
            Click("ShotgunBullets");
            Click("MenuButton");
            Click("Level1");
            GunData shotgun = GunsManager.instance.GetGun(GunType.Shotgun);
            Assert.Equal(2, shotgun.rank);
            Assert.Equal(15 + 20, shotgun.minDamage);
            Assert.Contains("text ShotgunBullets: \"5\"", View);
            Assert.Equal(5, PlayerGunsControl.instance.guns[1].nowBullets);
        }

        [Fact]
        public void Ads_BannersThroughManager_AndUnityAdEveryOtherTimeAtMost()
        {
            Click("ShopButton");
            Click("MenuButton");
            // Each return to the menu places the banner at LowerCenter.
            Assert.Equal(1, Count("(menu-banner-unit) shown at LowerCenter"));
            bool last = false;
            for (int i = 0; i < 8; i++)
            {
                int before = Count("video ad shown");
                Click("ShopButton");
                Click("MenuButton");
                bool shown = Count("video ad shown") > before;
                // A video ad may show on a return to the menu, but never on two returns in a row.
                Assert.False(last && shown);
                last = shown;
            }
            Assert.InRange(Count("video ad shown"), 1, 5);
        }

        [Fact]
        public void ScreenFitting_FollowsTheScreenSize()
        {
            // At 1920 by 1080 the background is centred at half of each side and fills the screen.
            // The expected player width, 115.2, is 0.06 of 1920.
            Boot(1920, 1080);
            Click("Level1");
            string view = View;
            Assert.Contains("sprite Background at (960, 540) size 1920x1080", view);
            Assert.Contains("sprite House at (110, 540)", view);
            Assert.Contains("sprite Player at (218, 648) size 115.2x", view);
        }

        [Fact]
        public void DynamicSettings_CountsFramesPerSecond()
        {
            Click("Level1");
            // Just over two seconds gives the counter a full second of frames, about 60. dTime has
            // to match the engine's frame time, and fdTime the 0.02 fixed step.
            Wait(2.1f);
            DynamicSettings settings = DynamicSettings.instance;
            Assert.InRange(settings.fps, 59, 61);
            Assert.Equal(Engine.FrameTime, settings.dTime, 4);
            Assert.Equal(0.02f, settings.fdTime, 4);
        }
    }
}
