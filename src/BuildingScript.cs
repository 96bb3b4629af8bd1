/*
 * Moves the player between a building's street side and its interior and records who owns it;
 * entering for a shootout also switches on its gangsters.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class BuildingScript : MonoBehaviour
{
	public GameManager GM;
	public int BuildingType; // 2 = Garage
	public int OwnedBy; // 1 = Player
	public List<GameObject> EnemyGangsters = new List<GameObject>();
	public Transform Inside;
	public Transform Outside;
 
	public void EnterBuilding(bool Shootout)
	{
		GM.PlayerGameObject.transform.position = Inside.position;
		GM.PlayerGameObject.transform.rotation = Inside.rotation;
		if(Shootout)
		{
			for (int i = 0; i < EnemyGangsters.Count; i++) 
			{
				EnemyGangsters[i].SetActive(true);
				// GangsterIndex is the gangster's position in EnemyGangsters, set anew on each
				// shootout entry.
				EnemyGangsters[i].GetComponent<EnemyGangster>().GangsterIndex = i;
			}
		}
	}
 
	public void ExitBuilding()
	{
		GM.PlayerGameObject.transform.position = Outside.position;
		GM.PlayerGameObject.transform.rotation = Outside.rotation;
	}
 
	public void ChangeOwner(int Owner)
	{
		OwnedBy = Owner;
	}
}
