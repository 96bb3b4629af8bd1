// The scene that Unity would load: the objects, their components and what the Inspector sets. The
// player stands at the origin facing +z; interiors lie far from the street.
using System;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Build wires each component by hand, as the Inspector would, and keeps the game and player
/// managers in GM and PM, which the host uses to send trigger events to the player.
/// </summary>
public static class Scene
{
	public static GameManager GM;
	public static PlayerManager PM;
	/// <summary>
	/// X of the last zone placed: Trigger adds 3 before using it, so zones line up 3 m apart along
	/// x at z = 30, the first at x = 3.
	/// </summary>
	private static float Street;

	static GameObject Make(string Name, Vector3 Position, bool Active = true, string Tag = "Untagged")
	{
		GameObject G = new GameObject(Name);
		G.transform.position = Position;
		G.SetActive(Active);
		G.tag = Tag;
		return G;
	}

	static GameObject Solid(string Name, Vector3 Position, string Tag = "Untagged", bool Active = true)
	{
		// The box is 1.5 m wide and 2.5 m tall, its center raised 1.25 m so it spans y = 0 to 2.5.
		// Tag comes before Active here, unlike Make.
		GameObject G = Make(Name, Position, Active, Tag);
		Collider C = G.AddComponent<Collider>();
		C.size = new Vector3(1.5f,2.5f,1.5f);
		C.center = new Vector3(0,1.25f,0);
		return G;
	}

	// A trigger zone is flat on the street, below the shots' line.
	static GameObject Trigger(string Name, bool Active = true, string Tag = "Untagged")
	{
		Street += 3;
		GameObject G = Make(Name, new Vector3(Street,0,30), Active, Tag);
		G.AddComponent<Collider>().size = new Vector3(2,0.2f,2);
		return G;
	}

	static UILabel Label(string Name, bool Active = true)
	{
		return Make(Name, Vector3.zero, Active).AddComponent<UILabel>();
	}

	// The gangsters stand 6 m from the arrival spot, 20 degrees apart, facing it.
	static BuildingScript Building(string Name, string Tag, int Owner, int Type, float Interior, int Gangsters)
	{
		// The building's zone on the street carries the script. Inside, the arrival spot, is at
		// (Interior, 0, 0); Outside is 3 m from the zone toward -z, where ExitBuilding puts the
		// player.
		GameObject G = Trigger(Name, true, Tag);
		BuildingScript B = G.AddComponent<BuildingScript>();
		B.GM = GM;
		B.OwnedBy = Owner;
		B.BuildingType = Type;
		B.Inside = Make(Name+"Inside", new Vector3(Interior,0,0)).transform;
		B.Outside = Make(Name+"Outside", G.transform.position + new Vector3(0,0,-3)).transform;
		float[] Angles = {0,20,-20};
		for (int i = 0; i < Gangsters; i++)
		{
			double A = Angles[i]*Math.PI/180;
			// Gangsters can be at most 3, the length of Angles. For i = 1, A is 20 degrees, giving
			// (Interior + 2.05, 0, 5.64). They stay inactive until EnterBuilding(true).
			GameObject Gangster = Solid(Name+"Gangster"+(i+1), new Vector3(Interior+6*(float)Math.Sin(A),0,6*(float)Math.Cos(A)), "EnemyGangster", false);
			Gangster.transform.rotation = Quaternion.LookRotation(B.Inside.position - Gangster.transform.position);
			Gangster.AddComponent<EnemyGangster>().Health = 2;
			B.EnemyGangsters.Add(Gangster);
		}
		return B;
	}

	public static void Build()
	{
		// Clearing the list and resetting Street first lets a second Build give the same objects
		// at the same places instead of adding to the old ones.
		GameObject.Scene.Clear();
		Street = 0;
		GameObject Manager = Make("GameManager", Vector3.zero);
		GM = Manager.AddComponent<GameManager>();
		GM.SM = Manager.AddComponent<SoundManager>();
		GM.SM.Source = Manager.AddComponent<AudioSource>();
		// Each AudioClip field of SoundManager gets a clip named after the field, so a played
		// sound prints that name.
		foreach(var F in typeof(SoundManager).GetFields())
		{
			if(F.FieldType==typeof(AudioClip)){F.SetValue(GM.SM, new AudioClip{name = F.Name});}
		}
		GM.SAVE = Manager.AddComponent<SaveScript>();
		GM.SAVE.GM = GM;
		GM.REM = Manager.AddComponent<RealEstateManager>();
		GM.REM.GM = GM;
		// Car i costs i*1000: CarBuyPrice_1 is 1000, CarBuyPrice_15 is 15000.
		for (int i = 1; i <= 15; i++){typeof(GameManager).GetField("CarBuyPrice_"+i).SetValue(GM, i*1000);}

		GameObject Player = Make("ThirdPersonController", Vector3.zero);
		PM = Player.AddComponent<PlayerManager>();
		Player.AddComponent<ThirdPersonCharacter>();
		Player.AddComponent<ThirdPersonUserControl>();
		Player.AddComponent<Animator>();
		Player.AddComponent<Rigidbody>();
		Collider Body = Player.AddComponent<Collider>();
		Body.size = new Vector3(1,2,1);
		Body.center = new Vector3(0,1,0);
		GM.PM = PM;
		GM.PlayerCharacter = Player;
		GM.PlayerGameObject = Player;
		PM.GM = GM;
		PM.Player_Health = 1;
		PM.Player_Stamina = 1;
		PM.PistolAmmo = 70;
		PM.RifleAmmo = 150;
		PM.ShotgunAmmo = 40;
		// Each weapon is an inactive child of the player, so its MuzzleFlash, though active
		// itself, stays inactive in the hierarchy until the weapon is shown. Each name must match
		// a PlayerManager field.
		foreach(string W in new[]{"Pistol1","Pistol2","Pistol3","Pistol4","Rifle1","Rifle2","Rifle3","Rifle4","Shotgun1","Shotgun2","Shotgun3","Shotgun4"})
		{
			GameObject Weapon = Make(W, Vector3.zero, false);
			Weapon.transform.parent = Player.transform;
			GameObject Flash = Make("MuzzleFlash", Vector3.zero);
			Flash.transform.parent = Weapon.transform;
			Flash.AddComponent<ParticleSystem>();
			typeof(PlayerManager).GetField(W).SetValue(PM, Weapon);
		}

		PM.AmmoInClipLabel = Label("AmmoInClipLabel");
		PM.AmmoInInventoryLabel = Label("AmmoInInventoryLabel");
		PM.healthLabel = Label("HealthLabel");
		PM.armorLabel = Label("ArmorLabel");
		PM.UIS = Make("StaminaBar", Vector3.zero).AddComponent<UISlider>();
		PM.SliderFG = Make("StaminaBarForeground", Vector3.zero).AddComponent<UISprite>();
		PM.SliderBG = Make("StaminaBarBackground", Vector3.zero).AddComponent<UISprite>();
		PM.UIjoy = Make("Joystick", Vector3.zero).AddComponent<UIJoystick>();
		PM.TargetCursor = Make("TargetCursor", new Vector3(-100,0,0));
		GM.MoneyLabel = Label("MoneyLabel");
		GM.TextLabel = Label("TextLabel", false);

		GameObject Pop = Make("PopMenu", Vector3.zero, false);
		GM.POPM = Pop.AddComponent<PopMenu>();
		GM.POPM.GM = GM;
		GM.POPM.Label = Label("PopMenuText");
		GM.POPM.NoLabel = Label("PopMenuNo");
		GM.POPM.YesLabel = Label("PopMenuYes");
		// As children of the inactive PopMenu, the three labels stay inactive in the hierarchy
		// until NewPopMenu activates it.
		foreach(UILabel L in new[]{GM.POPM.Label, GM.POPM.NoLabel, GM.POPM.YesLabel}){L.transform.parent = Pop.transform;}
		GM.WI = Make("WeaponsPanel", Vector3.zero, false).AddComponent<WeaponInformation>();
		GM.WI.GM = GM;
		GM.AI = Make("Arrow", Vector3.zero, false).AddComponent<ArrowIndicator>();
		GM.AI.GM = GM;
		GameObject Cam = Make("GameCamera", new Vector3(0,3,-5));
		GM.GameCamera = Cam.AddComponent<GameCameraScript>();
		Cam.AddComponent<Camera>();
		GM.WalkingControls = Make("WalkingControls", Vector3.zero);
		GM.CombatControls = Make("CombatControls", Vector3.zero, false);
		GM.MiniMap = Make("MiniMap", Vector3.zero);
		GM.MissionsMenu = Make("MissionsMenu", Vector3.zero, false);
		GM.EnterExitTexture = Make("EnterExitTexture", Vector3.zero).AddComponent<UITexture>();
		GM.EnterExitCombatModeTexture = Make("EnterExitCombatModeTexture", Vector3.zero).AddComponent<UITexture>();
		GM.ImpactEffects = new GameObject[9];
		// SpawnPooledImpactEffect indexes this array by effect type; only slots 1, 4, 6 and 8 hold
		// an object, the rest stay null.
		string[] Effects = {null,"ImpactWall",null,null,"Blood",null,"ImpactMetal",null,"ImpactWood"};
		for (int i = 0; i < Effects.Length; i++)
		{
			if(Effects[i]==null){continue;}
			GM.ImpactEffects[i] = Make(Effects[i], Vector3.zero, false);
			GM.ImpactEffects[i].AddComponent<ParticleSystem>();
		}

		// Targets 6 m around the player, 45 degrees apart clockwise from straight ahead.
		string[] Targets = {"Pedestrian","Police","AiCar","PlayerCar","Wall","Wood","Metal","Glass"};
		string[] Tags = {"AiPedestrian","Police","AiCar","PlayerCar","Untagged","Untagged","Untagged","Untagged"};
		for (int i = 0; i < Targets.Length; i++)
		{
			// For i = 2, A is 90 degrees and AiCar stands at (6, 0, 0); for i = 4, Wall stands at
			// (0, 0, -6).
			double A = i*Math.PI/4;
			GameObject T = Solid(Targets[i], new Vector3(6*(float)Math.Sin(A),0,6*(float)Math.Cos(A)), Tags[i]);
			// Pedestrian and AiCar get AiManager and Police gets AiEnemy, each with 10 health; the
			// other five targets have no health component.
			if(i==0 || i==2){T.AddComponent<AiManager>().Health = 10;}
			if(i==1){T.AddComponent<AiEnemy>().Health = 10;}
		}

		// With Street at 0 these zones fall at x = 3, 6, 9, 12 and 15; the steps go on, so
		// GarageEntrance is at 30 and GarageBuyCar_1 at 33.
		Trigger("Suitcase");
		Trigger("Suitcase");
		Trigger("PhoneBoothMissions");
		Trigger("StartMission_StealCar");
		Trigger("StartMission_Package");
		Building("StartMission_ShootoutRestaurant", "Untagged", 0, 0, 2000, 3);
		Building("StartMission_ShootoutBar", "Untagged", 0, 0, 3000, 2);
		// Only these two buildings count as real estate; the Apartment has owner 1, the player, so
		// RealEstateManager.CheckAllItems adds Income once per call.
		GM.REM.Items = new[]{Building("Warehouse", "Building", 2, 0, 1000, 3), Building("Apartment", "Building", 1, 0, 4000, 0)};
		Building("GarageEntrance", "Untagged", 0, 2, 5000, 0);
		for (int i = 1; i <= 15; i++){Trigger("GarageBuyCar_"+i);}
		Trigger("ExitBuildingArea");
		GM.PackageSpawnArray = new GameObject[3];
		for (int i = 0; i < 3; i++){GM.PackageSpawnArray[i] = Trigger("PackageSpot_"+(i+1), false, "PackageSpawnPoint");}
		GM.Packages = new GameObject[12];
		// Packages are inactive templates; StartMission_Package clones one, and the Instantiate
		// used here gives an active clone.
		for (int i = 0; i < 12; i++){GM.Packages[i] = Trigger("Package_"+(i+1), false);}
	}
}
