/*
 * Runs a parking-and-traffic sequence for the vehicle this script sits on, driven by the trigger
 * zones it enters. OnTriggerEnter matches the zone's name or tag, snaps the vehicle onto a
 * reference transform for parking zones, and starts a coroutine by its string name. Each coroutine
 * freezes play by setting TimeController.isGamePaused, hiding the HUD and the active lives and
 * making the "van" rigidbody kinematic. It then plays an animation or a countdown and restores
 * everything. The parking coroutines also move the arrow to the next TargetPod component and
 * enable the next parking collider, with the order chosen by Application.loadedLevel (3, 4 or 6);
 * stop2 and stop6 end the run with the success screen.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class targetDetection : MonoBehaviour
{
	
	
	
	/// <summary>
	/// sb, sg, sg1, sb1, sb2 and sg2 are each activated by one parking trigger; its coroutine then
	/// enables their Animation and movemwnt components, waits 2 s and deactivates them.
	/// </summary>
	public GameObject sb;
	public GameObject sg;
	public GameObject sg1;
	public GameObject sb1;
	public GameObject sb2;
	public GameObject sg2;
	public GameObject parking1;
	public GameObject parking2;
	public GameObject parking3;
	/// <summary>
	/// parkingRef..parkingRef7 pair by suffix with triggers "Parking".."Parking7": the vehicle
	/// takes the reference's x, z and rotation but keeps its own y.
	/// </summary>
	public GameObject parkingRef;
	public GameObject parkingRef1;
	public GameObject parkingRef2;
	public GameObject parkingRef3;
	public GameObject parkingRef4;
	public GameObject parkingRef5;
	public GameObject parkingRef6;
	public GameObject parkingRef7;
	
	
	
	/// <summary>
	/// Activated only at the end of stop.
	/// </summary>
	public GameObject time;
	public GameObject pause;
	public GameObject brake;
	public GameObject gear;
	public GameObject race;

	/// <summary>
	/// Every coroutine indexes lives[0] to lives[4] directly, so this array needs at least five
	/// entries or the loops throw IndexOutOfRangeException.
	/// </summary>
	public GameObject[] lives;
	/// <summary>
	/// s1 to s6 are activated when "Parking2" or "Parking5" is entered; stop2, stop5 and stop6 then
	/// enable their Animation and movemwnt components.
	/// </summary>
	public GameObject s1;
	public GameObject s2;
	public GameObject s3;
	public GameObject s4;
	public GameObject s5;
	public GameObject s6;
	/// <summary>
	/// Shown by stop2 and stop6, which never reverse the pause, so this is an end state.
	/// </summary>
	public GameObject success;
	public GameObject mission;
	/// <summary>
	/// Hidden during every pause; stop, stop1, stop3, stop4, stop5, stop9 and stop10 also change
	/// which TargetPod component on it is enabled, which sets the next target.
	/// </summary>
	public GameObject arrow;

	/// <summary>
	/// traffic, traffic1 to traffic3 and something are started by enabling their CharterScript (and
	/// for some, Animation) in stop7, stop8 and stop11.
	/// </summary>
	public GameObject traffic;
	public GameObject traffic1;
	public GameObject traffic2;
	public GameObject traffic3;
	public GameObject something;
	public GameObject rain_sprite;
	public GameObject rain;
	/// <summary>
	/// stop_sprite stays up through the five-to-go countdown shown by stop7, stop8 and stop11.
	/// </summary>
	public GameObject stop_sprite;
	public GameObject go;
	public GameObject five;
	public GameObject four;
	public GameObject three;
	public GameObject two;
	public GameObject one;

	/// <summary>
	/// Played once by stop2 through audio_source when the level is completed.
	/// </summary>
	public AudioClip level_comp;
	public AudioSource audio_source;

	/// <summary>
	/// Hides the banner and preloads the interstitial, so that ShowAdd can later show it without
	/// loading first.
	/// </summary>
	void Awake()
	{
		MoPubAds.hideBanner ();
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Shows the preloaded interstitial only on Android; on other platforms it does nothing.
	/// </summary>
	public void ShowAdd()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			Debug.Log ("*** Chartboost Interstitial() Called  ");
		}
	}
	/// <summary>
	/// Each matching branch starts a coroutine by string name, so renaming a coroutine method
	/// without changing the string makes StartCoroutine fail at runtime. The branches are
	/// independent ifs, so a collider named one way and tagged "mud" would trigger both.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(col. collider.name == "Parking")
		{
			// Snaps onto the reference on x and z and copies its rotation. For example, a
			// reference at (10, 0, 5) and a vehicle at (9, 1.2, 4) gives (10, 1.2, 5).
			this. transform.position = new Vector3 (parkingRef.transform.position.x, this.transform.position.y, parkingRef.transform.position.z);
			this.transform.rotation = parkingRef.transform.rotation;
			sb.SetActive(true);
			StartCoroutine ("stop");
		}
		if(col. collider.name == "Parking1")
		{
			this. transform.position = new Vector3 (parkingRef1.transform.position.x, this.transform.position.y, parkingRef1.transform.position.z);
			this.transform.rotation = parkingRef1.transform.rotation;
			sg.SetActive(true);
			StartCoroutine ("stop1");
		}
		if(col. collider.name == "Parking2")
		{
			this. transform.position = new Vector3 (parkingRef2.transform.position.x, this.transform.position.y, parkingRef2.transform.position.z);
			this.transform.rotation = parkingRef2.transform.rotation;
			// Levels 4 and 6 light only s1 to s3 and run stop5, leaving s4 to s6 for "Parking5".
			// Level 3 lights all six and finishes at once through stop2. On any other level the
			// vehicle is snapped but nothing else happens.
			if (Application.loadedLevel == 4 || (Application.loadedLevel) == 6)
			{
				s1.SetActive (true);
				s2.SetActive (true);
				s3.SetActive (true);
				StartCoroutine ("stop5");
			}
			else if(Application.loadedLevel == 3)
			{
				s1.SetActive(true);
				s2.SetActive(true);
				s3.SetActive(true);
				s4.SetActive(true);
				s5.SetActive(true);
				s6.SetActive(true);
				StartCoroutine ("stop2");
			}

		}
		if(col. collider.name == "Parking3")
		{
			this. transform.position = new Vector3 (parkingRef3.transform.position.x, this.transform.position.y, parkingRef3.transform.position.z);
			this.transform.rotation = parkingRef3.transform.rotation;
			sg1.SetActive(true);
			StartCoroutine ("stop3");
		}
		if(col. collider.name == "Parking4")
		{	
			this. transform.position = new Vector3 (parkingRef4.transform.position.x, this.transform.position.y, parkingRef4.transform.position.z);
			this.transform.rotation = parkingRef4.transform.rotation;
			sb1.SetActive(true);
			StartCoroutine ("stop4");

		}
		// The last parking zone on levels 4 and 6; stop6 ends the level here.
		if(col. collider.name == "Parking5")
		{	
			this. transform.position = new Vector3 (parkingRef5.transform.position.x, this.transform.position.y, parkingRef5.transform.position.z);
			this.transform.rotation = parkingRef5.transform.rotation;
			s4.SetActive(true);
			s5.SetActive(true);
			s6.SetActive(true);
			StartCoroutine ("stop6");

		}
		// Disables the BoxCollider of the object named "signal", found by name and not the
		// collider just hit, so the countdown is not restarted. Levels other than 4 and 6 only
		// lose that collider.
		if(col.collider.tag == "mud")
		{
			Debug.Log ("iN THE SIGNAL BOUNDS");
			(GameObject.Find ("signal").GetComponent<BoxCollider> ()).enabled = false;
			if(Application.loadedLevel == 4)
			{
			StartCoroutine ("stop7");
			}
			else if(Application.loadedLevel == 6)
			{
				StartCoroutine ("stop8");
			}

		}
		// Disables the collider of the object named "TR" so that stop11 runs once per pass.
		if(col.collider.name == "TR")
		{
			Debug.Log ("ASJFGJREYTEURHASCNMNFBERGYTE7WIERHFDSFN");
			(GameObject.Find ("TR").GetComponent<BoxCollider> ()).enabled = false;
			StartCoroutine ("stop11");

		}
		if(col. collider.name == "Parking6")
		{	
			this. transform.position = new Vector3 (parkingRef6.transform.position.x, this.transform.position.y, parkingRef6.transform.position.z);
			this.transform.rotation = parkingRef6.transform.rotation;
			sb2.SetActive(true);
			StartCoroutine ("stop9");
			
		}
		if(col. collider.name == "Parking7")
		{	
			this. transform.position = new Vector3 (parkingRef7.transform.position.x, this.transform.position.y, parkingRef7.transform.position.z);
			this.transform.rotation = parkingRef7.transform.rotation;
			sg2.SetActive(true);
			StartCoroutine ("stop10");
			
		}
		// Logs every trigger entered, matched or not.
		Debug.Log (col.collider.name);
	}

	/// <summary>
	/// Like all coroutines here, waits 0.1 s after the snap before pausing. It records in index
	/// which lives were active so that only those are re-shown; a life hidden before the pause
	/// stays hidden.
	/// </summary>
	IEnumerator stop (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;

	// The 2 s wait below is the whole animation window; the game stays paused for about 2.1 s in
	// total.
	sb.GetComponent<Animation> ().enabled = true;
	sb.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		sb.SetActive(false);
		time.SetActive(true);
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);

		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		// Hands the arrow from TargetPod to TargetPod1 and opens "Parking1". "Parking" is closed
		// afterward so that re-entering it cannot replay this step.
		arrow.GetComponent<TargetPod> ().enabled = false;
		arrow.GetComponent<TargetPod1> ().enabled = true;
		(GameObject.Find ("Parking1").GetComponent<BoxCollider>()).enabled = true;
		(GameObject.Find ("Parking").GetComponent<BoxCollider>()).enabled = false;

	}
	/// <summary>
	/// Same pause-and-restore as stop, plus a 2 s mission card on level 6, so the pause there lasts
	/// about 4.1 s.
	/// </summary>
	IEnumerator stop1 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine1");
		TimeController. isGamePaused = true;

		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}

		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;

		sg.GetComponent<Animation> ().enabled = true;
		sg.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		sg.SetActive(false);
		if (Application.loadedLevel == 6)
		{
			mission.SetActive(true);
			yield return new WaitForSeconds(2);
			mission.SetActive(false);

		}
	print ("TRUE TRUE TRUE");
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		// Branches the route after "Parking1": levels 4 and 6 continue at "Parking3", while level
		// 3 goes straight to "Parking2", its final zone. On other levels no next collider or
		// TargetPod is enabled.
		arrow.GetComponent<TargetPod1> ().enabled = false;
		if(Application.loadedLevel == 4 || Application.loadedLevel == 6)
		{
		(GameObject.Find ("Parking3").GetComponent<BoxCollider>()).enabled = true;
		arrow.GetComponent<TargetPod3> ().enabled = true;
		}
		else if(Application.loadedLevel == 3)
		{
		(GameObject.Find ("Parking2").GetComponent<BoxCollider>()).enabled = true;
		arrow.GetComponent<TargetPod2> ().enabled = true;
		}

		(GameObject.Find ("Parking1").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Final step on level 3. It never restores the HUD, lives, van or isGamePaused, so play stays
	/// frozen behind the success screen.
	/// </summary>
	IEnumerator stop2 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine2");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		s1.GetComponent<Animation> ().enabled = true;
		s2.GetComponent<Animation> ().enabled = true;
		s3.GetComponent<Animation> ().enabled = true;
		s4.GetComponent<Animation> ().enabled = true;
		s5.GetComponent<Animation> ().enabled = true;
		s6.GetComponent<Animation> ().enabled = true;
		s1.GetComponent<movemwnt> ().enabled = true;
		s2.GetComponent<movemwnt> ().enabled = true;
		s3.GetComponent<movemwnt> ().enabled = true;
		s4.GetComponent<movemwnt> ().enabled = true;
		s5.GetComponent<movemwnt> ().enabled = true;
		s6.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		success.SetActive (true);
		ShowAdd ();
		audio_source.audio.PlayOneShot (level_comp);
		// Raises the "LevelOpen" preference when it is below the current scene index, storing
		// index minus one. For example, on scene 3 a stored 1 becomes 2, and a stored 2 is
		// rewritten as 2.
		if (PlayerPrefs.GetInt ("LevelOpen") < Application.loadedLevel) 
		{
			Debug.Log ("something is going on 1");

			PlayerPrefs.SetInt ("LevelOpen", (Application.loadedLevel - 1));
			Debug.Log ("Level open: " + PlayerPrefs.GetInt ("LevelOpen"));
		} 
	}
	/// <summary>
	/// Moves the route from "Parking3" to "Parking4", with TargetPod3 handing over to TargetPod4.
	/// </summary>
	IEnumerator stop3 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		sg1.GetComponent<Animation> ().enabled = true;
		sg1.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		sg1.SetActive(false);
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		arrow.GetComponent<TargetPod3> ().enabled = false;
		arrow.GetComponent<TargetPod4> ().enabled = true;
		(GameObject.Find ("Parking4").GetComponent<BoxCollider>()).enabled = true;
		
		(GameObject.Find ("Parking3").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Rain is switched on here only on level 4: rain stays on, and rain_sprite is shown for 3 s,
	/// which stretches the pause to about 5.1 s.
	/// </summary>
	IEnumerator stop4 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		sb1.GetComponent<Animation> ().enabled = true;
		sb1.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		sb1.SetActive(false);
		if(Application.loadedLevel == 4)
		{
			rain.SetActive (true);
			rain_sprite.SetActive (true);
			yield return new WaitForSeconds(3);
			rain_sprite.SetActive (false);
		}
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		arrow.GetComponent<TargetPod4> ().enabled = false;
		// After "Parking4", level 6 detours through "Parking6" and "Parking7", while level 4 goes
		// directly to "Parking2". On other levels TargetPod4 is turned off and nothing else is
		// enabled.
		if(Application.loadedLevel == 6)
		{
			(GameObject.Find ("Parking6").GetComponent<BoxCollider>()).enabled = true;
			arrow.GetComponent<TargetPod6> ().enabled = true;
		}
		else if(Application.loadedLevel == 4)
		{
			(GameObject.Find ("Parking2").GetComponent<BoxCollider>()).enabled = true;
			arrow.GetComponent<TargetPod2> ().enabled = true;
		}
		
		(GameObject.Find ("Parking4").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Used on levels 4 and 6 after "Parking2": it hides s1 to s3 after their animation and points
	/// the arrow at "Parking5" through TargetPod5.
	/// </summary>
	IEnumerator stop5 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine5");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;

		s1.GetComponent<Animation> ().enabled = true;
		s2.GetComponent<Animation> ().enabled = true;
		s3.GetComponent<Animation> ().enabled = true;
		s1.GetComponent<movemwnt> ().enabled = true;
		s2.GetComponent<movemwnt> ().enabled = true;
		s3.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		s1.SetActive(false);
		s2.SetActive(false);
		s3.SetActive(false);
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		arrow.GetComponent<TargetPod2> ().enabled = false;
		arrow.GetComponent<TargetPod5> ().enabled = true;
		(GameObject.Find ("Parking5").GetComponent<BoxCollider>()).enabled = true;
		
		(GameObject.Find ("Parking2").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Final step on levels 4 and 6. Time.timeScale = 0 freezes scaled time, including any
	/// WaitForSeconds still pending in another coroutine. Nothing here restores the HUD, lives or
	/// isGamePaused, and s4 to s6 are left active.
	/// </summary>
	IEnumerator stop6 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine6");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		s4.GetComponent<Animation> ().enabled = true;
		s5.GetComponent<Animation> ().enabled = true;
		s6.GetComponent<Animation> ().enabled = true;
		s4.GetComponent<movemwnt> ().enabled = true;
		s5.GetComponent<movemwnt> ().enabled = true;
		s6.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		Time.timeScale = 0;
		success.SetActive (true);
		(GameObject.Find ("Parking5").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Level 4's signal stop: it starts traffic, traffic1 and traffic2 before the countdown, so
	/// they move while the vehicle is held. The countdown is five steps of 1.5 s plus 1 s on "go",
	/// 8.5 s, and with the two 0.1 s waits the pause lasts about 8.7 s.
	/// </summary>
	IEnumerator stop7(){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine5");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		traffic.GetComponent<Animation> ().enabled = true;
		traffic.GetComponent<CharterScript> ().enabled = true;
		Debug.Log ("Car 1 moving");
		traffic1.GetComponent<CharterScript> ().enabled = true;
		Debug.Log ("Car 2 moving");
		traffic2.GetComponent<CharterScript> ().enabled = true;
		yield return new WaitForSeconds(0.1f);
		stop_sprite.SetActive (true);
		five.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		five.SetActive (false);
		four.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		four.SetActive (false);
		three.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		three.SetActive (false);
		two.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		two.SetActive (false);
		one.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		one.SetActive (false);
		go.SetActive (true);
		yield return new WaitForSeconds(1);
		go.SetActive (false);
		stop_sprite.SetActive (false);



		// Unlike the parking coroutines, this changes no TargetPod or parking collider, so the
		// current target is unchanged.
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
	}
	/// <summary>
	/// Level 6's signal stop: the same 8.7 s pause as stop7, but traffic1 to traffic3 are started
	/// only after "go" is hidden, so they move off together with the vehicle. The traffic object
	/// itself is not started here.
	/// </summary>
	IEnumerator stop8(){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine5");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		

		yield return new WaitForSeconds(0.1f);
		stop_sprite.SetActive (true);
		five.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		five.SetActive (false);
		four.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		four.SetActive (false);
		three.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		three.SetActive (false);
		two.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		two.SetActive (false);
		one.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		one.SetActive (false);
		go.SetActive (true);
		yield return new WaitForSeconds(1);
		go.SetActive (false);
		stop_sprite.SetActive (false);
		Debug.Log ("Car 1 moving");
		traffic1.GetComponent<CharterScript> ().enabled = true;
		Debug.Log ("Car 2 moving");
		traffic2.GetComponent<CharterScript> ().enabled = true;
		Debug.Log ("Car 3 moving");
		traffic3.GetComponent<CharterScript> ().enabled = true;


		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
	}
	/// <summary>
	/// Level 6 detour after "Parking4": it points the arrow from TargetPod6 to TargetPod7 and opens
	/// "Parking7".
	/// </summary>
	IEnumerator stop9(){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine5");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		sb2.GetComponent<Animation> ().enabled = true;
		sb2.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		sb2.SetActive(false);
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		arrow.GetComponent<TargetPod6> ().enabled = false;
		arrow.GetComponent<TargetPod7> ().enabled = true;
		(GameObject.Find ("Parking7").GetComponent<BoxCollider>()).enabled = true;
		
		(GameObject.Find ("Parking6").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Ends the level 6 detour by pointing the arrow at "Parking2" with TargetPod2, which then
	/// leads through stop5 and stop6.
	/// </summary>
	IEnumerator stop10 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine5");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		sg2.GetComponent<Animation> ().enabled = true;
		sg2.GetComponent<movemwnt> ().enabled = true;
		yield return new WaitForSeconds(2);
		sg2.SetActive(false);
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
		arrow.GetComponent<TargetPod7> ().enabled = false;
		arrow.GetComponent<TargetPod2> ().enabled = true;
		(GameObject.Find ("Parking2").GetComponent<BoxCollider>()).enabled = true;
		
		(GameObject.Find ("Parking7").GetComponent<BoxCollider>()).enabled = false;
	}
	/// <summary>
	/// Triggered by "TR": it starts traffic and something, with their Animation and CharterScript,
	/// before the countdown. It holds the vehicle for the same 8.7 s as stop7 and leaves the target
	/// chain untouched.
	/// </summary>
	IEnumerator stop11 (){
		yield return new WaitForSeconds(0.1f);
		print ("In coroutine5");
		TimeController. isGamePaused = true;
		int i = 0;
		var index = new int[5];
		while(i < 5)
		{	
			if(lives[i].activeSelf == true)
			{
				lives[i].SetActive (false);
				index[i] = 1;
			}
			else
			{
				index[i] = 0;
			}
			i++;
		}
		pause.SetActive(false);
		brake.SetActive (false);
		gear.SetActive (false);
		race.SetActive (false);
		arrow.SetActive (false);
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = true;
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = false;
		
		traffic.GetComponent<Animation> ().enabled = true;
		traffic.GetComponent<CharterScript> ().enabled = true;
		something.GetComponent<Animation> ().enabled = true;
		something.GetComponent<CharterScript> ().enabled = true;
		yield return new WaitForSeconds(0.1f);
		stop_sprite.SetActive (true);
		five.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		five.SetActive (false);
		four.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		four.SetActive (false);
		three.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		three.SetActive (false);
		two.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		two.SetActive (false);
		one.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		one.SetActive (false);
		go.SetActive (true);
		yield return new WaitForSeconds(1);
		go.SetActive (false);
		stop_sprite.SetActive (false);


		// The restore order matches the other coroutines: pause flag off, saved lives back, HUD
		// on, then Rotation enabled before the rigidbody stops being kinematic.
		TimeController. isGamePaused = false;
		i = 0;
		while(i < 5)
		{	
			if(index[i] == 1)
			{
				lives[i].SetActive (true);
			}
			i++;
		}
		pause.SetActive(true);
		brake.SetActive (true);
		gear.SetActive (true);
		race.SetActive (true);
		arrow.SetActive (true);
		(GameObject.Find("van").GetComponent<Rotation>()).enabled = true;
		(GameObject.Find("van").GetComponent<Rigidbody>()).isKinematic = false;
	}

}
