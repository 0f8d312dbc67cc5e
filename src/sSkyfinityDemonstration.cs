/*
 * Swaps the scene skybox whenever the shared index changes. NextSky and PreviousSky only shift the
 * index, and Update wraps it and applies the material.
 */
using UnityEngine;

public class sSkyfinityDemonstration : MonoBehaviour
{
	/// <summary>
	/// The index is static, so every instance shares it and reacts to any change.
	/// </summary>
	static public int skybox;
	public Material[] skyboxes;
	int skyboxBefore;
	
	void Update()
	{
		// Both fields start at 0, so no skybox is applied until the index first changes.
		if (skyboxBefore != skybox)
		{
			if (skyboxes == null)
			{
				Debug.Log("70:30 - No skybox materials assigned to the game object");	
				return;
			}
			else if (skybox >= skyboxes.Length)
			{
				Debug.Log("70:30 - sky not existing, switching to first sky");
				skybox = 0;
			}
			else if (skybox < 0)
			{
				Debug.Log("70:30 - reaching first sky, cycling to last sky in the array");
				skybox = skyboxes.Length - 1;
			}
			
			RenderSettings.skybox = skyboxes[skybox];			
			skyboxBefore = skybox;
		}			
	}
	
	#region SkyboxSetup
	public void NextSky()
	{
		skybox++;
	}
	
	public void PreviousSky()
	{
		skybox--;
	}
	#endregion
}
