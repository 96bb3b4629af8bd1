using UnityEngine;
 
// A pedestrian or an AI car.
public class AiManager : MonoBehaviour
{
	public int Health;
 
	public void Damage(int Amount)
	{
		Health-=Amount;
		if(Health<=0){gameObject.SetActive(false);}
	}
}
