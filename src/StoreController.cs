/*
 * Runs the gun store. Awake shows the saved cash and the saved gun's price, description and button
 * sprites, Change previews another gun and tells the player's AutoFire to switch to it, and
 * PurchaseGun spends cash to mark guns 2–4 as owned. The Buy button's sprite doubles as state:
 * LoadLevel opens the Levels scene when it shows Missions and tries a purchase otherwise. Gun 1 is
 * always owned, and gun N counts as owned when its saved gpN flag is 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class StoreController : MonoBehaviour {

	public Text DollarText;
	public Text Price;

	public Image GunDescription;
	public Sprite Gun1Description;
	public Sprite Gun2Description;
	public Sprite Gun3Description;
	public Sprite Gun4Description;
	public Sprite Missions;
	public Sprite Purchase;

	public Sprite gun2prchsd;
	public Sprite gun3prchsd;
	public Sprite gun4prchsd;

	public int ActiveGun;
	public Text Info;

	public Button Buy;
	public Button Gun2;
	public Button Gun3;
	public Button Gun4;

	public GameObject PriceButton;
	
	void Awake () 	
	{
		DollarText.text=PlayerPrefs.GetInt("cash",0).ToString();
		ActiveGun=PlayerPrefs.GetInt("gunnumber",1);
		// Prices are 10000, 15000, 20000 and 25000 for guns 1 to 4, and gun 1 hides the price
		// button. A saved number outside 1–4 matches no branch and leaves the scene's own sprites.
		if(ActiveGun==1)
		{
			Price.text="10000";
			PriceButton.SetActive(false);
			GunDescription.sprite=Gun1Description;
			Buy.image.sprite=Missions;

		}
		else if(ActiveGun==2)
		{
			Price.text="15000";
			GunDescription.sprite=Gun2Description;
			if(PlayerPrefs.GetInt("gp2",0)==1)
				Buy.image.sprite=Missions;
			else
				Buy.image.sprite=Purchase;
			
		}
		else if(ActiveGun==3)
		{
			Price.text="20000";
			GunDescription.sprite=Gun3Description;
			if(PlayerPrefs.GetInt("gp3",0)==1)
				Buy.image.sprite=Missions;
			else
				Buy.image.sprite=Purchase;
			
		}
		else if(ActiveGun==4)
		{
			Price.text="25000";
			GunDescription.sprite=Gun4Description;
			if(PlayerPrefs.GetInt("gp4",0)==1)
				Buy.image.sprite=Missions;
			else
				Buy.image.sprite=Purchase;
			
		}
		// Owned guns get their purchased sprite whichever gun is active.
		if(PlayerPrefs.GetInt("gp2",0)==1)
		Gun2.image.sprite=gun2prchsd;
		if(PlayerPrefs.GetInt("gp3",0)==1)
		Gun3.image.sprite=gun3prchsd;
		if(PlayerPrefs.GetInt("gp4",0)==1)
		Gun4.image.sprite=gun4prchsd;
		
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}
	public void Change(int i)
	{
		// Clears any pending message at once, and shows the price button that only the gun 1
		// branch hides again.
		emptyString();
		PriceButton.SetActive(true);
		ActiveGun=i;
		GameObject.FindGameObjectWithTag("Player").GetComponent<AutoFire>().ChangeGuns(i);
		if(ActiveGun==1)
		{
			Price.text="10000";
			PriceButton.SetActive(false);
			// The selection is saved only for an owned gun, so previewing an unowned one keeps the
			// last owned choice for the next load.
			PlayerPrefs.SetInt("gunnumber",ActiveGun);
			GunDescription.sprite=Gun1Description;
			Buy.image.sprite=Missions;
		}
		else if(ActiveGun==2)
		{
			Price.text="15000";
			GunDescription.sprite=Gun2Description;
			if(PlayerPrefs.GetInt("gp2",0)==1)
			{
					Buy.image.sprite=Missions;
					PlayerPrefs.SetInt("gunnumber",ActiveGun);
			}
			else
				Buy.image.sprite=Purchase;
			
		}
		else if(ActiveGun==3)
		{
			Price.text="20000";
			GunDescription.sprite=Gun3Description;
			if(PlayerPrefs.GetInt("gp3",0)==1)
			{
					Buy.image.sprite=Missions;
					PlayerPrefs.SetInt("gunnumber",ActiveGun);
			}
			else
				Buy.image.sprite=Purchase;
			
		}
		else if(ActiveGun==4)
		{
			Price.text="25000";
			GunDescription.sprite=Gun4Description;
			if(PlayerPrefs.GetInt("gp4",0)==1)
			{
					Buy.image.sprite=Missions;
					PlayerPrefs.SetInt("gunnumber",ActiveGun);
			}
			else
				Buy.image.sprite=Purchase;
			
		}
	}
	public void PurchaseGun()
	{
		// Gun 1 and any other value match no case, so nothing happens.
		switch(ActiveGun)
		{
		case 2:
			if(PlayerPrefs.GetInt("gp2",0)==0)
			{
				// With 18000 cash, buying gun 2 sets gp2, leaves 3000 and makes gun 2 the saved
				// gun.
				if(PlayerPrefs.GetInt("cash",0)>=15000)
				{
					PlayerPrefs.SetInt("gp2",1);
					Transaction(15000);
					Buy.image.sprite=Missions;
					Gun2.image.sprite=gun2prchsd;	
					PlayerPrefs.SetInt("gunnumber",ActiveGun);
				}
				else
				{
					Info.text="You Don't have enough money";
					// The message clears itself three seconds later.
					Invoke("emptyString",3.0f);
				}
			}
			else
			{
				Info.text="Gun already owned";
				Invoke("emptyString",3.0f);
			}
			break;
		case 3:
			if(PlayerPrefs.GetInt("gp3",0)==0)
			{
				if(PlayerPrefs.GetInt("cash",0)>=20000)
				{
					PlayerPrefs.SetInt("gp3",1);
					Transaction(20000);
					Buy.image.sprite=Missions;
					Gun3.image.sprite=gun3prchsd;
					PlayerPrefs.SetInt("gunnumber",ActiveGun);
				}
				else
				{
					Info.text="You Don't have enough money";
					Invoke("emptyString",3.0f);
				}
			}
			else
			{
				Info.text="Gun already owned";
				Invoke("emptyString",3.0f);
			}
			break;
		case 4:
			if(PlayerPrefs.GetInt("gp4",0)==0)
			{
				if(PlayerPrefs.GetInt("cash",0)>=25000)
				{
					PlayerPrefs.SetInt("gp4",1);
					Transaction(25000);
					Buy.image.sprite=Missions;
					Gun4.image.sprite=gun4prchsd;
					PlayerPrefs.SetInt("gunnumber",ActiveGun);
				}
				else
				{
					Info.text="You Don't have enough money";
					Invoke("emptyString",3.0f);
				}
			}
			else
			{
				Info.text="Gun already owned";
				Invoke("emptyString",3.0f);
			}
			break;
			
		}
	}
	void Transaction(int amount)
	{
		// Writes the reduced cash and then shows the stored value, so the label matches what is
		// saved.
		PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-amount);
		DollarText.text=PlayerPrefs.GetInt("cash").ToString();
	}
	void emptyString()
	{
		Info.text=string.Empty;
	}
	public void LoadLevel()
	{
		if(Buy.image.sprite==Missions)
			Application.LoadLevel("Levels");
		else
			PurchaseGun();
	}
	public void back()
	{
		Application.LoadLevel("MainMenu");
		
	}
}
