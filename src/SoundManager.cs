/*
 * Plays each game sound as a one-shot on a single shared AudioSource; every Play method pairs with
 * one clip field, which is set from outside, in the example by Scene.Build.
 */
using UnityEngine;
 
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Source must be set before any Play call; one-shots on it can overlap rather than cut each
	/// other off.
	/// </summary>
	public AudioSource Source;
	public AudioClip PistolSound;
	public AudioClip MagnumPistol;
	public AudioClip M1Carbine;
	public AudioClip TommyGunSound;
	public AudioClip ShotgunSound;
	public AudioClip Reloading;
	public AudioClip LowEnergy;
	public AudioClip EquipWeapon;
	public AudioClip BodyHit;
	public AudioClip BulletImpactMetal;
	public AudioClip BulletImpactConcrete;
	public AudioClip BulletImpactGlass;
	public AudioClip Click;
	public AudioClip EarnedMoney;
 
	/// <summary>
	/// Taking no arguments lets the host's press command call these methods.
	/// </summary>
	public void PlayPistolSound(){Source.PlayOneShot(PistolSound);}
	public void PlayMagnumPistol(){Source.PlayOneShot(MagnumPistol);}
	public void PlayM1Carbine(){Source.PlayOneShot(M1Carbine);}
	public void PlayTommyGunSound(){Source.PlayOneShot(TommyGunSound);}
	public void PlayShotgunSound(){Source.PlayOneShot(ShotgunSound);}
	public void PlayReloading(){Source.PlayOneShot(Reloading);}
	public void PlayLowEnergy(){Source.PlayOneShot(LowEnergy);}
	public void PlayEquipWeapon(){Source.PlayOneShot(EquipWeapon);}
	public void PlayBodyHit(){Source.PlayOneShot(BodyHit);}
	public void PlayBulletImpactMetal(){Source.PlayOneShot(BulletImpactMetal);}
	public void PlayBulletImpactConcrete(){Source.PlayOneShot(BulletImpactConcrete);}
	public void PlayBulletImpactGlass(){Source.PlayOneShot(BulletImpactGlass);}
	public void PlayClick(){Source.PlayOneShot(Click);}
	public void PlayEarnedMoney(){Source.PlayOneShot(EarnedMoney);}
}
