/*
 * A thrown object that, on Start, gets an impulse along the main camera's ray through the point at
 * mid-width and three-quarters height of the screen. On its first collision with a layer-28 object
 * it hands Boom to cf_Timer.In with 0.6. Boom sends BlomHurt to every "zombie" child of Enemies
 * within 3 units, spawns the explosion and destroys itself.
 */
using UnityEngine;

public class Baozha : MonoBehaviour {

	private Transform CrossHair;
	private Vector3 point;
	private bool isActive;

    public GameObject ExplosionPrefab;
	// Use this for initialization
	void Start () {
		isActive = true;
        point = new Vector3(Screen.width / 2, 3 * Screen.height / 4, 0);

        Ray ray = Camera.main.ScreenPointToRay(point);
		GetComponent<Rigidbody>().AddForce(ray.direction * 0.8f,ForceMode.Impulse);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter (Collision collision) 
    {
		if (isActive && collision.collider.gameObject.layer == 28) {
			// Cleared before scheduling, so further collisions can't queue Boom a second time.
			isActive = false;
			cf_Timer.In(0.6f, Boom);

		}

	}

	void Boom()
    {
		//消灭范围内的僵尸
	

		GameObject go = GameObject.Find("Enemies");
		if (go) {
			foreach (Transform child in go.transform) {
				if (child.tag == "zombie") {
					if (Vector3.Distance (child.position, transform.position) < 3.0f) {
						child.SendMessage("BlomHurt",SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		cf_Utility.Instantiate (ExplosionPrefab, transform.position, ExplosionPrefab.transform.rotation);
		cf_Utility.Destroy (this.gameObject);
	}

}
