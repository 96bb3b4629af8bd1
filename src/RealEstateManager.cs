/*
 * Pays Income into Money for each building the player (owner 1) holds, then redraws the money
 * label.
 */
using UnityEngine;
 
public class RealEstateManager : MonoBehaviour
{
	public GameManager GM;
	public BuildingScript[] Items;
	public int Income=1;
 
	public void CheckAllItems()
	{
		for (int i = 0; i < Items.Length; i++) 
		{
			if(Items[i].OwnedBy==1){GM.Money+=Income;} // 1 = Player
		}
		GM.UpdateMoneyLabel();
	}
}
