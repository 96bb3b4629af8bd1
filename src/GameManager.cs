/*
 * Central hub that other scripts reach through their GM field: it keeps money, mission state and
 * car prices, and starts and ends missions. A mission sets HasMission and CurrentMissionType and
 * shows a pop-up; for packages it also turns the arrow on through ArrowIndicator.CheckMission.
 * FinishMission pays out, hides the arrow and saves. A mission series is queued in
 * CurrentMissionSerie and taken one mission at a time by NextSerieMission.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
 
public class GameManager : MonoBehaviour
{
	public PlayerManager PM;
	public SoundManager SM;
	public PopMenu POPM;
	public SaveScript SAVE;
	public WeaponInformation WI;
	public RealEstateManager REM;
	public ArrowIndicator AI;
	public GameCameraScript GameCamera;
	public GameObject PlayerCharacter;
	public GameObject PlayerGameObject;
	public GameObject WalkingControls;
	public GameObject CombatControls;
	public GameObject MiniMap;
	public GameObject MissionsMenu;
	public UITexture EnterExitTexture;
	public UITexture EnterExitCombatModeTexture;
	public UILabel MoneyLabel;
	public UILabel TextLabel;
	public GameObject[] ImpactEffects;
	public GameObject[] Packages;
	public GameObject[] PackageSpawnArray;
	public GameObject PackageDeliverySpot;
	public int Money;
	public int MissionReward=100;
	public int CurrentCamera;
	public bool Paused;
	public bool Tutorial;
	public bool IsInsideBuilding;
	public bool HasMission;
	public bool HasPackage;
	public bool BuildingTakeOver;
	public int CurrentMissionType;
	public int[] CurrentMissionSerie = new int[0];
	public int GangstersToKill;
	public int CarBuyPrice_1;
	public int CarBuyPrice_2;
	public int CarBuyPrice_3;
	public int CarBuyPrice_4;
	public int CarBuyPrice_5;
	public int CarBuyPrice_6;
	public int CarBuyPrice_7;
	public int CarBuyPrice_8;
	public int CarBuyPrice_9;
	public int CarBuyPrice_10;
	public int CarBuyPrice_11;
	public int CarBuyPrice_12;
	public int CarBuyPrice_13;
	public int CarBuyPrice_14;
	public int CarBuyPrice_15;
 
	void Start () 
	{
		// Player variables are set before the money label is first drawn from Money.
		PM.SetPlayerVars();
		UpdateMoneyLabel();
	}
 
	public void SetCamera(int Camera)
	{
		// 1 = Follow Camera Third Person, 3 = Garage, 4 = Combat
		CurrentCamera = Camera;
	}
 
	public void UpdateMoneyLabel()
	{
		MoneyLabel.text = "$"+Money;
	}
 
	public void SpawnPooledImpactEffect(Vector3 Position, Vector3 From, int EffectType)
	{
		// EffectType indexes ImpactEffects, and the effect is turned to face From; there is one
		// pooled object per type, so a new hit moves the previous one.
		GameObject Effect = ImpactEffects[EffectType];
		Effect.transform.position = Position;
		Effect.transform.rotation = Quaternion.LookRotation(From - Position);
		Effect.SetActive(true);
		Effect.GetComponent<ParticleSystem>().Play();
	}
 
	public void SpawnPooledTextLabel(Vector3 Position, string Text, bool Flag1, bool Flag2)
	{
		TextLabel.text = Text;
		TextLabel.transform.position = Position;
		TextLabel.gameObject.SetActive(true);
	}
 
	public IEnumerator ShowAdvertisement(bool Flag)
	{
		Advertisement.Show();
		yield break;
	}
 
	public void ShowMissionsMenu()
	{
		MissionsMenu.SetActive(true);
	}
 
	public void StartMission_StealCar()
	{
		HasMission=true;
		CurrentMissionType=1;
		POPM.NewPopMenu(2,true,0,"New mission!\nSteal a car and bring it in." ,null,false,string.Empty,string.Empty);
	}
 
	public void StartMission_Package()
	{
		HasMission=true;
		CurrentMissionType=2;
		HasPackage=false;
		// Random.Range with int arguments excludes the maximum, so the index runs from 0 to Length
		// - 1.
		PackageDeliverySpot = PackageSpawnArray[Random.Range(0,PackageSpawnArray.Length)];
		PackageDeliverySpot.SetActive(true);
		Instantiate(Packages[Random.Range(0,Packages.Length)],PackageDeliverySpot.transform.position,Quaternion.identity);
		POPM.NewPopMenu(2,true,0,"New mission!\nPick up the package the arrow points to." ,null,false,string.Empty,string.Empty);
		// CheckMission runs after CurrentMissionType is 2, so the arrow switches on;
		// FinishMission's call switches it off again.
		AI.CheckMission();
	}
 
	public void StartMission_Shootout()
	{
		HasMission=true;
		CurrentMissionType=3;
		// PM.CurrentBuilding must already be set; every gangster in its list is activated and
		// counted into GangstersToKill.
		PM.CurrentBuilding.EnterBuilding(true);
		IsInsideBuilding=true;
		GangstersToKill = PM.CurrentBuilding.EnemyGangsters.Count;
		// PlayerManager shows these again when the shootout ends and the player leaves.
		WalkingControls.SetActive(false);
		EnterExitCombatModeTexture.gameObject.SetActive(false);
		PM.EnterCombatMode();
	}
 
	public void FinishMission()
	{
		HasMission=false;
		HasPackage=false;
		Money+=MissionReward;
		PM.Player_Experience+=30;
		UpdateMoneyLabel();
		POPM.NewPopMenu(2,true,0,"Mission complete!\nYou earned $"+MissionReward+" and 30XP." ,null,false,string.Empty,string.Empty);
		AI.CheckMission();
		SAVE.SaveGame(false);
	}
 
	public void NextSerieMission()
	{
		// CurrentMissionSerie must not be empty. For {2, 3}, Mission is 2, the series becomes {3}
		// and the package mission starts; a value other than 1 to 3 is dropped without starting
		// anything.
		int Mission = CurrentMissionSerie[0];
		int[] Rest = new int[CurrentMissionSerie.Length-1];
		System.Array.Copy(CurrentMissionSerie,1,Rest,0,Rest.Length);
		CurrentMissionSerie = Rest;
		if(Mission==1){StartMission_StealCar();}
		if(Mission==2){StartMission_Package();}
		if(Mission==3){StartMission_Shootout();}
	}
 
	public void SetAnimations()
	{
		PM.TurnOffAllAnimations();
		PM.SetIdle();
	}
 
	public void BuyCar(int Car)
	{
		// The leading 0 lets Car index its own price directly, so Car runs from 1 to 15; with the
		// scene's prices, car 3 costs 3000.
		int[] Prices = {0,CarBuyPrice_1,CarBuyPrice_2,CarBuyPrice_3,CarBuyPrice_4,CarBuyPrice_5,CarBuyPrice_6,CarBuyPrice_7,
			CarBuyPrice_8,CarBuyPrice_9,CarBuyPrice_10,CarBuyPrice_11,CarBuyPrice_12,CarBuyPrice_13,CarBuyPrice_14,CarBuyPrice_15};
		// Exact money is enough: with Money at 3000, buying car 3 leaves 0.
		if(Money>=Prices[Car])
		{
			Money-=Prices[Car];
			PM.OwnedCar=Car;
			UpdateMoneyLabel();
			SAVE.SaveGame(false);
		}else
		{
			POPM.NewPopMenu(2,true,0,"You don't have enough money to buy this car." ,null,false,string.Empty,string.Empty);
		}
	}
}
