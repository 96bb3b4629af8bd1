/*
 * Pushes the scene through Play's Do into edge cases and asserts what is refused or held back as
 * much as what happens: trigger waits and conditions, the stamina threshold, rounds spent per
 * weapon, reserve limits, shootout outcomes, the lock angle, what combat mode blocks, and how
 * unknown command names are reported while the run carries on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the player's actions rest on.
public class Rules : Play
{
	[Fact]
	public void MissionTriggersWaitForTheRunningMissionAndThePackage()
	{
		// A second mission trigger touched while StealCar runs, even 130 frames later, leaves the
		// mission type at 1.
		Do("touch StartMission_StealCar", "frames 130", "touch StartMission_Package");
		Assert.Equal(1, GM.CurrentMissionType);
		// Touching PackageSpot before picking up the package leaves mission 2 running.
		Do("set GameManager.HasMission false", "touch StartMission_Package", "touch PackageSpot");
		Assert.True(GM.HasMission);
		Assert.Equal(2, GM.CurrentMissionType);
	}

	[Fact]
	public void BuildingTriggersWaitThreeSecondsAndTheFirstSecondHoldsThePlayer()
	{
		// For 55 frames inside, walking forward doesn't move the player off (4000, 0, 0); by frame
		// 65 it has moved, yet the exit is still refused.
		Do("touch Apartment", "press PlayerManager.NewWalkForwardDown", "frames 55");
		Assert.Equal(new Vector3(4000,0,0), PM.transform.position);
		Do("frames 10", "touch ExitBuildingArea");
		Assert.True(PM.transform.position.z>0 && GM.IsInsideBuilding);
		// After 120 more frames the exit works, and touching Apartment straight after is ignored.
		Do("press PlayerManager.NewWalkForwardUp", "frames 120", "touch ExitBuildingArea", "touch Apartment");
		Assert.False(GM.IsInsideBuilding);
	}

	[Fact]
	public void TiredUntilStaminaIsAboveFive()
	{
		// Running 601 frames prints LowEnergy; 270 frames later the player is still tired and
		// walking, and 60 more allow running again.
		Assert.Contains("LowEnergy", Do("press PlayerManager.NewWalkForwardDown", "frames 601"));
		Assert.True(PM.PlayerTired);
		Do("frames 270");
		Assert.True(PM.PlayerTired);
		Assert.Equal("Walk", PM.TPC.m_Animator.ToString());
		Do("frames 60");
		Assert.False(PM.PlayerTired);
		Assert.Equal("Run", PM.TPC.m_Animator.ToString());
	}

	[Fact]
	public void OneRoundAPullForEveryBulletAndASalvoOfShots()
	{
		// A shot fired during the reload that entering combat starts leaves the clip full at 7.
		Do("set RealEstateManager.Income 0", "press PlayerManager.EnterCombatMode", "press PlayerManager.FireWeaponButton", "frames 90");
		Assert.Equal(7, PM.CurrentClipSize);
		Do("set PlayerManager.EquippedWeapon 9", "press PlayerManager.EquipWeapon", "frames 65");
		// One pull of the shotgun spends one of its 2 rounds despite 5 bullets per shot; ten
		// frames later money is 5 and the pedestrian is inactive.
		Shoot();
		Assert.Equal(1, PM.CurrentClipSize);
		Do("frames 10");
		Assert.Equal(5, GM.Money);
		Assert.False(Find("Pedestrian").activeSelf);
		Do("set PlayerManager.EquippedWeapon 6", "press PlayerManager.EquipWeapon", "frames 65");
		// Weapon 6 fires a salvo of three from one press, printing three sounds and leaving 17 in
		// the clip.
		string Printed = Do("press PlayerManager.FireWeaponButton", "frames 60");
		Assert.Equal(3, Printed.Split('\n').Count(L => L.Trim()=="TommyGunSound"));
		Assert.Equal(17, PM.CurrentClipSize);
	}

	[Fact]
	public void ClipTakesOnlyWhatTheReserveHoldsAndTheTutorialSpendsNone()
	{
		// With only 5 in reserve the clip takes 5 and the reserve reads 0; a tutorial reload then
		// leaves both at 5.
		Do("set PlayerManager.PistolAmmo 5");
		Combat();
		Assert.Equal(5, PM.CurrentClipSize);
		Assert.Equal(0, PM.PistolAmmo);
		Do("set GameManager.Tutorial true", "press PlayerManager.EquipWeapon", "frames 65");
		Assert.Equal(5, PM.CurrentClipSize);
		Assert.Equal(5, PM.PistolAmmo);
	}

	[Fact]
	public void CarTriggerRefusesWithoutMoneyAndStaysSilentWhenOwnedOrCooling()
	{
		// Without money, yes on car 2 shows a refusal and no car is owned; car 1 touched right
		// after opens no menu, nor does car 2 once owned.
		Do("touch GarageBuyCar_2", "press PopMenu.YesButton");
		Assert.Contains("enough money", GM.POPM.Label.text);
		Assert.Equal(0, PM.OwnedCar);
		Do("press PopMenu.NoButton", "touch GarageBuyCar_1");
		Assert.False(GM.POPM.gameObject.activeSelf);
		Do("set PlayerManager.OwnedCar 2", "frames 190", "touch GarageBuyCar_2");
		Assert.False(GM.POPM.gameObject.activeSelf);
	}

	[Fact]
	public void ShotgunPelletsCountEachKillOnce()
	{
		// Shotgun bullets hitting one gangster count its kill once, so the counter stops at 0 and,
		// with income 0, money ends at 20.
		Do("set RealEstateManager.Income 0", "set PlayerManager.EquippedWeapon 9", "touch Warehouse", "frames 70");
		KillAll();
		Assert.Equal(0, GM.GangstersToKill);
		Assert.Equal(20, GM.Money);
	}

	[Fact]
	public void ARestaurantShootoutAfterATakeoverPaysButKeepsItsOwner()
	{
		Do("touch Warehouse", "frames 70");
		KillAll();
		// After the warehouse takeover, the restaurant shootout moves the player to x 2000;
		// finishing it ends the mission and adds at least 110, while its OwnedBy stays 0.
		Do("frames 130", "touch ExitBuildingArea", "touch StartMission_ShootoutRestaurant");
		Assert.Equal(2000, PM.transform.position.x);
		int Before = GM.Money;
		Do("frames 70");
		KillAll();
		Do("frames 130");
		Assert.False(GM.HasMission);
		Assert.True(GM.Money>=Before+110);
		Assert.Equal(0, Find("StartMission_ShootoutRestaurant").GetComponent<BuildingScript>().OwnedBy);
	}

	[Fact]
	public void OnlyAShootoutMissionFinishesOnTheLastKill()
	{
		// With the mission type changed to 1, the last kill leaves the mission running, though
		// combat ends and OwnedBy stays 2.
		Do("touch Warehouse", "set GameManager.CurrentMissionType 1", "frames 70");
		KillAll();
		Do("frames 130");
		Assert.True(GM.HasMission && GM.WalkingControls.activeSelf);
		Assert.False(PM.CombatMode);
		Assert.Equal(2, Find("Warehouse").GetComponent<BuildingScript>().OwnedBy);
	}

	[Fact]
	public void OnlyGangstersWithinFiftyDegreesAreLocked()
	{
		// A 54-frame turn, 90 degrees, puts the gangsters outside the angle, so no lock is taken.
		Do("touch Warehouse", "press PlayerManager.NewTurnRightDown", "frames 54", "press PlayerManager.StopRotation", "frames 70");
		Assert.False(PM.LockOnTarget);
	}

	[Fact]
	public void CombatModeKeepsThePlayerOutAndInsideKeepsTheMinimapOff()
	{
		// In combat the phone booth, garage and apartment triggers all do nothing; inside the
		// apartment, leaving combat doesn't bring the minimap back.
		Do("press PlayerManager.EnterCombatMode", "touch PhoneBoothMissions", "touch GarageEntrance", "touch Apartment");
		Assert.False(GM.MissionsMenu.activeSelf || GM.POPM.gameObject.activeSelf || GM.IsInsideBuilding);
		Do("press PlayerManager.ExitCombatMode", "touch Apartment", "press PlayerManager.EnterCombatMode", "press PlayerManager.ExitCombatMode");
		Assert.False(GM.MiniMap.activeSelf);
	}

	[Fact]
	public void UnknownNamesAreReportedAndTheRunGoesOn()
	{
		// Each unknown name prints its own message, and the suitcase touched after them still pays
		// 25.
		string Printed = Do("print Nothing.Money", "press PlayerManager.Nope", "print Arrow.name", "touch Nowhere", "touch Suitcase");
		Assert.Contains("no active object Nothing", Printed);
		Assert.Contains("no member 'Nope' on PlayerManager", Printed);
		Assert.Contains("no active object Arrow", Printed);
		Assert.Contains("nothing to walk into named Nowhere", Printed);
		Assert.Equal(25, GM.Money);
	}
}
