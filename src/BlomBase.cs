/*
 * Sets its Animator speed to 1.5 on Start. CallThrow spawns the grenade prefab at ThrowPoint's
 * position and rotation, and CallDestory re-enables the weapon object before destroying this one.
 */
using UnityEngine;

public class BlomBase : MonoBehaviour {

	public Transform ThrowPoint;

	public GameObject weapon;

	public GameObject WgrenadePrefab;
    
	private Animator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		animator.speed = 1.5f;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CallThrow()
    {

		cf_Utility.Instantiate (WgrenadePrefab, ThrowPoint.position, ThrowPoint.rotation);

	}

	public void CallDestory()
    {

		weapon.SetActive (true);
		cf_Utility.Destroy (this.gameObject);
	}




}
