/*
 * A component whose Start and Update are both empty, so it does nothing at runtime.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{

	void Start ()
	{
	
	}


	void Update ()
	{
	
	}
}
