/*
 * Copies money, ammo, owned car, equipped weapon and player stats into PlayerPrefs under fixed
 * keys and writes them out; nothing is read back here.
 */
using UnityEngine;
 
public class SaveScript : MonoBehaviour
{
	public GameManager GM;
 
	public void SaveGame(bool Flag)
	{
		PlayerManager PM = GM.PM;
		PlayerPrefs.SetInt("Money",GM.Money);
		PlayerPrefs.SetInt("PistolAmmo",PM.PistolAmmo);
		PlayerPrefs.SetInt("RifleAmmo",PM.RifleAmmo);
		PlayerPrefs.SetInt("ShotgunAmmo",PM.ShotgunAmmo);
		PlayerPrefs.SetInt("OwnedCar",PM.OwnedCar);
		PlayerPrefs.SetInt("EquippedWeapon",PM.EquippedWeapon);
		PlayerPrefs.SetInt("Player_SkillPoints",PM.Player_SkillPoints);
		PlayerPrefs.SetInt("Player_Aiming",PM.Player_Aiming);
		PlayerPrefs.SetInt("Player_Stamina",PM.Player_Stamina);
		PlayerPrefs.SetInt("Player_Health",PM.Player_Health);
		PlayerPrefs.SetInt("Player_Experience",PM.Player_Experience);
		PlayerPrefs.SetInt("Player_Level",PM.Player_Level);
		// SetInt only stages the values; Save writes them all to storage.
		PlayerPrefs.Save();
	}
}
