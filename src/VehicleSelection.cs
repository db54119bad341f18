/*
 * Runs a vehicle selection screen where four cars are previewed one at a time, and the locked ones
 * are bought with the "earning" balance kept in PlayerPrefs. The LightCar buttons set vehicleCount
 * and the visible model. SelectVehicle then shows or hides the lock picture. selectbutton either
 * loads LevelSelection with the car stored in "playerCar", or opens the unlock or
 * insufficient-cash dialog. unlockVehicleYes spends the balance and sets the car's lock flag.
 */
using UnityEngine;

public class VehicleSelection : MonoBehaviour {

	public GameObject car1Liht, car2Liht,car3Liht,car4Liht;
	public GameObject car1Dark,car2Dark,car3Dark,car4Dark;
	public GameObject Car1,Car2,Car3,Car4;
	public int[] vehiclePrice;
	/// <summary>
	/// Starts at 1, so the select button acts on car 1 until a LightCar method runs.
	/// </summary>
	int vehicleCount=1;
	public GameObject insuficientCash;
	public GameObject VehicleUnlockDialog;
	public GameObject exit;
	public GameObject lockpic;
	public UnityEngine.UI.Text Earning;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Each LightCar method turns on its own model and dark highlight and turns the other three
	/// off, then refreshes the lock picture for the new vehicleCount.
	/// </summary>
	public void LightCar2()
	{
		vehicleCount = 2;
		Car2.SetActive (true);
		Car1.SetActive (false);
		Car3.SetActive (false);
		Car4.SetActive (false);
		 
		car2Dark.SetActive (true);
		car1Dark.SetActive (false);
		car3Dark.SetActive (false);
		car4Dark.SetActive (false);
		SelectVehicle ();
	}

	public void LightCar1()
	{
		vehicleCount = 1;
		Car2.SetActive (false);
		Car1.SetActive (true);
		Car3.SetActive (false);
		Car4.SetActive (false);
		
		car2Dark.SetActive (false);
		car1Dark.SetActive (true);
		car3Dark.SetActive (false);
		car4Dark.SetActive (false);
		SelectVehicle ();
	}

	public void LightCar3()
	{
		vehicleCount = 3;
		Car2.SetActive (false);
		Car1.SetActive (false);
		Car3.SetActive (true);
		Car4.SetActive (false);
		
		car2Dark.SetActive (false);
		car1Dark.SetActive (false);
		car3Dark.SetActive (true);
		car4Dark.SetActive (false);
		SelectVehicle ();
	}

	public void LightCar4()
	{
		vehicleCount = 4;
		Car2.SetActive (false);
		Car1.SetActive (false);
		Car3.SetActive (false);
		Car4.SetActive (true);
		
		car2Dark.SetActive (false);
		car1Dark.SetActive (false);
		car3Dark.SetActive (false);
		car4Dark.SetActive (true);
		SelectVehicle ();
	}



	/// <summary>
	/// Car 1 always loads. Cars 2 to 4 load only when their flag is 1; otherwise the price 600, 800
	/// or 1000 is compared with earning. For example, with earning 700, car 2 opens the unlock
	/// dialog while car 3 shows insufficient cash.
	/// </summary>
	public void selectbutton()
	{
		if(vehicleCount==1)
		{
			PlayerPrefs.SetInt("playerCar",1);
			Application.LoadLevel ("LevelSelection");
		}
		if(vehicleCount==2)
		{
			if(vehicleCount == 2 && PlayerPrefs.GetInt("Car1lock") == 1)
			{
				PlayerPrefs.SetInt("playerCar",2);
				Application.LoadLevel ("LevelSelection");
			}
			else if(PlayerPrefs.GetInt("earning")>=600)
			{
				VehicleUnlockDialog.SetActive (true);
			}
			else
			{
				insuficientCash.SetActive(true);
			}
		}
		else
		if(vehicleCount==3)
		{
			if(vehicleCount == 3 && PlayerPrefs.GetInt("Car2lock") == 1)
			{
				PlayerPrefs.SetInt("playerCar",3);
				Application.LoadLevel ("LevelSelection");
			}
			else if(PlayerPrefs.GetInt("earning")>=800)
				{
					VehicleUnlockDialog.SetActive (true);
				}
			else
				{
					insuficientCash.SetActive(true);
				}
		}
		else
		if(vehicleCount==4)
		{
			if(vehicleCount == 4 && PlayerPrefs.GetInt("Car3lock") == 1)
			{
				PlayerPrefs.SetInt("playerCar",4);
				Application.LoadLevel ("LevelSelection");
			}
			else if(PlayerPrefs.GetInt("earning")>=1000)
				{
					VehicleUnlockDialog.SetActive (true);
				}
			else
				{
					insuficientCash.SetActive(true);
				}
		}
	}

	/// <summary>
	/// Subtracts the price without checking the balance again, since selectbutton opens this dialog
	/// only when the balance covered it. It does not load the level, so the player presses select
	/// once more. With 700 and car 2, 100 remains.
	/// </summary>
	public void unlockVehicleYes()
	{
		if(vehicleCount==2)
		{
			PlayerPrefs.SetInt ("Car1lock", 1);
			PlayerPrefs.SetInt ("earning", PlayerPrefs.GetInt ("earning")-600);
			lockpic.SetActive(false);
			VehicleUnlockDialog.SetActive (false);
		}
		if(vehicleCount==3)
		{
			PlayerPrefs.SetInt ("Car2lock", 1);
			PlayerPrefs.SetInt ("earning", PlayerPrefs.GetInt ("earning")-800);
			lockpic.SetActive(false);
			VehicleUnlockDialog.SetActive (false);
		}
		if(vehicleCount==4)
		{
			PlayerPrefs.SetInt ("Car3lock", 1);
			PlayerPrefs.SetInt ("earning", PlayerPrefs.GetInt ("earning")-1000);
			lockpic.SetActive(false);
			VehicleUnlockDialog.SetActive (false);
		}

	}

	public void unlockVehicleNo()
	{
		VehicleUnlockDialog.SetActive (false);
	}
	
	public void SelectVehicle()
	{
		if(vehicleCount==1)
		{
			lockpic.SetActive(false);
		}
		if(vehicleCount==2)
		{
			// Car 2 uses key Car1lock, car 3 uses Car2lock and car 4 uses Car3lock. An unset key
			// reads as 0, so those cars start locked.
			if (PlayerPrefs.GetInt ("Car1lock") == 1)
			 {
				lockpic.SetActive(false);
			}

				else
				{
					lockpic.SetActive(true);
				}
		}
		if(vehicleCount==3)
		{
			if (PlayerPrefs.GetInt ("Car2lock") == 1)
				{
					lockpic.SetActive(false);
				}
			else
				{
					lockpic.SetActive(true);
				}
		}
		if(vehicleCount==4)
		{
			if (PlayerPrefs.GetInt ("Car3lock") == 1)
				{
					lockpic.SetActive(false);
				}
				else
				{
					lockpic.SetActive(true);
				}
		}
	}

	public void insuficientOk()
	{
		insuficientCash.SetActive (false);
	}

	public void back()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void exitYes()
	{
		Application.Quit ();
	}

	public void exitNo()
	{
		exit.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey("escape"))
		{
			exit.SetActive (true);
		}
		// Rebuilt every frame, so a deduction from unlockVehicleYes appears at once.
		Earning.text = PlayerPrefs.GetInt ("earning").ToString()+" $";
	}
}
