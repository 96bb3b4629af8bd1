using UnityEngine;
 
public class WeaponInformation : MonoBehaviour
{
	public GameManager GM;
	// One row a weapon: damage, clip size, accuracy, delay, shots per salvo, bullets per shot, price.
	// 1-4 pistols, 5 M1 carbine, 6-8 Tommy guns firing salvos, 9-12 shotguns.
	private float[,] Weapons = {
		{1,7,1,0.2f,1,1,0}, {2,8,1,0.2f,1,1,500}, {3,6,2,0.3f,1,1,1000}, {4,6,2,0.3f,1,1,1500},
		{3,15,3,0.15f,1,1,2000}, {2,20,1,0.1f,3,1,2500}, {2,30,1,0.1f,4,1,3000}, {3,50,2,0.08f,5,1,4000},
		{2,2,0,0.5f,1,5,2500}, {2,5,0,0.5f,1,6,3000}, {3,6,0,0.4f,1,7,3500}, {3,8,1,0.4f,1,8,4500}};
 
	public void SetWeaponInformation(int Weapon, bool Flag)
	{
		PlayerManager PM = GM.PM;
		int Row = Weapon-1;
		PM.WeaponDamage = (int)Weapons[Row,0];
		PM.WeaponClipSize = (int)Weapons[Row,1];
		PM.WeaponAccuracy = (int)Weapons[Row,2];
		PM.WeaponDelay = Weapons[Row,3];
		PM.TimesToShootPerSalvo = (int)Weapons[Row,4];
		PM.BulletsPerShot = (int)Weapons[Row,5];
		PM.WeaponPrice = (int)Weapons[Row,6];
	}
}
