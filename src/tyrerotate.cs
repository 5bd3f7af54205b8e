using UnityEngine;
public class tyrerotate : MonoBehaviour
{ 
	// Use this for initialization
	void Start()
	{}
	
	// Update is called once per frame
	void Update()
	{
		if(!CarController.apply_brakes)
		{
			// Fixed 4 degrees per frame, so spin speed follows frame rate.
			transform.Rotate(4f,0f,0f);
		}
	}
}
