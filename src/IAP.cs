/*
 * Marks its GameObject to survive scene loads; Update does nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class IAP : MonoBehaviour
{

	void Start ()
	{
		DontDestroyOnLoad (gameObject);
	}


	void Update ()
	{

	}
}
