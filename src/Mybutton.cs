/*
 * Tests whether the ray through the mouse cursor hits a given GameObject first, using Camera.main
 * or a camera passed in. Start stores an instance in the static mybutton, and both static
 * HitChecker overloads reach Basichit through it.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {
    RaycastHit hit;
    Ray ray;
    public static Mybutton mybutton;
	// Use this for initialization
	void Start () {
        mybutton = new Mybutton();
	}
    public static bool HitChecker(GameObject button)
    {
        return mybutton.Basichit(button);
    }
    public static bool HitChecker(GameObject button,Camera hcamera)
    {
        return mybutton.Basichit(button,hcamera);
    }
    public bool Basichit(GameObject button)
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Raycast reports only the nearest collider, so a button behind another collider gives
        // false.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject == button)
            {
                

                return true;
            }
            return false;
        }
        return false;
    }
    public bool Basichit(GameObject button, Camera camera)
    {
        ray = camera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject == button)
            {

                return true;
            }
            return false;
        }
        return false;
    }
}
