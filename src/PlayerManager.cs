/*
 * Drives the on-foot player each frame: stick and on-screen button input becomes movement,
 * rotation, animator flags and stamina, and in combat mode it also handles target lock, salvo
 * firing by raycast, clip reloads from per-class ammo pools and periodic enemy line-of-sight
 * checks. Trigger contacts pay out suitcases, start missions, pick up and deliver packages, open
 * garage buy prompts and enter or leave buildings, with CanEnterExitBuilding and its Update timer
 * acting as a cooldown. Weapons are numbered 1–12 in groups of four (pistol, rifle, shotgun), and
 * SwitchWeapon must run before firing because it sets MuzzleFlash. Shared state lives on GM, which
 * Start reads, so it must be assigned in the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;
 
public class PlayerManager : MonoBehaviour
{
	public GameManager GM;
	/// <summary>
	/// While true, Update skips Move entirely, so stick input cannot move the character during the
	/// car animation.
	/// </summary>
	[HideInInspector] public bool PlayingEnterExitCarAnimation;
	/// <summary>
	/// Cooldown flag for building, exit-area and garage-buy triggers; once cleared, Update counts
	/// EnterExitBuildingTimer and sets it back to true after 3 seconds.
	/// </summary>
	[HideInInspector] public bool CanEnterExitBuilding=true;
	/// <summary>
	/// Compared with the number of each GarageBuyCar trigger; the buy prompt is skipped for the car
	/// already owned.
	/// </summary>
	public int OwnedCar;
	[HideInInspector] public List<GameObject> PlayerCars = new List<GameObject> ();
	/// <summary>
	/// Skill values: Player_Health sets PlayerHealth in Start, Player_Stamina sets TotalStamina in
	/// SetPlayerVars, and Player_Aiming narrows bullet spread in FireWeapon.
	/// </summary>
	public int Player_SkillPoints;
	public int Player_Aiming;
	public int Player_Stamina;
	public int Player_Health;
	public int Player_Experience;
	public int Player_Level;
	public int PlayerMovementMode=1;
	public int PlayerHealth;
	/// <summary>
	/// Weapon number: 1–4 use PistolAmmo, 5–8 RifleAmmo, 9–12 ShotgunAmmo; the same grouping
	/// selects sounds, idle and walk animations.
	/// </summary>
	public int EquippedWeapon=1;
	public GameObject Pistol1;
	public GameObject Pistol2;
	public GameObject Pistol3;
	public GameObject Pistol4;
	public GameObject Rifle1;
	public GameObject Rifle2;
	public GameObject Rifle3;
	public GameObject Rifle4;
	public GameObject Shotgun1;
	public GameObject Shotgun2;
	public GameObject Shotgun3;
	public GameObject Shotgun4;
	/// <summary>
	/// Set by SwitchWeapon to the active weapon's MuzzleFlash child; Update plays its
	/// ParticleSystem on each shot.
	/// </summary>
	[HideInInspector] public GameObject MuzzleFlash;
	/// <summary>
	/// Left and right stick axes; nonzero left input cancels waypoint walking, the right stick
	/// decides camera follow, and ExitCombatMode zeroes all four.
	/// </summary>
	public float Lh;
	public float Lv;
	public float Rh;
	public float Rv;
	/// <summary>
	/// Weapon stats: WeaponClipSize caps a refill, WeaponAccuracy tightens spread, WeaponDelay is
	/// seconds between shots, TimesToShootPerSalvo is shots per fire press and BulletsPerShot is
	/// rays cast per shot.
	/// </summary>
	public int WeaponDamage=1;
	public int WeaponClipSize=7;
	public int WeaponAccuracy=1;
	public float WeaponDelay=0.2f;
	public int TimesToShootPerSalvo=1;
	public int BulletsPerShot=1;
	/// <summary>
	/// Per-class reserve ammo; reloads draw from these and SwitchWeapon returns the loaded clip to
	/// them.
	/// </summary>
	public int PistolAmmo=0;
	public int RifleAmmo=0;
	public int ShotgunAmmo=0;
	public int BodyArmor;
	public int AmmoInClip=7;
	public int WeaponPrice;
	/// <summary>
	/// Rounds currently loaded; decremented per shot, refilled when a reload completes.
	/// </summary>
	public int CurrentClipSize;
	/// <summary>
	/// Hidden by moving it to (-100,0,0) whenever the target lock is released.
	/// </summary>
	public GameObject TargetCursor;
	public float MoveSpeed=6;
	public int RayDistance=50;
	/// <summary>
	/// Building whose trigger was last entered; its EnemyGangsters list is read for target lock,
	/// visibility and kill bookkeeping.
	/// </summary>
	[HideInInspector] public BuildingScript CurrentBuilding;
	private float EnterExitBuildingTimer;
	public bool CombatMode;
	/// <summary>
	/// Sum of absolute move axes, adjusted by UpdateAnimator and LimitPlayerSpeed, then used as the
	/// multiplier on MoveSpeed in Move.
	/// </summary>
	[HideInInspector] public float JoystickSpeed;
	public ThirdPersonCharacter TPC;
	public ThirdPersonUserControl TPU;
	public UILabel AmmoInClipLabel;
	public UILabel AmmoInInventoryLabel;
	public UILabel healthLabel;
	public UILabel armorLabel;
	public UISlider UIS;
	/// <summary>
	/// True while running; Update raises the stamina bar alpha 0.05 per frame while set and lowers
	/// it otherwise.
	/// </summary>
	public bool FadeInStaminaBar;
	public float TotalStamina;
	/// <summary>
	/// Cleared on each shot attempt and set again by Update once WeaponDelay has passed.
	/// </summary>
	private bool WeaponReadyToFire=true;
	private Color SliderColor;
	public UISprite SliderFG;
	public UISprite SliderBG;
	public bool LockOnTarget;
	/// <summary>
	/// Index into CurrentBuilding.EnemyGangsters of the enemy the player turns toward while
	/// LockOnTarget is set.
	/// </summary>
	[HideInInspector] public int CurrentLockedEnemy;
	private float CheckEnemyInRange;
	/// <summary>
	/// Set by FireWeaponButton; stays set until the salvo count is reached or the clip runs empty.
	/// </summary>
	private bool FireWhenReady;
	private float WeaponDelayTimer;
	private float ReloadTimer;
	private int TimesFiredInSalvo;
	public bool Reloading;
	/// <summary>
	/// Blocks Move for the first second after entering or leaving a building.
	/// </summary>
	private bool BuildingWaitToMove;
	private float ResetCameraToBackTimer;
	private int SkipTargetLockFrame;
	/// <summary>
	/// EnteredMissionArea debounces mission-start triggers; Update clears it after 2 seconds
	/// through GetMissionTimer.
	/// </summary>
	private float GetMissionTimer;
	private bool EnteredMissionArea;
	private float StaminaUsed;
	/// <summary>
	/// Seconds of running left; running drains it by one per second, standing or walking refills it
	/// by one per second, capped at TotalStamina.
	/// </summary>
	private float Stamina;
	/// <summary>
	/// Set when Stamina reaches zero; blocks running until Stamina climbs above 5.
	/// </summary>
	public bool PlayerTired;
 
	/// <summary>
	/// Set by FireWeapon when the last gangster dies; Update waits 2 seconds on ShootoutFinishTimer
	/// before leaving combat.
	/// </summary>
	private bool FinishShootoutMission;
	private float ShootoutFinishTimer;
 
	/// <summary>
	/// Counts toward the 2 second interval at which Update calls GM.REM.CheckAllItems.
	/// </summary>
	public float CheckEstateTimer;
	public bool CameraResetToBackposition;
	private Color StaminaBarColor;
	/// <summary>
	/// Held states of the on-screen move and turn buttons, set by the paired Down/Up handlers and
	/// read by Move.
	/// </summary>
	private bool O_MoveForward;
	private bool O_MoveBackwards;
	private bool O_RotateLeft;
	private bool O_RotateRight;
 
	/// <summary>
	/// When true, Move takes its whole input from UIjoy and skips turning to face the move
	/// direction.
	/// </summary>
	public bool UseJoystick;
	public UIJoystick UIjoy;				// A reference to the joystick in the grap scene
 
	void Start () 
	{
		// Update reads TPU and UpdateAnimator reads TPC on every frame, so these lookups must
		// succeed before the first Update.
		TPC = GM.PlayerCharacter.GetComponent<ThirdPersonCharacter>();
		TPU = GM.PlayerCharacter.GetComponent<ThirdPersonUserControl>();
		// Example: Player_Health 3 gives 95 + 15 = 110 health.
		PlayerHealth = 95 + (Player_Health*5);
	}
 
	/// <summary>
	/// Must run before stamina is used, because UpdateAnimator divides Stamina by TotalStamina; for
	/// example Player_Stamina 4 gives 40 seconds of running.
	/// </summary>
	public void SetPlayerVars()
	{
		TotalStamina = Player_Stamina*10;
		Stamina = TotalStamina;
	}
 
	void Update () 
	{
		// Delays the end of a shootout by 2 seconds after the last kill, then restores walking
		// controls and drops out of combat.
		if(FinishShootoutMission)
		{
			ShootoutFinishTimer+=Time.deltaTime;
			if(ShootoutFinishTimer>2)
			{
				ShootoutFinishTimer=0;
				FinishShootoutMission=false;
				GM.WalkingControls.SetActive(true);
				ExitCombatMode();
				Debug.Log("All Gangsters defeated");
				if(GM.HasMission)
				{
					if(GM.CurrentMissionType==3)
					{
						GM.FinishMission();
						// The building changes owner only for a takeover started from a Building
						// trigger, which sets GM.BuildingTakeOver.
						if(GM.BuildingTakeOver)
						{
							CurrentBuilding.ChangeOwner(1); // 1 = Player
							GM.BuildingTakeOver=false;
						}
					}
				}
				GM.SetAnimations();
			}
		}
		CheckEstateTimer+=Time.deltaTime;
		if(CheckEstateTimer>2)
		{
			CheckEstateTimer=0;
			GM.REM.CheckAllItems();
		}
		// At 0.05 alpha per frame the bar goes from invisible to fully opaque, or back, in 20
		// frames; the alpha is clamped to the range 0 to 1.
		if(FadeInStaminaBar)
		{
			StaminaBarColor = SliderFG.color;
			StaminaBarColor.a+=0.05f;
			if(StaminaBarColor.a>1)
			{
				StaminaBarColor.a=1;
			}
			SliderFG.color=StaminaBarColor;
			SliderBG.color=StaminaBarColor;
		}else if(StaminaBarColor.a>=0)
		{
			StaminaBarColor = SliderFG.color;
			StaminaBarColor.a-=0.05f;
			if(StaminaBarColor.a<0)
			{
				StaminaBarColor.a=0;
			}
			SliderFG.color = StaminaBarColor;
			SliderBG.color = StaminaBarColor;
		}
		// Being tired ends only once Stamina has refilled past 5 seconds' worth.
		if(PlayerTired){if(Stamina>5){PlayerTired=false;}}
 
		// Clearing the flag after 2 seconds lets a mission-start trigger work again.
		if(EnteredMissionArea)
		{
			GetMissionTimer+=Time.deltaTime;
			if(GetMissionTimer>2)
			{
				GetMissionTimer=0;
				EnteredMissionArea=false;
			}
		}
 
		// After 1 second the player may move again; after 3 seconds building and garage triggers
		// respond again.
		if(!CanEnterExitBuilding)
		{
 
			EnterExitBuildingTimer+= Time.deltaTime;
			if(EnterExitBuildingTimer>1)
			{
				BuildingWaitToMove=false;
			}
			if(EnterExitBuildingTimer>3)
			{
				EnterExitBuildingTimer=0;
				CanEnterExitBuilding=true;
			}
		}
 
		if(TPU.WalkingWaypoints)
		{
 		
			// Any left-stick input stops automatic waypoint walking, clears the remaining
			// waypoints and puts the camera back on the player.
			if(Lh!=0 || Lv !=0)
			{
				TPU.WalkingWaypoints=false;
				TPU.PlayerWaypoints.Clear();	
				GM.SetCamera(1);
				GM.GameCamera.FollowPlayer=true;
				GM.GameCamera.playerCar = transform;
				GM.GameCamera.playerRigid = GetComponent<Rigidbody>();
 
			}
		}
 
		if(!PlayingEnterExitCarAnimation && !TPU.WalkingWaypoints && !BuildingWaitToMove)
		{
			if(!GM.Paused)
			{
				// Squaring while keeping the sign gives finer control near the centre: 0.5 becomes
				// 0.25 and -0.5 becomes -0.25. Move then replaces the vertical part with the
				// button state or the joystick.
				float LeftHorizontal = Mathf.Sign(Lh)*(Lh * Lh);
				float LeftVertical = Mathf.Sign(Lv)*(Lv * Lv);
				Move(new Vector2(LeftHorizontal,Mathf.Abs(LeftVertical)));	
			}
		}
 
		if(GM.PM.CombatMode)
		{
			healthLabel.text = "" + PlayerHealth;
			armorLabel.text = "" + BodyArmor;
			// While locked inside a building, the player turns toward the enemy at a rate of 4
			// times deltaTime, and only yaw is kept.
			if(LockOnTarget && GM.IsInsideBuilding)
			{
				Quaternion newRotation = Quaternion.LookRotation(
					CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].transform.position - transform.position);
					// No rotation on X and Z axe
				newRotation.z=0;
				newRotation.x=0;
				transform.rotation = Quaternion.Slerp(transform.rotation,newRotation,Time.deltaTime*4);
 
				Vector3 Pos3d = CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].transform.position;
				// The cursor sits 1.5 units above the enemy's feet, converted from screen pixels
				// to a centre-origin position: screen point (1000,600) on a 1920x1080 screen
				// becomes (40,60).
				Vector3 ScreenPos = GM.GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(Pos3d.x, Pos3d.y + 1.5f, Pos3d.z));
				TargetCursor.transform.localPosition = new Vector3(ScreenPos.x - (Screen.width / 2), ScreenPos.y - (Screen.height / 2), 0);
			}
 
			// Each ready pass fires one shot of the salvo. With 3 shots per salvo and WeaponDelay
			// 0.2, shots go out about 0.2 seconds apart, and the pass after the third resets the
			// count and clears FireWhenReady.
			if(FireWhenReady && WeaponReadyToFire && !Reloading)
			{
				if(TimesFiredInSalvo<TimesToShootPerSalvo)
				{
					// Cleared before the clip check, so even an empty attempt waits WeaponDelay.
					WeaponReadyToFire=false;
 
					if(CurrentClipSize>0)
					{
						CurrentClipSize--;
						TimesFiredInSalvo++;
						// A shot with several bullets consumes one round from the clip but casts
						// BulletsPerShot rays.
						for (int i = 0; i < BulletsPerShot; i++) 
						{
							FireWeapon();
						}
						MuzzleFlash.GetComponent<ParticleSystem>().Play();
						if(EquippedWeapon==1){GM.SM.PlayPistolSound();}
						if(EquippedWeapon==2){GM.SM.PlayPistolSound();}
						if(EquippedWeapon==3){GM.SM.PlayMagnumPistol();}
						if(EquippedWeapon==4){GM.SM.PlayMagnumPistol();}
						if(EquippedWeapon==5){GM.SM.PlayM1Carbine();}
						if(EquippedWeapon==6){GM.SM.PlayTommyGunSound();}
						if(EquippedWeapon==7){GM.SM.PlayTommyGunSound();}
						if(EquippedWeapon==8){GM.SM.PlayTommyGunSound();}
						if(EquippedWeapon==9){GM.SM.PlayShotgunSound();}
						if(EquippedWeapon==10){GM.SM.PlayShotgunSound();}
						if(EquippedWeapon==11){GM.SM.PlayShotgunSound();}
						if(EquippedWeapon==12){GM.SM.PlayShotgunSound();}
 
						AmmoInClipLabel.text = ""+CurrentClipSize;
					}
					// An empty clip starts a reload and ends the salvo.
					if(CurrentClipSize<=0)
					{
						Reloading=true;
						FireWhenReady=false;
						TimesFiredInSalvo=0;
						AmmoInClipLabel.text = "0";
					}
				}else
				{
					TimesFiredInSalvo=0;
					FireWhenReady=false;
				}
			}
 
			if(Reloading)
			{
				AmmoInClipLabel.text = "-";
				// ReloadTimer is zero only on the first reload frame, so the sound plays once
				// per reload.
				if(ReloadTimer==0){GM.SM.PlayReloading();}
				ReloadTimer+=Time.deltaTime;
				// After one second the clip is refilled from the weapon class's pool: a pistol
				// with clip size 7 and PistolAmmo 5 loads 5 and leaves 0. In the tutorial the pool
				// is not reduced.
				if(ReloadTimer>1)
				{
					ReloadTimer=0;
					Reloading=false;
 
					if(EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4)
					{
						if(PistolAmmo>=WeaponClipSize)
						{
							CurrentClipSize = WeaponClipSize;
						}else
						{
							CurrentClipSize = PistolAmmo;
						}
						if(!GM.Tutorial)
						{
							PistolAmmo-=CurrentClipSize;
						}
						AmmoInInventoryLabel.text = ""+PistolAmmo;
					}
					if(EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8)
					{
						if(RifleAmmo>=WeaponClipSize)
						{
							CurrentClipSize = WeaponClipSize;
						}else
						{
							CurrentClipSize = RifleAmmo;
						}
						if(!GM.Tutorial)
						{
							RifleAmmo-=CurrentClipSize;
						}
						AmmoInInventoryLabel.text = ""+RifleAmmo;
					}
					if(EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12)
					{
						if(ShotgunAmmo>=WeaponClipSize)
						{
							CurrentClipSize = WeaponClipSize;
						}else
						{
							CurrentClipSize = ShotgunAmmo;
						}
						if(!GM.Tutorial)
						{
							ShotgunAmmo-=CurrentClipSize;
						}
						AmmoInInventoryLabel.text = ""+ShotgunAmmo;
					}
					AmmoInClipLabel.text = ""+CurrentClipSize;
					// Saves the game after each completed reload.
					GM.SAVE.SaveGame(false);
 
				}
 
				// Checked on every reload frame, including the one that refills: with both pool
				// and clip at zero the reload is cancelled and the out-of-ammo prompt opens.
				if(EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4)
				{
					if(PistolAmmo<=0 && CurrentClipSize<=0)
					{
						Reloading=false;
						ReloadTimer=0;
						GM.POPM.NewPopMenu(2,false,4,"You ran out of ammo!\nWould you like to switch weapons or buy ammo?",null,false,"No","yes");
					}
				}
 
				if(EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8)
				{
					if(RifleAmmo<=0 && CurrentClipSize<=0)
					{
						Reloading=false;
						ReloadTimer=0;
						GM.POPM.NewPopMenu(2,false,4,"You ran out of ammo!\nWould you like to switch weapons or buy ammo?",null,false,"No","yes");
					}
				}
 
				if(EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12)
				{
					if(ShotgunAmmo<=0 && CurrentClipSize<=0)
					{
						Reloading=false;
						ReloadTimer=0;
						GM.POPM.NewPopMenu(2,false,4,"You ran out of ammo!\nWould you like to switch weapons or buy ammo?",null,false,"No","yes");
					}
				}
			}
 
			// Re-arms the weapon once more than WeaponDelay seconds have passed since the last
			// shot attempt.
			if(!WeaponReadyToFire)
			{
				WeaponDelayTimer+=Time.deltaTime;
				if(WeaponDelayTimer>WeaponDelay)
				{
					WeaponDelayTimer=0;
					WeaponReadyToFire=true;
				}
			}
 
			// Enemy line-of-sight is refreshed once per second rather than every frame.
			CheckEnemyInRange += Time.deltaTime;
			if(CheckEnemyInRange>1)
			{
				CheckEnemyInRange=0;
				CheckEnemyVisibility();
			}
		}
	}
 
	/// <summary>
	/// Paired Down/Up handlers for the on-screen buttons; each only sets a held flag that Move
	/// reads on the next frame.
	/// </summary>
	public void NewWalkBackwardDown()
	{
		O_MoveBackwards=true;
	}
 
	public void NewWalkBackwardUp()
	{
		O_MoveBackwards=false;
	}
 
	public void NewWalkForwardDown()
	{
		O_MoveForward=true;
	}
 
	public void NewWalkForwardUp()
	{
		O_MoveForward=false;
	}
 
	public void NewTurnLeftDown()
	{
		O_RotateLeft=true;
	}
	public void NewTurnLeftUp()
	{
		O_RotateLeft=false;
	}
 
	public void NewTurnRightDown()
	{
		O_RotateRight=true;
	}
	public void NewTurnRightUp()
	{
		O_RotateRight=false;
	}
 
	/// <summary>
	/// Snaps the character to a fixed height while keeping its x and z.
	/// </summary>
	public void SetCorrectYPosition()
	{
		transform.position = new Vector3(transform.position.x,0.11f,transform.position.z);
	}
	/// <summary>
	/// Resets stick axes, salvo and reload state so nothing carries into walking mode;
	/// SwitchWeapon(0) only hides every weapon model and leaves ammo untouched.
	/// </summary>
	public void ExitCombatMode()
	{
		if(GM.IsInsideBuilding)
		{
			GM.SetCamera(1); // 1 = Follow Camera Third Person
		}else
		{
			GM.SetCamera(1); //1 = Follow Camera Third Person
		}
		CombatMode=false;
		Reloading=false;
		Lh=0;
		Lv=0;
		Rh=0;
		Rv=0;
		TimesFiredInSalvo=0;
		FireWhenReady=false;
 
		SwitchWeapon(0);
 
		if(!GM.IsInsideBuilding)
		{
			GM.MiniMap.SetActive(true);
		}
	}
 
	/// <summary>
	/// Reloading is set so the first combat frames load a clip before shooting; EquipWeapon then
	/// shows the model and sets MuzzleFlash.
	/// </summary>
	public void EnterCombatMode()
	{
		GM.SetCamera(4); // 4 is Combat Camera
		CombatMode=true;
 
		Reloading=true;
		EquipWeapon();
		GM.MiniMap.SetActive(false);
	}
 
	public void EquipWeapon()
	{
		GM.SM.PlayEquipWeapon();
		SwitchWeapon(EquippedWeapon);
	}
 
	public void FireWeapon()
	{
		// Rays start 1.25 units above the player's feet.
		Vector3 PlayerPos = transform.position;
		PlayerPos.y+=1.25f;
		// Spread: a random point in the unit circle forms the sideways part and 8 + Player_Aiming
		// + WeaponAccuracy forms the forward part. With aiming 2 and accuracy 1 the forward part
		// is 11, so the ray strays at most about 5.2 degrees from straight ahead.
		Vector3 Spread = Random.insideUnitCircle * 1f;
		Spread.z = 8 + Player_Aiming + WeaponAccuracy;
		Spread = transform.TransformDirection(Spread.normalized);
		Ray ray = new Ray(PlayerPos, Spread);
		RaycastHit hitInfo;
 
		if (Physics.Raycast(ray, out hitInfo,RayDistance)) 
		{
			if(hitInfo.transform.tag=="EnemyGangster")
			{
				GM.SM.PlayBodyHit();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,4); // type 4 is blood
				EnemyGangster EnemyGang = hitInfo.transform.gameObject.GetComponent<EnemyGangster>();
				// The kill is detected before damage is applied, from health minus damage; the
				// Dead check keeps one enemy from being counted twice.
				if(EnemyGang.Health-WeaponDamage<=0 && !EnemyGang.Dead)
				{ // enemy dies, remove him from the list
					LockOnTarget=false;
					TargetCursor.transform.position = new Vector3(-100,0,0);
					GM.GangstersToKill--;
					// Removes the killed gangster from the building's list by matching
					// GangsterIndex instead of by reference.
					for (int i = 0; i < CurrentBuilding.EnemyGangsters.Count; i++) 
					{
						if(CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().GangsterIndex==EnemyGang.GangsterIndex)
						{
							CurrentBuilding.EnemyGangsters.RemoveAt(i);
						}
					}
					// The final kill only triggers the shootout end and a +30XP label; each
					// earlier kill pays $10 and saves.
					if(GM.GangstersToKill<=0)
					{ // All gangsters are dead, enable walking controls
						FinishShootoutMission=true;
						GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"+30XP",false,false);
					}else
					{
						GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$10",true,false);
						GM.Money+=10;
						GM.UpdateMoneyLabel();
						GM.SAVE.SaveGame(false);
					}
				}
 
				EnemyGang.Damage(WeaponDamage);
			}
			else if(hitInfo.transform.tag=="AiPedestrian")
			{
				GM.SM.PlayBodyHit();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,4); // type 4 is blood
				AiManager AI = hitInfo.transform.GetComponent<AiManager>();
				AI.Damage(WeaponDamage);
				GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$1",true,false);
				GM.Money+=1;
				GM.UpdateMoneyLabel();
				GM.SAVE.SaveGame(false);
			}
 
			else if(hitInfo.transform.tag=="Police")
			{
				GM.SM.PlayBodyHit();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,4); // type 4 is blood
				AiEnemy EnemyPolice = hitInfo.transform.GetComponent<AiEnemy>();
				EnemyPolice.Damage(WeaponDamage);
				GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$5",true,false);
				GM.Money+=5;
				GM.UpdateMoneyLabel();
				GM.SAVE.SaveGame(false);
			}
			else if(hitInfo.transform.tag=="AiCar")
			{
				GM.SM.PlayBulletImpactMetal();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,6); // type 6 is car hit
				AiManager AI = hitInfo.transform.GetComponent<AiManager>();
				AI.Damage(WeaponDamage);
			}
			else if(hitInfo.transform.tag=="PlayerCar")
			{
				GM.SM.PlayBulletImpactMetal();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,6); // type 6 is car hit
			}
			else if(hitInfo.transform.name=="Wall")
			{
				GM.SM.PlayBulletImpactConcrete();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,1); // type 1 is wall
			}
			else if(hitInfo.transform.name=="Wood")
			{
				GM.SM.PlayBulletImpactConcrete();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,8); // type 8 is wooden box
			}
			else if(hitInfo.transform.name=="Metal")
			{
				GM.SM.PlayBulletImpactMetal();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,6); // type 6 is metal box
			}
			else if(hitInfo.transform.name=="Glass")
			{
				GM.SM.PlayBulletImpactGlass();
				GM.SpawnPooledImpactEffect(hitInfo.point,PlayerPos,6); // type 6 is glass
			}
		}
	}
 
	/// <summary>
	/// The click sound plays even when the press is ignored during a reload.
	/// </summary>
	public void FireWeaponButton()
	{
		GM.SM.PlayClick();
		if(!Reloading)
		{
			FireWhenReady=true;}
	}
 
	/// <summary>
	/// Casts a ray from each gangster's eye height along its facing, limited by RayDistance.
	/// CanSeePlayer becomes true only when the first thing hit is named ThirdPersonController; when
	/// the ray hits nothing the flag keeps its old value, and null entries are skipped.
	/// </summary>
	public void CheckEnemyVisibility()
	{
		if(GM.IsInsideBuilding)
		{
			// Can the enemy see the player ?
			for (int i = 0; i < CurrentBuilding.EnemyGangsters.Count; i++) 
			{
				if(CurrentBuilding.EnemyGangsters[i]!=null)
				{
					Vector3 EnemyPos = CurrentBuilding.EnemyGangsters[i].transform.position;
					EnemyPos.y+=1.5f;
					Vector3 Forward = CurrentBuilding.EnemyGangsters[i].transform.TransformDirection(Vector3.forward) * (RayDistance);
					RaycastHit hitInfo;
					Ray ray = new Ray(EnemyPos, Forward);
					if (Physics.Raycast(ray, out hitInfo, RayDistance)) 
					{
						if(hitInfo.transform.name=="ThirdPersonController")
						{
							CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer = true;
						}else
						{
							CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer = false;
						}
					}
				}
			}
		}
	}
 
	/// <summary>
	/// Releases both turn buttons.
	/// </summary>
	public void StopRotation()
	{
		O_RotateLeft=false;
		O_RotateRight=false;	
	}
 
	/// <summary>
	/// Builds the final move vector, sets JoystickSpeed and animator state, turns the player and
	/// finds or drops a combat target lock, then translates along the local axes.
	/// </summary>
	public void Move(Vector2 move)
	{
		if (O_MoveForward){move = new Vector2(move.x,1);}
		// Backward wins when both buttons are held, because it is applied second.
		if (O_MoveBackwards){move = new Vector2(move.x,-1);}
		if(!O_MoveForward && !O_MoveBackwards)
		{
			move = new Vector2(move.x,0);
		}
		if (UseJoystick)
		{
			move = new Vector2(UIjoy.position.x, UIjoy.position.y);	// <---- MOBILE ONLY !!!!!!
		}
 
		float JoyStickLeftAxeHorizontal = 0;
		float JoyStickLeftAxeVertical = 0;
 
		if(move.x!=0){JoyStickLeftAxeHorizontal = Mathf.Abs(move.x);}
		if(move.y!=0){JoyStickLeftAxeVertical = Mathf.Abs(move.y);}
 
		// Example: move (0.6,-0.8) gives JoystickSpeed 1.4 before UpdateAnimator adjusts it.
		JoystickSpeed = Mathf.Abs(JoyStickLeftAxeHorizontal+JoyStickLeftAxeVertical);
 
		UpdateAnimator(move);
 
		// Dividing x by 8 weakens sideways input when picking a facing: (0.25,1) becomes
		// (0.03125,0,1), so the player faces almost straight along the camera.
		Vector3 TargetVelocity = new Vector3(move.x / 8, 0, move.y);
		if(GM.PM.CombatMode)
		{
			TargetVelocity = GM.GameCamera.transform.rotation * transform.up;
		}else
		{
			TargetVelocity = GM.GameCamera.transform.rotation * TargetVelocity;
		}
 
		if(O_RotateLeft)
		{
			// Button turning runs at 100 degrees per second.
			transform.Rotate(0,-100*Time.deltaTime,0);
		}
		if(O_RotateRight)
		{
			transform.Rotate(0,100*Time.deltaTime,0);
		}
 
		if(!UseJoystick)
		{
			// Outside combat the player snaps to face the camera-relative move direction, keeping
			// only yaw.
			if(!CombatMode && TargetVelocity != Vector3.zero && !LockOnTarget)
			{
				Quaternion newRotation = Quaternion.LookRotation(TargetVelocity);
 
				// No rotation on X and Z axe
				newRotation.z=0;
				newRotation.x=0;
				transform.rotation = newRotation;	
			}
		}
 
		if(GM.PM.CombatMode)
		{
			// Turning by hand cancels any lock; with no turn input the code searches for a new
			// target.
			if(O_RotateLeft || O_RotateRight)
			{
				LockOnTarget = false;
				TargetCursor.transform.position = new Vector3(-100,0,0);
			}else
			{ // No rotaton input, look for enemies
				SkipTargetLockFrame+=1;
				// The counter resets once it passes 5, so a search runs on every sixth call; it
				// locks the first visible gangster within 50 degrees of the current facing.
				if(SkipTargetLockFrame>5)
				{ // Get new enemies only every 5 frames
					SkipTargetLockFrame = 0;
					if(GM.IsInsideBuilding)
					{
						for (int i = 0; i < CurrentBuilding.EnemyGangsters.Count; i++) 
						{
							if(CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer)
							{ // Is he de player ?
								Quaternion newRotation = Quaternion.LookRotation(
									CurrentBuilding.EnemyGangsters[i].transform.position - transform.position);
								// No rotation on X and Z axe
								newRotation.z=0;
								newRotation.x=0;
								if(Quaternion.Angle(transform.rotation,newRotation)<50)
								{ // lock on closest enemy
									CurrentLockedEnemy = i;
									LockOnTarget=true;
									break;
								}
							}
						}
					}
				}
 
				if(GM.IsInsideBuilding)
				{
					// Drops the lock once the locked enemy no longer sees the player.
					if(CurrentLockedEnemy < CurrentBuilding.EnemyGangsters.Count)
					{
						if(CurrentBuilding.EnemyGangsters[CurrentLockedEnemy]!=null)
						{ // Is the current locked on target still in sight ?
							if(!CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].GetComponent<EnemyGangster>().CanSeePlayer)
							{ // enemy not visible remove target lock
								LockOnTarget=false;
								TargetCursor.transform.position = new Vector3(-100,0,0);
							}
						}
					}
				}
			}
		}
 
		if(!GM.PM.CombatMode)
		{
			// Movement is in local space: MoveSpeed 6 with JoystickSpeed 0.7 and move y 1 gives
			// 4.2 units per second forward.
			transform.Translate(new Vector3(move.x,0,move.y) * (MoveSpeed*JoystickSpeed) * Time.deltaTime);
		}else
		{
			transform.Translate(new Vector3(move.x,0,move.y) * (MoveSpeed*JoystickSpeed) * Time.deltaTime);
		}
		 
		// The camera follows only when both right-stick axes are nonzero; otherwise, outside
		// combat, the camera is flagged to return behind the player.
		if(Rh!=0 && Rv !=0)
		{
			ResetCameraToBackTimer=0;
			GM.GameCamera.FollowPlayer=true;
		}else
		{
			if(!GM.PM.CombatMode)
			{
				CameraResetToBackposition=true;
			}
		}
	}
 
	/// <summary>
	/// Outside combat, or with weapon 0, the plain idle is used and the combat controls are hidden.
	/// Callers clear the other flags first with TurnOffAllAnimations.
	/// </summary>
	public void SetIdle()
	{
		if(GM.PM.CombatMode && (EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4))
		{
			TPC.m_Animator.SetBool("PistolIdle",true);
			GM.CombatControls.SetActive(true);
		}else
		if(GM.PM.CombatMode && (EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8))
		{
			TPC.m_Animator.SetBool("RifleIdle",true);
			GM.CombatControls.SetActive(true);
		}else
		if(GM.PM.CombatMode && (EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12))
		{
			TPC.m_Animator.SetBool("RifleIdle",true);
			GM.CombatControls.SetActive(true);
		}else
		{
			TPC.m_Animator.SetBool("Idle",true);
			GM.CombatControls.SetActive(false);
		}
	}
 
	/// <summary>
	/// Takes a Vector2 through implicit conversion, so z is 0. Any nonzero speed is raised to at
	/// least 0.25, every animator flag is cleared and then one flag is set.
	/// </summary>
	void UpdateAnimator(Vector3 move)
	{
			if(JoystickSpeed!=0 && JoystickSpeed<0.25){JoystickSpeed=0.25f;}
			TurnOffAllAnimations();
			bool Run=false;
			if(!GM.PM.CombatMode)
			{
				if(JoystickSpeed==0)
				{
					SetIdle();
					TPC.m_Animator.speed=1;
 
					Stamina+=Time.deltaTime;	
					if(Stamina>=TotalStamina){Stamina=TotalStamina;}
					UIS.value = Stamina/TotalStamina;
					FadeInStaminaBar=false;
				}else
				{
					if(!GM.IsInsideBuilding && !PlayerTired)
					{
						// Running needs summed input above 0.8, the player outdoors and not tired;
						// holding the forward button gives exactly 1.0, so it runs.
						if(JoystickSpeed>0.8f)
						{
							if(move.y>0 || move.y<0 || move.x>0 || move.x<0)
							{// Player run
								TPC.m_Animator.SetBool("Run",true);
								TPC.m_Animator.speed=1;
 
								Stamina-=Time.deltaTime;
								if(Stamina<=0 && !PlayerTired){GM.SM.PlayLowEnergy();PlayerTired=true;}
 
								UIS.value = Stamina/TotalStamina;
								FadeInStaminaBar=true;
								Run=true;
							}
						}
					}
					if(!Run)
					{
						// Walking caps JoystickSpeed through LimitPlayerSpeed(0.7) and refills
						// stamina like standing still.
						if(move.y>0 || move.y<0 || move.x>0 || move.x<0)
						{
							TPC.m_Animator.SetBool("Walk",true);	
							LimitPlayerSpeed(0.7f);
							Stamina+=Time.deltaTime;	
							if(Stamina>=TotalStamina){Stamina=TotalStamina;}
							UIS.value = Stamina/TotalStamina;
							FadeInStaminaBar=false;	
						}
					}
				}
			}else
			{
 
				if(JoystickSpeed==0)
				{
					SetIdle();
					TPC.m_Animator.speed=1;
				}else
				if(move.x>0 && move.y<0.3f && move.y>-0.3f)
				{
					if(GM.PM.CombatMode && (EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4))
					{
						TPC.m_Animator.SetBool("PistolStrafeLeft",true);	
						LimitPlayerSpeed(3);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8))
					{
						TPC.m_Animator.SetBool("RifleStrafeLeft",true);
						LimitPlayerSpeed(3);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12))
					{
						TPC.m_Animator.SetBool("RifleStrafeLeft",true);
						LimitPlayerSpeed(3);
					}
					// Resets animator speed to 1 after LimitPlayerSpeed, so in the strafe and
					// forward branches only the movement speed is reduced.
					TPC.m_Animator.speed=1;
				}else
				if(move.x<0 && move.y<0.3f && move.y>-0.3f)
				{
					if(GM.PM.CombatMode && (EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4))
					{
						TPC.m_Animator.SetBool("PistolStrafeRight",true);	
						LimitPlayerSpeed(3);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8))
					{
						TPC.m_Animator.SetBool("RifleStrafeRight",true);
						LimitPlayerSpeed(3);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12))
					{
						TPC.m_Animator.SetBool("RifleStrafeRight",true);
						LimitPlayerSpeed(3);
					}
					TPC.m_Animator.speed=1;
				}else
				if(move.y>0)
				{
					if(GM.PM.CombatMode && (EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4))
					{
						TPC.m_Animator.SetBool("PistolWalk",true);	
						LimitPlayerSpeed(3);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8))
					{
						TPC.m_Animator.SetBool("RifleWalk",true);	
						LimitPlayerSpeed(3);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12))
					{
						TPC.m_Animator.SetBool("RifleWalk",true);	
						LimitPlayerSpeed(3);
					}
					TPC.m_Animator.speed=1;
				}else
				if(move.y<0)
				{
					if(GM.PM.CombatMode && (EquippedWeapon==1 || EquippedWeapon==2 || EquippedWeapon==3 || EquippedWeapon==4))
					{
						TPC.m_Animator.SetBool("PistolWalkBackwards",true);		
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==5 || EquippedWeapon==6 || EquippedWeapon==7 || EquippedWeapon==8))
					{
						TPC.m_Animator.SetBool("RifleWalkBackwards",true);
					}else
					if(GM.PM.CombatMode && (EquippedWeapon==9 || EquippedWeapon==10 || EquippedWeapon==11 || EquippedWeapon==12))
					{
						TPC.m_Animator.SetBool("RifleWalkBackwards",true);
					}
					// Backward walking keeps the animator speed set by LimitPlayerSpeed.
					LimitPlayerSpeed(0.7f);
				}
			}
	}
 
	/// <summary>
	/// Scales JoystickSpeed by 0.7 and then caps it at Speed. Input 1.0 with cap 0.7 gives 0.7 and
	/// an animator speed of 0.9; input 1.4 with cap 3 gives 0.98.
	/// </summary>
	void LimitPlayerSpeed(float Speed)
	{
		JoystickSpeed*=0.7f;
		if(JoystickSpeed>Speed)
		{
			JoystickSpeed = Speed;
		}
		if(Speed>0)
		{
			TPC.m_Animator.speed=JoystickSpeed+0.2f;
		}
	}
 
	/// <summary>
	/// Starts the 3 second trigger cooldown and the 1 second move block; type 2 buildings also show
	/// an advertisement, hide the enter texture and switch to camera 3.
	/// </summary>
	public void AcceptEnterBuilding()
	{
		if(CurrentBuilding.BuildingType==2){StartCoroutine(GM.ShowAdvertisement(true));GM.EnterExitTexture.transform.gameObject.SetActive(false);GM.SetCamera(3);}
		CurrentBuilding.EnterBuilding(false);
		GM.IsInsideBuilding = true;
		BuildingWaitToMove = true;
		CanEnterExitBuilding=false;
		GM.EnterExitCombatModeTexture.gameObject.SetActive(false);	
 
	}
 
 
	void OnCollisionEnter(Collision other)
	{
 
	}
	/// <summary>
	/// Each check is a separate if, so one collider is tested against every name and tag below, not
	/// only the first match.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		// Suitcases pay $25, save the game and are destroyed so they pay only once.
		if(other.name=="Suitcase")
		{
			GM.SM.PlayEarnedMoney();
			GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position,"$25",true,false);
			GM.Money+=25;
			GM.UpdateMoneyLabel();
			GM.SAVE.SaveGame(false);
			Destroy(other.gameObject);
		}
		if(other.name=="PhoneBoothMissions")
		{
			if(!CombatMode)
			{
				TurnOffAllAnimations();
				SetIdle();
				GM.ShowMissionsMenu();
			}
		}
		if(other.name=="GarageEntrance")
		{
			// Garage entry needs the cooldown clear, no combat and no tutorial.
			if(CanEnterExitBuilding && !CombatMode)
				if(!GM.Tutorial)
				{
					CurrentBuilding = other.GetComponent<BuildingScript>();
					GM.POPM.NewPopMenu(2,false,10,"Do you want to enter the garage?\nIn the garage you can view all the cars.\nIf you buy a new car it will replace your current car." ,null,false,string.Empty,string.Empty);
				}
		}
 
		if(other.tag=="Building")
		{
			if(CanEnterExitBuilding && !GM.HasMission && !CombatMode)
			{
				if(!GM.Tutorial)
				{
					CurrentBuilding = other.GetComponent<BuildingScript>();
					// A building the player does not own (1 = Player) starts a takeover shootout;
					// an owned one is entered at once.
					if(CurrentBuilding.OwnedBy!=1)
					{
						GM.BuildingTakeOver = true;
						GM.StartMission_Shootout();
					}else
					{
						AcceptEnterBuilding();
					}
				}
			}
		}
		if(other.name=="ExitBuildingArea")
		{
			if(CanEnterExitBuilding && !GM.HasMission)
			{
				ExitCurrentBuilding();
			}
		}
 
		///// Mission Areas
		if(other.name=="StartMission_StealCar")
		{
			if(!GM.HasMission)
			{
				if(!EnteredMissionArea)
				{
					EnteredMissionArea=true;
					GM.StartMission_StealCar();
				}
			}
		}
		if(other.name=="StartMission_Package")
		{
			if(!GM.HasMission)
			{
				if(!EnteredMissionArea)
				{
					EnteredMissionArea=true;
					GM.StartMission_Package();
				}
			}
		}
		if(other.name=="StartMission_ShootoutRestaurant")
		{
			if(!GM.HasMission)
			{
				if(!EnteredMissionArea)
				{
					EnteredMissionArea=true;
					CurrentBuilding = other.GetComponent<BuildingScript>();
					GM.StartMission_Shootout();
				}
			}
		}
		if(other.name=="StartMission_ShootoutBar")
		{
			if(!GM.HasMission)
			{
				if(!EnteredMissionArea)
				{
					EnteredMissionArea=true;
					CurrentBuilding = other.GetComponent<BuildingScript>();
					GM.StartMission_Shootout();
				}
			}
		}
		if(GM.HasMission)
		{
			if(!GM.HasPackage)
			{
				// Only the twelve numbered package clones count as a pickup; picking one moves the
				// delivery spot to a random entry of PackageSpawnArray.
				if (other.name == "Package_1(Clone)" || 
					other.name == "Package_2(Clone)" ||
					other.name == "Package_3(Clone)" ||
					other.name == "Package_4(Clone)" ||
					other.name == "Package_5(Clone)" ||
					other.name == "Package_6(Clone)" ||
					other.name == "Package_7(Clone)" ||
					other.name == "Package_8(Clone)" ||
					other.name == "Package_9(Clone)" ||
					other.name == "Package_10(Clone)" ||
					other.name == "Package_11(Clone)" ||
					other.name == "Package_12(Clone)") // Package sprite found
				{
					Destroy(other.gameObject); // Destroy package sprite from scene
 
					GM.PackageDeliverySpot.SetActive(false);
					GM.PackageDeliverySpot = GM.PackageSpawnArray[Random.Range(0,GM.PackageSpawnArray.Length)];
					GM.PackageDeliverySpot.SetActive(true);
					GM.HasPackage=true;
					GM.POPM.NewPopMenu(2,true,0,"Well done!\nYou got the package.\nNow deliver the package to get paid!" ,null,false,string.Empty,string.Empty);
					GM.AI.CheckMission();
				}
			}
 
			// With the package held, touching a PackageSpawnPoint-tagged trigger finishes the
			// mission.
			if(GM.HasMission && GM.HasPackage)
			{
				if(other.tag=="PackageSpawnPoint")
				{ // Correct mission, finish mission
					GM.PackageDeliverySpot.SetActive(false);
					GM.FinishMission();
				}
			}
		}
		/// Buy car
 
		if(other.name=="GarageBuyCar_1")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=1)
				{// show buy menu
					GM.POPM.NewPopMenu(2,false,101,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_1,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_2")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=2)
				{
					GM.POPM.NewPopMenu(2,false,102,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_2,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_3")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=3)
				{
					GM.POPM.NewPopMenu(2,false,103,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_3,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_4")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=4)
				{
					GM.POPM.NewPopMenu(2,false,104,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_4,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_5")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=5)
				{
					GM.POPM.NewPopMenu(2,false,105,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_5,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_6")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=6)
				{
					GM.POPM.NewPopMenu(2,false,106,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_6,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_7")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=7)
				{
					GM.POPM.NewPopMenu(2,false,107,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_7,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_8")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=8)
				{
					GM.POPM.NewPopMenu(2,false,108,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_8,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_9")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=9)
				{
					GM.POPM.NewPopMenu(2,false,109,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_9,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_10")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=10)
				{
					GM.POPM.NewPopMenu(2,false,110,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_10,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_11")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=11)
				{
					GM.POPM.NewPopMenu(2,false,111,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_11,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_12")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=12)
				{
					GM.POPM.NewPopMenu(2,false,112,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_12,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_13")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=13)
				{
					GM.POPM.NewPopMenu(2,false,113,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_13,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_14")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=14)
				{
					GM.POPM.NewPopMenu(2,false,114,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_14,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
		if(other.name=="GarageBuyCar_15")
		{
			if(CanEnterExitBuilding)
			{
				if(OwnedCar!=15)
				{
					GM.POPM.NewPopMenu(2,false,115,"Do you want to buy this car?\nIt costs $"+GM.CarBuyPrice_15,null,false,string.Empty,string.Empty);
				}
				CanEnterExitBuilding=false;
			}
		}
 
	}
 
	/// <summary>
	/// Mirror of AcceptEnterBuilding: starts the same cooldown and move block, resets the
	/// visibility timer and moves on to the next mission in a running series.
	/// </summary>
	public void ExitCurrentBuilding()
	{
		if(CurrentBuilding.BuildingType==2){StartCoroutine(GM.ShowAdvertisement(true));GM.EnterExitTexture.transform.gameObject.SetActive(true);GM.GameCamera.GetComponent<GameCameraScript>().SetBehind=true;}
		CurrentBuilding.ExitBuilding();
		GM.IsInsideBuilding = false;
		BuildingWaitToMove = true;
		CheckEnemyInRange=0;
		CanEnterExitBuilding=false;
		GM.EnterExitCombatModeTexture.gameObject.SetActive(true);	
		if(GM.CurrentMissionSerie.Length>0)
		{
			GM.NextSerieMission();
		}
	}
 
	/// <summary>
	/// Clears every animator bool so that only the one flag set afterwards stays active.
	/// </summary>
	public void TurnOffAllAnimations()
	{
		TPC.m_Animator.SetBool("Walk",false);
		TPC.m_Animator.SetBool("WalkBack",false);
		TPC.m_Animator.SetBool("Run",false);
		TPC.m_Animator.SetBool("TurnLeft",false);
		TPC.m_Animator.SetBool("TurnRight",false);
		TPC.m_Animator.SetBool("Die",false);
		TPC.m_Animator.SetBool("Idle",false);
		TPC.m_Animator.SetBool("PistolIdle",false);
		TPC.m_Animator.SetBool("PistolWalk",false);
		TPC.m_Animator.SetBool("PistolStrafeLeft",false);
		TPC.m_Animator.SetBool("PistolStrafeRight",false);
		TPC.m_Animator.SetBool("RifleIdle",false);
		TPC.m_Animator.SetBool("RifleWalk",false);
		TPC.m_Animator.SetBool("RifleStrafeLeft",false);
		TPC.m_Animator.SetBool("RifleStrafeRight",false);
		TPC.m_Animator.SetBool("EnterCar",false);
		TPC.m_Animator.SetBool("PistolWalkBackwards",false);
		TPC.m_Animator.SetBool("RifleWalkBackwards",false);
	}
 
	/// <summary>
	/// Hides all twelve models; 0 returns right away without touching ammo. Each direct child named
	/// MuzzleFlash must exist for the lookup below.
	/// </summary>
	public void SwitchWeapon(int Weapon)
	{
		Debug.Log("Switch weapon");
		Pistol1.SetActive(false);
		Pistol2.SetActive(false);
		Pistol3.SetActive(false);
		Pistol4.SetActive(false);
		Rifle1.SetActive(false);
		Rifle2.SetActive(false);
		Rifle3.SetActive(false);
		Rifle4.SetActive(false);
		Shotgun1.SetActive(false);
		Shotgun2.SetActive(false);
		Shotgun3.SetActive(false);
		Shotgun4.SetActive(false);
 
		if(Weapon==0){return;}
		if(Weapon==1){Pistol1.SetActive(true);MuzzleFlash=Pistol1.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==2){Pistol2.SetActive(true);MuzzleFlash=Pistol2.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==3){Pistol3.SetActive(true);MuzzleFlash=Pistol3.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==4){Pistol4.SetActive(true);MuzzleFlash=Pistol4.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==5){Rifle1.SetActive(true);MuzzleFlash=Rifle1.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==6){Rifle2.SetActive(true);MuzzleFlash=Rifle2.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==7){Rifle3.SetActive(true);MuzzleFlash=Rifle3.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==8){Rifle4.SetActive(true);MuzzleFlash=Rifle4.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==9){Shotgun1.SetActive(true);MuzzleFlash=Shotgun1.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==10){Shotgun2.SetActive(true);MuzzleFlash=Shotgun2.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==11){Shotgun3.SetActive(true);MuzzleFlash=Shotgun3.transform.Find("MuzzleFlash").gameObject;}
		if(Weapon==12){Shotgun4.SetActive(true);MuzzleFlash=Shotgun4.transform.Find("MuzzleFlash").gameObject;}
 
		// Empties the clip into the weapon class's pool and sets Reloading: a pistol with clip 3
		// and pool 10 gets pool 13 and clip 0, then after one second clip 7 and pool 6.
		if(Weapon==1 || Weapon==2 || Weapon==3 || Weapon==4)
		{
			GM.WI.SetWeaponInformation(Weapon,true);
			PistolAmmo+=CurrentClipSize;
			CurrentClipSize=0;
			Reloading=true;
		}
		if(Weapon==5 || Weapon==6 || Weapon==7 || Weapon==8)
		{
			GM.WI.SetWeaponInformation(Weapon,true);
			RifleAmmo+=CurrentClipSize;
			CurrentClipSize=0;
			Reloading=true;
		}
 
		if(Weapon==9 || Weapon==10 || Weapon==11 || Weapon==12)
		{
			GM.WI.SetWeaponInformation(Weapon,true);
			ShotgunAmmo+=CurrentClipSize;
			CurrentClipSize=0;
			Reloading=true;
		}
	}
}
