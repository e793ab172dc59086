/*
 * Sets the scene's ambient intensity on every frame from the player's awake flag, using the on and
 * off levels that LightToggle holds. A change to isAwake therefore shows up by the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightsManager : MonoBehaviour
{
	public GameObject LightLivingRoom;

	public GameObject LightKitchen;

	public GameObject LightWC;

	public GameObject LightBedRoom;

	private void Start()
	{
		if (Managers.Player.isAwake)
		{
			RenderSettings.ambientIntensity = LightToggle.ambientIntensityON;
		}
		else
		{
			RenderSettings.ambientIntensity = LightToggle.ambientIntensityOFF;
		}
	}

	private void Update()
	{
		if (Managers.Player.isAwake)
		{
			RenderSettings.ambientIntensity = LightToggle.ambientIntensityON;
		}
		else
		{
			RenderSettings.ambientIntensity = LightToggle.ambientIntensityOFF;
		}
	}
}
