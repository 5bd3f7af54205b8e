/*
 * Shortly after the scene starts, switches to a missions screen: disables the main camera's
 * TimeController and the van's Rotation, hides the HUD objects and shows missions.
 */
using UnityEngine;
using System.Collections;

public class spritRender : MonoBehaviour {
	public GameObject missions,time,pause,life1,life2,life3,life4,life5,brake,gear,race;

	// Use this for initialization
	void Start () {
		StartCoroutine("sprite_display");
		print("In the start function");
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator sprite_display(){
		// Waits 0.1 seconds of scaled game time before changing anything.
		yield return new WaitForSeconds(0.1f);
		GameObject.FindWithTag("MainCamera").GetComponent<TimeController>().enabled=false;
		GameObject.Find("van").GetComponent<Rotation>().enabled=false;
		time.SetActive(false);
		life1.SetActive(false);
		life2.SetActive(false);
		life3.SetActive(false);
		life4.SetActive(false);
		life5.SetActive(false);
		pause.SetActive(false);
		brake.SetActive(false);
		gear.SetActive(false);
		race.SetActive(false);
		missions.SetActive(true);
	}
}
