using UnityEngine;
 
public class ArrowIndicator : MonoBehaviour
{
	public GameManager GM;
 
	public void CheckMission()
	{
		// The arrow shows only while a package mission (type 2) runs.
		gameObject.SetActive(GM.HasMission && GM.CurrentMissionType==2);
	}
 
	void Update () 
	{
		transform.rotation = Quaternion.LookRotation(GM.PackageDeliverySpot.transform.position - GM.PlayerGameObject.transform.position);
	}
}
