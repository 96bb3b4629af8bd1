/*
 * Shows a one-question pop-up and, on Yes, acts on the ID it was opened with: entering a building,
 * buying a car or opening the weapons panel.
 */
using UnityEngine;
 
public class PopMenu : MonoBehaviour
{
	public GameManager GM;
	public UILabel Label;
	public UILabel NoLabel;
	public UILabel YesLabel;
	public int MenuID;
 
	public void NewPopMenu(int Style, bool Flag1, int ID, string Text, Texture Image, bool Flag2, string NoText, string YesText)
	{
		MenuID = ID;
		Label.text = Text;
		// An empty button text falls back to No or Yes.
		NoLabel.text = NoText==string.Empty ? "No" : NoText;
		YesLabel.text = YesText==string.Empty ? "Yes" : YesText;
		gameObject.SetActive(true);
	}
 
	public void NoButton()
	{
		gameObject.SetActive(false);
	}
 
	public void YesButton()
	{
		gameObject.SetActive(false);
		// 10 = enter the garage, 101 to 115 = buy car 1 to 15, 4 = out of ammo
		if(MenuID==10){GM.PM.AcceptEnterBuilding();}
		if(MenuID>100 && MenuID<=115){GM.BuyCar(MenuID-100);}
		if(MenuID==4){GM.WI.gameObject.SetActive(true);}
	}
}
