/*
 * Checks the game's rules one at a time through the same GameTest helpers, and reaches into
 * components directly where play alone cannot set up a case. It sets hit-box crit and armor
 * values, shortens spawn waits, fires at chosen points, and writes ranks, stock and times into
 * PlayerPrefs before Boot. The ad controller and the object pool are called by hand. Asserts read
 * component fields, the View text and the engine's log lines.
 */
using System;
using System.Linq;
using System.Reflection;
using Ads;
using OBREVAN.Game;
using OBREVAN.Game.AI;
using UnityEngine;
using Xunit;

namespace OBREVAN.Tests
{
    /// <summary>
    /// The rules, branches and error paths that play rests on.
    /// </summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// Returns the one live component of a type; it is used only after the scene that holds it
        /// has loaded.
        /// </summary>
        static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        /// <summary>
        /// Reads the private Hp field through reflection. If that field is renamed, GetField
        /// returns null and the call throws.
        /// </summary>
        static float Hp(ZombieControl zombie)
        {
            return (float)typeof(ZombieControl).GetField("Hp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(zombie);
        }

        [Fact]
        public void ZombieDestroyable_CritTakesCritDamage_ArmorLeavesAtLeastOne_AndAHitSlows()
        {
            Click("Level1");
            Wait(3);
            ZombieDestroyable hitBox = Find<ZombieDestroyable>();
            // With crit chance 1 the hit uses 40, and armor 5 takes it to 35, so a zombie at 100
            // drops to 65.
            hitBox.critChance = 1;
            hitBox.armorMin = hitBox.armorMax = 5;
            hitBox.GetDamage(10, 40);
            Assert.Equal(65, Hp(hitBox.zombieControl));
            Assert.Contains("label CritText: \"Critical!\"", View);
            Assert.True(hitBox.zombieControl.IsSlowZombie());
            hitBox.critChance = 0;
            // With crit off and armor 50, the damage of 10 would go below zero, but it is raised
            // to 1, giving 64.
            hitBox.armorMin = hitBox.armorMax = 50;
            hitBox.GetDamage(10, 40);
            Assert.Equal(64, Hp(hitBox.zombieControl));
            Wait(1);
            // The slow from a hit has ended one second later.
            Assert.False(hitBox.zombieControl.IsSlowZombie());
        }

        [Fact]
        public void SpawnZombieScript_SpawnsOneAWait_ThenAllThatRemainOnceTheDeadlineHasPassed()
        {
            PlayerPrefs.SetInt("LastLevel", 2);
            Boot();
            Click("Level3");
            int spawned = 0;
            GameEvents.instance.OnSpawnZombie += () => spawned++;
            // Level3 with a ten-second wait: none by 1.9 seconds and three by 24.9. The count is
            // still three at 31.4, and the other three all come by 32.9, after which the spawner
            // is gone.
            Find<SpawnZombieScript>().TimeToWaitZombie = 10;
            Wait(1.9f);
            Assert.Equal(0, spawned);
            Wait(23);
            Assert.Equal(3, spawned);
            Wait(6.5f);
            Assert.Equal(3, spawned);
            Wait(1.5f);
            Assert.Equal(6, spawned);
            Assert.Null(Find<SpawnZombieScript>());
            string view = View;
            // Of the six zombies spawned, four are plain and two are big.
            Assert.Equal(4, Sprites("Zombie", view).Count);
            Assert.Equal(2, Sprites("BigZombie", view).Count);
        }

        [Fact]
        public void Gun_ReloadsOnlyWhatTheTotalHolds_AndAnEmptyGunNeverReloads()
        {
            PlayerPrefs.SetInt("GunShotgunBullets", 7);
            Boot();
            Click("Level1");
            Wait(3);
            Click("ShotgunButton");
            // With seven shells, five shots empty the five-slot clip. The reload then loads only
            // the two that are left.
            for (int i = 0; i < 5; i++)
            {
                Tap(new Vector2(900, 600));
                Wait(0.9f);
            }
            Wait(2);
            Assert.Equal(2, PlayerGunsControl.instance.currentBaseGun.nowBullets);
            Assert.Contains("images ShotgunClip: ##...", View);
            for (int i = 0; i < 2; i++)
            {
                Tap(new Vector2(900, 600));
                Wait(0.9f);
            }
            int reloads = 0, strikes = 0;
            GameEvents.instance.OnStartRecharge += () => reloads++;
            GameEvents.instance.OnStrike += () => strikes++;
            // With stock and clip both empty, a tap starts neither a strike nor a reload.
            Tap(new Vector2(900, 600));
            Wait(3);
            Assert.Equal(0, reloads + strikes);
        }

        [Fact]
        public void Pistol_FiresOncePerPress_AndFliesThroughTheTappedPoint()
        {
            Click("Level1");
            Wait(3);
            Vector2 muzzle = Camera.main.WorldToScreenPoint(PlayerGunsControl.instance.shotPoint.position);
            // A 0.2-second hold still fires only one pistol bullet.
            Hold(new Vector2(700, 650), 0.2f);
            Vector2 up = Sprites("PistolBullet").Single();
            Wait(0.5f);
            Tap(new Vector2(700, 200));
            Wait(0.2f);
            // The bullet fired below the muzzle is chosen so the earlier bullet is not picked up
            // by mistake.
            Vector2 down = Sprites("PistolBullet").Single(b => b.y < muzzle.y);
            // Each bullet lies on the line from the muzzle through the tapped point, so both
            // slopes agree to two decimals.
            Assert.Equal((650 - muzzle.y) / (700 - muzzle.x), (up.y - muzzle.y) / (up.x - muzzle.x), 2);
            Assert.Equal((200 - muzzle.y) / (700 - muzzle.x), (down.y - muzzle.y) / (down.x - muzzle.x), 2);
        }

        [Fact]
        public void RankBonuses_AddUpPerGun_AndPistolHasNone()
        {
            PlayerPrefs.SetInt("GunShotgunRank", 3);
            PlayerPrefs.SetInt("GunUziRank", 2);
            PlayerPrefs.SetInt("GunPistolRank", 5);
            Boot();
            Click("Level1");
            GunData shotgun = GunsManager.instance.GetGun(GunType.Shotgun), uzi = GunsManager.instance.GetGun(GunType.Uzi), pistol = GunsManager.instance.GetGun(GunType.Pistol);
            // Ranks 3 and 2 add per-gun bonuses to damage, crit and uzi speed. Pistol rank 5
            // changes nothing.
            Assert.Equal(new[] { 35, 60, 70, 80 }, new[] { shotgun.minDamage, shotgun.maxDamage, shotgun.minCrit, shotgun.maxCrit });
            Assert.Equal(new[] { 35, 28, 50, 40 }, new[] { uzi.minDamage, uzi.maxDamage, uzi.minCrit, uzi.maxCrit });
            Assert.Equal(new[] { 25f, 35f }, new[] { uzi.minSpeed, uzi.maxSpeed });
            Assert.Equal(new[] { 20, 35 }, new[] { pistol.minDamage, pistol.maxDamage });
        }

        [Fact]
        public void GunData_RankStopsAtFive_AndUziStrikesTakeStoredBullets()
        {
            Click("ShopButton");
            // Seven rank clicks stop at 5, and one bullet purchase stores 30 uzi rounds.
            for (int i = 0; i < 7; i++) Click("UziRank");
            Click("UziBullets");
            Assert.Equal(5, PlayerPrefs.GetInt("GunUziRank"));
            Assert.Equal(30, PlayerPrefs.GetInt("GunUziBullets"));
            Click("MenuButton");
            Click("Level1");
            Wait(3);
            Click("UziButton");
            Hold(new Vector2(900, 600), 0.5f);
            // Half a second of uzi fire takes about five rounds from the stored count. The
            // pistol's stored count stays at 0.
            Assert.InRange(GunsManager.instance.GetGun(GunType.Uzi).bullets, 23, 26);
            Assert.Equal(0, GunsManager.instance.GetGun(GunType.Pistol).bullets);
        }

        [Fact]
        public void AdsController_ShowsLoaded_QueuesLoading_OrStartsANewInterstitial_AlsoAfterAFailedLoad()
        {
            AdsController ads = AdsManager.instance.adsController;
            // A load that has completed is shown at once by ShowInterstitial.
            ads.LoadInterstitial("unit-a");
            Engine.Step();
            ads.ShowInterstitial();
            Assert.Equal(1, Count("interstitial (unit-a) shown"));
            ads.LoadInterstitial("unit-b");
            // While unit-b is still loading, Show waits and shows it when the load completes on
            // the next step.
            ads.ShowInterstitial();
            Assert.Equal(0, Count("interstitial (unit-b) shown"));
            Engine.Step();
            Assert.Equal(1, Count("interstitial (unit-b) shown"));
            // Show with a unit id loads that unit and then shows it.
            ads.ShowInterstitial("unit-c");
            Engine.Step();
            Assert.Equal(1, Count("interstitial (unit-c) shown"));
            // An empty unit id only logs an error.
            ads.ShowInterstitial("");
            Assert.Equal(1, Count("error: iBannerId is null or empty"));
            AndroidAdMobController.Instance.failLoads = true;
            ads.LoadInterstitial("unit-d");
            Engine.Step();
            AndroidAdMobController.Instance.failLoads = false;
            // After a failed load, Show starts a new load and shows the result.
            ads.ShowInterstitial();
            Engine.Step();
            Assert.Equal(1, Count("interstitial (unit-d) shown"));
        }

        [Fact]
        public void AdsController_ShowsTheSameBannerAgain_ReplacesOneOfAnotherUnit_AndMakesANewOneAfterADestroy()
        {
            AdsController ads = AdsManager.instance.adsController;
            // Sequence: unit-a makes banner 1, and the same unit shows banner 1 again. Unit-b
            // destroys banner 1 and makes banner 2, and hiding with true destroys banner 2.
            // Showing unit-b makes banner 3, DisableAds destroys it, and after EnableAds the next
            // show makes banner 4.
            ads.ShowSmartBanner("unit-a");
            ads.ShowSmartBanner("unit-a");
            ads.ShowSmartBanner("unit-b");
            ads.HideSmartBanner(true);
            ads.ShowSmartBanner("unit-b");
            ads.DisableAds();
            ads.EnableAds();
            ads.ShowSmartBanner("unit-b");
            Assert.Equal(new[] { "[admob] banner 1 (unit-a) shown at LowerCenter", "[admob] banner 1 (unit-a) shown", "[admob] banner 1 destroyed", "[admob] banner 2 (unit-b) shown at LowerCenter",
                "[admob] banner 2 destroyed", "[admob] banner 3 (unit-b) shown at LowerCenter", "[admob] banner 3 destroyed", "[admob] banner 4 (unit-b) shown at LowerCenter" },
                Engine.Logs.Where(l => l.Contains("banner")).ToArray());
        }

        [Fact]
        public void LastLevel_IsCappedByTheLevels_AndAReplayDoesNotLowerIt()
        {
            // A saved LastLevel of 7 is capped at 2. Finishing level 3 leaves it at 2, and
            // replaying level 1 does not lower it.
            PlayerPrefs.SetInt("LastLevel", 7);
            Boot();
            Assert.Equal(2, LevelManager.instance.LastLevel);
            Assert.Single(Sprites("Character3"));
            LevelManager.instance.LoadGame(3);
            Engine.Step();
            LevelManager.instance.OpenNextLevel();
            Assert.Equal(2, PlayerPrefs.GetInt("LastLevel"));
            LevelManager.instance.LoadGame(1);
            Engine.Step();
            LevelManager.instance.OpenNextLevel();
            Assert.Equal(2, LevelManager.instance.LastLevel);
        }

        [Fact]
        public void Energy_SpentFromTheMaximum_CountsItsPeriodFromThen()
        {
            // With full energy and an EnergyTime an hour old, a spend starts the period from now.
            // After 0.1 seconds energy is therefore still 2, not refilled.
            PlayerPrefs.SetString("EnergyTime", DateTime.UtcNow.AddHours(-1).Ticks.ToString());
            Boot();
            TimeEnegryManager.instance.SpendEnergy();
            Wait(0.1f);
            Assert.Equal(2, TimeEnegryManager.instance.energy);
            // A stored time 31 seconds back covers at least one period, so energy returns from 2
            // to 3 at Boot.
            PlayerPrefs.SetString("EnergyTime", DateTime.UtcNow.AddSeconds(-31).Ticks.ToString());
            Boot();
            Assert.Equal(3, TimeEnegryManager.instance.energy);
        }

        [Fact]
        public void Pool_KeepsAnObjectSetTwiceOnce()
        {
            Click("Level1");
            ObjectsPoolScript pool = ObjectsPoolScript.instance;
            GameObject bullet = pool.GetBullet(GunType.Pistol, Vector3.zero);
            // Returning the same bullet twice must not queue it twice. The next Get hands it back,
            // and the one after must be a different object.
            pool.SetBullet(bullet, GunType.Pistol);
            pool.SetBullet(bullet, GunType.Pistol);
            Assert.Same(bullet, pool.GetBullet(GunType.Pistol, Vector3.zero));
            Assert.NotSame(bullet, pool.GetBullet(GunType.Pistol, Vector3.zero));
        }
    }
}
