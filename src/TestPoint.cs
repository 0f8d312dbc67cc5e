using UnityEngine;

public class TestPoint : MonoBehaviour {
	public GameObject testPoint;
	public Vector3 testPosition;
	private Animator animator;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies testPoint's world position every frame. It throws if testPoint is unassigned.
		testPosition = testPoint.transform.position;
		
	}
}
