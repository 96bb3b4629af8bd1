/*
 * Counts a gangster's health down and, at zero or below, marks it dead and hides it.
 */
using UnityEngine;
 
public class EnemyGangster : MonoBehaviour
{
	public int Health;
	public bool Dead;
	public int GangsterIndex;
	public bool CanSeePlayer;
 
	public void Damage(int Amount)
	{
		Health-=Amount;
		if(Health<=0)
		{
			Dead=true;
			gameObject.SetActive(false);
		}
	}
}
