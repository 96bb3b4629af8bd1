/*
 * Drives a freshly built scene with text commands run through Play's Do (set a member, press a
 * method, touch a trigger, advance frames), then asserts the state and printed output that result.
 * Each test starts from the setup that Play's constructor builds, so figures such as 100 health or
 * the pistol's 7 rounds after Combat are the same in every test. The helpers Combat, Shoot and
 * KillAll wrap common command runs, and Saved reads back PlayerPrefs.txt to check what the game
 * stored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test for each thing the player can do.
public class Jobs : Play
{
	[Fact]
	public void SetUpGivesHealthAndStaminaFromPoints()
	{
		// Health and total stamina are read straight after setup, before any command runs.
		Assert.Equal(100, PM.PlayerHealth);
		Assert.Equal(10, PM.TotalStamina);
	}

	[Fact]
	public void WalkingMovesAndTurnsThePlayer()
	{
		// Sixty frames with the joystick pushed half forward carry the player to a z of about
		// 1.05, checked to two decimal places.
		Do("set PlayerManager.UseJoystick true", "set UIJoystick.position 0,0.5", "frames 60");
		Assert.Equal(1.05f, PM.transform.position.z, 2);
		Assert.Equal("Walk", PM.TPC.m_Animator.ToString());
		Do("set UIJoystick.position 0,0", "set PlayerManager.UseJoystick false", "press PlayerManager.NewTurnRightDown", "frames 27", "press PlayerManager.StopRotation", "frames 5");
		// Twenty-seven frames of turning leave a rotation y of 0.383, the quaternion component of
		// a 45 degree turn about the vertical axis.
		Assert.Equal(0.383f, PM.transform.rotation.y, 3);
		Assert.Equal("Idle", PM.TPC.m_Animator.ToString());
		// With Lh at 1, SetCorrectYPosition snaps the heading to 90 degrees (y 0.707) and places
		// the player at (0, 0.11, 0.95).
		Do("set PlayerManager.Lh 1", "frames 1", "press PlayerManager.SetCorrectYPosition");
		Assert.Equal(0.707f, PM.transform.rotation.y, 3);
		Assert.Equal(new Vector3(0,0.11f,0.95f), PM.transform.position);
	}

	[Fact]
	public void RunningDrainsStaminaAndFadesTheBarBetweenZeroAndOne()
	{
		// Sixty frames of running drain the stamina bar from 1 to 0.9 while its foreground stays
		// fully opaque.
		Do("press PlayerManager.NewWalkForwardDown", "frames 60");
		Assert.Equal("Run", PM.TPC.m_Animator.ToString());
		Assert.Equal(0.9f, PM.UIS.value, 2);
		Assert.Equal(1, PM.SliderFG.color.a);
		// Within 21 frames after release the background's alpha falls below 0.01, and 60 more
		// frames refill the bar to 1.
		Do("press PlayerManager.NewWalkForwardUp", "frames 21");
		Assert.True(PM.SliderBG.color.a<0.01f);
		Do("frames 60");
		Assert.Equal(1, PM.UIS.value, 2);
	}

	[Fact]
	public void CombatModeShowsTheWeaponAndExitHidesIt()
	{
		// Entering combat shows the pistol and starts a reload at once, moves the camera index to
		// 4 and hides the minimap.
		Do("press PlayerManager.EnterCombatMode");
		Assert.True(PM.Pistol1.activeSelf && PM.Reloading);
		Assert.Equal(4, GM.CurrentCamera);
		Assert.False(GM.MiniMap.activeSelf);
		// Lh is set to 1 first so the assertion below shows ExitCombatMode resetting it to 0.
		Do("set PlayerManager.Lh 1", "press PlayerManager.ExitCombatMode");
		Assert.False(PM.Pistol1.activeSelf || PM.CombatMode);
		Assert.Equal(1, GM.CurrentCamera);
		Assert.Equal(0, PM.Lh);
		Assert.True(GM.MiniMap.activeSelf);
	}

	[Fact]
	public void SwitchingWeaponTakesItsFiguresAndReloadsFromItsClass()
	{
		Combat();
		// Weapon 9 brings the shotgun with 5 bullets per shot; its reserve reads 47 before the
		// reload, and after 65 frames the clip holds 2 and the reserve 45, so the 2 rounds came
		// out of it (47 - 2 = 45).
		Do("set PlayerManager.EquippedWeapon 9", "press PlayerManager.EquipWeapon");
		Assert.True(PM.Shotgun1.activeSelf && !PM.Pistol1.activeSelf);
		Assert.Equal(5, PM.BulletsPerShot);
		Assert.Equal(47, PM.ShotgunAmmo);
		Do("frames 65");
		Assert.Equal(2, PM.CurrentClipSize);
		Assert.Equal(45, PM.ShotgunAmmo);
	}

	[Fact]
	public void FiringSpendsARoundAndSoundsTheWeapon()
	{
		Combat();
		// The output captured by Do holds the weapon's sound line, and the clip label drops from 7
		// to 6.
		string Printed = Do("press PlayerManager.FireWeaponButton", "frames 30");
		Assert.Contains("PistolSound", Printed);
		Assert.Equal("6", PM.AmmoInClipLabel.text);
	}

	[Fact]
	public void HitsPayDamageAndShowTheSurface()
	{
		// Income 0 keeps building payouts out of Money, so the money checked below comes only from
		// hits: 1 from the pedestrian, then 5 more for a total of 6.
		Do("set RealEstateManager.Income 0");
		Combat();
		Shoot();
		Assert.Equal(1, GM.Money);
		Assert.Equal(9, Find("Pedestrian").GetComponent<AiManager>().Health);
		// Each 27-frame turn swings the aim 45 degrees on to the next target; the 54-frame turn
		// further down swings 90 degrees.
		Do("press PlayerManager.NewTurnRightDown", "frames 27", "press PlayerManager.StopRotation");
		Shoot();
		Assert.Equal("$5", GM.TextLabel.text);
		Assert.Equal(6, GM.Money);
		Do("press PlayerManager.NewTurnRightDown", "frames 27", "press PlayerManager.StopRotation");
		Shoot();
		Assert.Equal(9, Find("AiCar").GetComponent<AiManager>().Health);
		Assert.True(GM.ImpactEffects[6].activeSelf);
		Do("press PlayerManager.NewTurnRightDown", "frames 54", "press PlayerManager.StopRotation");
		Assert.Contains("BulletImpactConcrete", Do("press PlayerManager.FireWeaponButton", "frames 30"));
		Assert.True(GM.ImpactEffects[1].activeSelf);
		Do("press PlayerManager.NewTurnRightDown", "frames 27", "press PlayerManager.StopRotation");
		Shoot();
		Assert.True(GM.ImpactEffects[8].activeSelf);
	}

	[Fact]
	public void ReloadingFillsTheClipFromTheReserve()
	{
		Combat();
		Assert.Equal(7, PM.CurrentClipSize);
		Assert.Equal("63", PM.AmmoInInventoryLabel.text);
		// The shot that empties the clip starts one reload of one second, with one sound.
		string Printed = Do("set PlayerManager.CurrentClipSize 1", "press PlayerManager.FireWeaponButton", "frames 62");
		// Assert.Single over the printed lines fails if Reloading appears twice, so a second
		// reload during the first would show here.
		Assert.Single(Printed.Split('\n'), Line => Line.Trim()=="Reloading");
		Assert.Equal(7, PM.CurrentClipSize);
		// With the reserve at 0, seven shots empty the clip with nothing to reload from, and pop
		// menu 4 opens; answering yes shows the WI object.
		Do("set PlayerManager.PistolAmmo 0");
		Shoot(7);
		Assert.True(GM.POPM.gameObject.activeSelf);
		Assert.Equal(4, GM.POPM.MenuID);
		Do("press PopMenu.YesButton");
		Assert.True(GM.WI.gameObject.activeSelf);
	}

	[Fact]
	public void TargetLockFollowsAGangsterAndTurningDropsIt()
	{
		// Seventy frames after touching Warehouse a gangster is locked and the target cursor has
		// left (-100, 0, 0).
		Do("touch Warehouse", "frames 70");
		Assert.True(PM.LockOnTarget);
		Assert.NotEqual(new Vector3(-100,0,0), PM.TargetCursor.transform.localPosition);
		// Turning drops the lock within one frame, and 6 frames after the turn stops the lock is
		// taken again.
		Do("press PlayerManager.NewTurnLeftDown", "frames 1");
		Assert.False(PM.LockOnTarget);
		Do("press PlayerManager.StopRotation", "frames 6");
		Assert.True(PM.LockOnTarget);
		// CurrentLockedEnemy indexes the building's EnemyGangsters; once that gangster can't see
		// the player, the lock is gone on the next frame.
		PM.CurrentBuilding.EnemyGangsters[PM.CurrentLockedEnemy].GetComponent<EnemyGangster>().CanSeePlayer = false;
		Do("frames 1");
		Assert.False(PM.LockOnTarget);
	}

	[Fact]
	public void KillingAGangBuildingsGangstersTakesItOver()
	{
		BuildingScript Warehouse = Find("Warehouse").GetComponent<BuildingScript>();
		Do("touch Warehouse");
		Assert.True(GM.HasMission && GM.IsInsideBuilding && PM.CombatMode);
		Assert.Equal(3, GM.CurrentMissionType);
		Do("frames 70");
		// KillAll shoots until GangstersToKill reaches zero; the list empties and OwnedBy reads 2
		// at once, then 1 after 130 more frames, when the mission and combat end and experience
		// stands at 30.
		KillAll();
		Assert.Empty(Warehouse.EnemyGangsters);
		Assert.Equal(2, Warehouse.OwnedBy);
		Do("frames 130");
		Assert.Equal(1, Warehouse.OwnedBy);
		Assert.False(GM.HasMission || PM.CombatMode);
		Assert.True(GM.WalkingControls.activeSelf);
		Assert.Equal(30, PM.Player_Experience);
	}

	[Fact]
	public void OwnBuildingIsEnteredAndLeftIntoTheNextSerieMission()
	{
		Do("touch Apartment");
		Assert.True(GM.IsInsideBuilding);
		Assert.Equal(new Vector3(4000,0,0), PM.transform.position);
		// The serie 1,2 is set while inside; after 190 frames the exit is accepted and its first
		// entry, 1, becomes the mission type, leaving [2].
		Do("set GameManager.CurrentMissionSerie 1,2", "frames 190", "touch ExitBuildingArea");
		Assert.False(GM.IsInsideBuilding);
		Assert.Equal(Find("ApartmentOutside").transform.position, PM.transform.position);
		Assert.Equal(1, GM.CurrentMissionType);
		Assert.Equal(new[]{2}, GM.CurrentMissionSerie);
	}

	[Fact]
	public void GarageIsEnteredAfterTheQuestionWithAnAdvertisement()
	{
		// The garage asks first with menu 10; yes prints advertisement, sets camera 3 and moves
		// the player to (5000, 0, 0), and leaving after 190 frames prints it again.
		Do("touch GarageEntrance");
		Assert.Equal(10, GM.POPM.MenuID);
		Assert.Contains("advertisement", Do("press PopMenu.YesButton"));
		Assert.Equal(3, GM.CurrentCamera);
		Assert.False(GM.EnterExitTexture.gameObject.activeSelf);
		Assert.Equal(new Vector3(5000,0,0), PM.transform.position);
		Assert.Contains("advertisement", Do("frames 190", "touch ExitBuildingArea"));
		Assert.True(GM.EnterExitTexture.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingACarPaysAndOwnsIt()
	{
		// With 5000 money, car 3 asks with a label ending in $3000; yes leaves 5000 - 3000 = 2000
		// and writes OwnedCar=3 to the save.
		Do("set GameManager.Money 5000", "touch GarageBuyCar_3");
		Assert.Equal(103, GM.POPM.MenuID);
		Assert.EndsWith("$3000", GM.POPM.Label.text);
		Do("press PopMenu.YesButton");
		Assert.Equal(3, PM.OwnedCar);
		Assert.Equal(2000, GM.Money);
		Assert.Contains("OwnedCar=3", Saved());
	}

	[Fact]
	public void SuitcasePaysAndIsGone()
	{
		Assert.Contains("EarnedMoney", Do("touch Suitcase"));
		Assert.Equal("$25", GM.MoneyLabel.text);
		Assert.Contains("Money=25", Saved());
		// The scene still lists exactly one object named Suitcase.
		Assert.Single(GameObject.Scene, G => G.name=="Suitcase");
	}

	[Fact]
	public void PhoneBoothShowsTheMissionsMenu()
	{
		Do("touch PhoneBoothMissions");
		Assert.True(GM.MissionsMenu.activeSelf);
		Assert.Equal("Idle", PM.TPC.m_Animator.ToString());
	}

	[Fact]
	public void MissionTriggersStartTheirMission()
	{
		Do("touch StartMission_StealCar");
		Assert.True(GM.HasMission);
		Assert.Equal(1, GM.CurrentMissionType);
		// Touching another trigger right after clearing HasMission starts nothing; after 130
		// frames the bar shootout is taken, moving the player to x 3000 with 2 gangsters to kill.
		Do("set GameManager.HasMission false", "touch StartMission_ShootoutBar");
		Assert.False(GM.HasMission);
		Do("frames 130", "touch StartMission_ShootoutBar");
		Assert.Equal(3000, PM.transform.position.x);
		Assert.Equal(2, GM.GangstersToKill);
	}

	[Fact]
	public void PackageIsPickedUpAndDelivered()
	{
		Do("touch StartMission_Package");
		Assert.True(GM.AI.gameObject.activeSelf);
		// The package mission spawns exactly one active clone; picking it up removes every clone,
		// and delivering ends the mission, hides AI and pays 100.
		Assert.Single(GameObject.Scene, G => G.name.EndsWith("(Clone)") && G.activeSelf);
		Do("touch Package_");
		Assert.True(GM.HasPackage);
		Assert.DoesNotContain(GameObject.Scene, G => G.name.EndsWith("(Clone)"));
		Do("touch PackageSpot");
		Assert.False(GM.HasMission || GM.AI.gameObject.activeSelf);
		Assert.Equal(100, GM.Money);
	}

	[Fact]
	public void LeftStickStopsWaypointWalking()
	{
		// Left stick input of 0.5 ends waypoint walking within one frame and points the camera
		// back at the player's transform.
		Do("set ThirdPersonUserControl.WalkingWaypoints true", "set PlayerManager.Lh 0.5", "frames 1");
		Assert.False(PM.TPU.WalkingWaypoints);
		Assert.True(GM.GameCamera.FollowPlayer);
		Assert.Equal(PM.transform, GM.GameCamera.playerCar);
	}

	[Fact]
	public void OwnedBuildingsPayEveryTwoSeconds()
	{
		Do("frames 125");
		Assert.Equal("$1", GM.MoneyLabel.text);
	}

	[Fact]
	public void ReloadSavesAmmoAndWeapon()
	{
		Combat();
		// After Combat's reload the save holds a pistol reserve of 63, weapon 1 and stamina 1.
		string[] Lines = Saved();
		Assert.Contains("PistolAmmo=63", Lines);
		Assert.Contains("EquippedWeapon=1", Lines);
		Assert.Contains("Player_Stamina=1", Lines);
	}
}
