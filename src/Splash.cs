using UnityEngine;

public class Splash : MonoBehaviour {
	public UnityEngine.UI.Image bar;
	private float bartime;
	private float barmax = 3f;
	// Use this for initialization
	void Start () {
		// The delay equals barmax, so the bar reaches full (60 ticks of 0.05 s) as MainMenu loads.
		Invoke ("waitt",barmax);
		InvokeRepeating ("distancetimes", 0, 0.05f);
	}
	
	void distancetimes()
	{
		bartime = bartime + 0.05f;
		distime (bartime / barmax);
	}
	
	void distime(float distimes)
	{
		bar.fillAmount = distimes;
	}
	
	void waitt()
	{
		Application.LoadLevel ("MainMenu");
	}
	// Update is called once per frame
	void Update () {
		
	}
}
