/*
 * Spins the object each frame around the one Euler axis chosen in the inspector.
 */
using UnityEngine;

public class sPassiveRotation : MonoBehaviour
{
	public RotationAxis axis;
	public float rotationSpeed;
	
	public enum RotationAxis
	{
		xAxis,
		yAxis,
		zAxis
	};
	
	/// <summary>
	/// rotationSpeed is added in degrees every frame, so the real turning rate grows with frame
	/// rate.
	/// </summary>
	void Update () 
	{
		if(axis == RotationAxis.xAxis)
			 transform.eulerAngles += new Vector3(rotationSpeed, 0, 0);
		if(axis == RotationAxis.yAxis)
			 transform.eulerAngles += new Vector3(0, rotationSpeed, 0);
		if(axis == RotationAxis.zAxis)
			 transform.eulerAngles += new Vector3(0, 0, rotationSpeed);
	}
}
