/*
 * Base for weapons. It tracks the rounds in the clip, the total reserve and the clip size from the
 * gun's GunData, and runs cooldown and reloading in Update. Subclasses fire through Shot, which
 * GunStrike reaches, and adjust the GunData in UpTheLvl, which Awake calls with the gun's rank
 * after reading the counts.
 */
using UnityEngine;

namespace OBREVAN.Game.Guns {

public class Gun : MonoBehaviour {
    public GunType gunType;
    public int nowBullets { get; protected set; }
    public int allBullets { get; protected set; }
    public int clipBullets { get; protected set; }
		protected GameObject _bullet;
		protected bool isReloading;
	    protected float reloadTime, cooldown;
	    protected GunData gun;

	    public void GunStrike(Vector2 FingerTouch, Vector2 FromStrike) {
	        // Striking with an empty clip only restarts the cooldown, which also holds off the
	        // automatic reload below until the cooldown runs out.
	        if (nowBullets == 0)
	            cooldown = gun.cooldown;
	        else
	            Shot(FingerTouch, FromStrike);
	    }

	    protected virtual void Shot(Vector2 FingerTouch, Vector2 FromStrike) {
	    }

	    public virtual void Awake() {
	        gun = GunsManager.instance.GetGun(gunType);
	        allBullets = gun.bullets;
	        nowBullets = Mathf.Min(gun.ammo, gun.bullets);
	        clipBullets = gun.ammo;
	        UpTheLvl(gun.rank);
	    }

	    public virtual void Update() {
	        if (isReloading) {
	            if (reloadTime < 0) {
	                // Reloads one round per reloadTime until the clip reaches gun.ammo or holds
	                // every reserve round. For example, ammo 6 with allBullets 4 stops at 4.
	                if (nowBullets < gun.ammo && nowBullets < allBullets) {
	                    nowBullets++;
	                    reloadTime = gun.reloadTime;
	                }
	                else {
	                    isReloading = false;
	                    GameEvents.instance.StopRecharge();
	                }
	            }
	            else {
	                reloadTime -= Time.deltaTime;
	            }
	        }
	        if (isReloading == false && cooldown < 0 && nowBullets == 0 && allBullets > 0) {
	            isReloading = true;
	            GameEvents.instance.StartRecharge();
	            reloadTime = gun.reloadTime;
	        }
	        if (cooldown >= 0) {
	            cooldown -= Time.deltaTime;
	        }
	    }

	    protected virtual void UpTheLvl(int Level) {
	        //Overriding
	    }
	}
}
