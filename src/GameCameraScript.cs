/*
 * Holds camera follow settings; no method here reads or changes them.
 */
using UnityEngine;
 
public class GameCameraScript : MonoBehaviour
{
	public bool FollowPlayer;
	public Transform playerCar;
	public Rigidbody playerRigid;
	public bool SetBehind;
}
