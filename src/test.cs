using UnityEngine;

public class test : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Runs once on first enable; unparented objects go to world origin.
        transform.localPosition = Vector3.zero;
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
