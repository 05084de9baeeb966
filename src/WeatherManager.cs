/*
 * Holds weather presets for each time of day and applies one at random to the scene.
 * SetRandomWeather picks from the night, evening or default list by GameStateManager.timeOfDay. It
 * then pushes the preset's colors into the sky camera, skybox, fog, ambient light and the
 * configured material lists, shows or hides the lens flare, and rolls rain or snow into
 * GameStateManager flags. The chosen preset is kept for GetActiveWeather, which returns null until
 * the first call. Material edits change the Material objects themselves, so every renderer sharing
 * them is affected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EchoLoginMaterial
{
	public Material material;
	public Vector4 value = Vector4.one;
}

[Serializable]
public class DefaultMaterial
{
	public Material material;
	public Color value = Color.white;
}

[Serializable]
public class Weather
{
	/// <summary>
	/// Also names the skybox: the material loaded is Resources "_Skybox/SkyboxMat_" followed by
	/// this name.
	/// </summary>
	public string weatherName;
	public bool hasWeatherEffects;
	public Color fogColor = Color.white;
	public Color ambientColor = Color.yellow;
	public Color diffuseColor = Color.gray;
	public Color bottomColor = Color.black;
	public bool hasLensFlare = true;
	public Vector3 lensFlarePosition = Vector3.zero;
	/// <summary>
	/// Left and Right turn the directional light 10 degrees about Y; Middle leaves it as is.
	/// </summary>
	public SunOrientation sunOrientation = SunOrientation.Middle;
}

public class WeatherManager : SingleMonoBehaviour<WeatherManager> {

	/// <summary>
	/// Null until SetRandomWeather has run.
	/// </summary>
	private Weather activeWeather;
	/// <summary>
	/// Filled from SceneObjectHolder on first use.
	/// </summary>
	private GameObject lensFlare;

	public List<Weather> weatherList = new List<Weather>();
	public List<Weather> eveningWeatherList = new List<Weather>();
	public List<Weather> nightWeatherList = new List<Weather>();

	public List<Material> affectedMaterialsCars = new List<Material> ();
	public List<Material> affectedMaterialsEchoLogin = new List<Material> ();
	public List<Material> affectedMaterialsCommon = new List<Material> ();

	public List<Material> affectedMaterialsForHighway = new List<Material> ();
	public List<Material> affectedMaterialsForDesert = new List<Material> ();
	public List<Material> affectedMaterialsForCity = new List<Material> ();
	public List<Material> affectedMaterialsForWinter = new List<Material> ();

	void Awake()
	{
	}

	public void SetRandomWeather()
	{
		List<Weather> _weatherList;

		// get weather list
		if(GameStateManager.timeOfDay == TimeOfDay.Night)
		{
			_weatherList = nightWeatherList;
		}
		else if(GameStateManager.timeOfDay == TimeOfDay.Evening)
		{
			_weatherList = eveningWeatherList;
		}
		else
		{
			_weatherList = weatherList;
		}

		// random select
		int randomIndex = UnityEngine.Random.Range(0, _weatherList.Count);
		Weather randomWeather = _weatherList[randomIndex];

		SceneObjectHolder.Instance.skyCamera.GetComponent<Camera>().backgroundColor = randomWeather.bottomColor;
		SceneObjectHolder.Instance.skyObject.GetComponent<Renderer>().material = Resources.Load("_Skybox/SkyboxMat_" + randomWeather.weatherName, typeof(Material)) as Material;
		RenderSettings.fogColor = randomWeather.fogColor;
		RenderSettings.ambientLight = randomWeather.ambientColor;
		if (randomWeather.sunOrientation == SunOrientation.Left) {
			// Rotate is relative, so each call on the same scene turns the light further.
			SceneObjectHolder.Instance.directionalLight.transform.Rotate (0f, -10f, 0f);
		} else if (randomWeather.sunOrientation == SunOrientation.Right) {
			SceneObjectHolder.Instance.directionalLight.transform.Rotate (0f, 10f, 0f);
		}

		// Diffuse (1, 0.5, 0) becomes (0.4, 0.2, 0) with alpha forced to 1, then is written to the
		// _echoRGBA vector property.
		Color echoLoginComp = randomWeather.diffuseColor * 0.4f;
		echoLoginComp.a = 1;
		foreach (Material material in affectedMaterialsEchoLogin) {
			material.SetVector ("_echoRGBA", new Vector4 (echoLoginComp.r, echoLoginComp.g, echoLoginComp.b, echoLoginComp.a));
		}

		// Car tint depends only on time of day, not on the preset: grey 0.85 by default, 0.55 in
		// the evening, 0.35 at night.
		Color overrideColor = new Color (.85f, .85f, .85f);
		if (GameStateManager.timeOfDay == TimeOfDay.Evening) {
			overrideColor = new Color (.55f, .55f, .55f);
		} else if (GameStateManager.timeOfDay == TimeOfDay.Night) {
			overrideColor = new Color (.35f, .35f, .35f);
		}
		foreach (Material material in affectedMaterialsCars) {
			material.color = overrideColor;
		}

		foreach (Material material in affectedMaterialsCommon) {
			material.color = randomWeather.diffuseColor;
		}

		// Only the current location's list is tinted; the other location lists keep their earlier
		// colors.
		if (GameStateManager.location == Location.Highway) {
			foreach (Material material in affectedMaterialsForHighway) {
				material.color = randomWeather.diffuseColor;
			}
		} else if (GameStateManager.location == Location.Desert) {
			foreach (Material material in affectedMaterialsForDesert) {
				material.color = randomWeather.diffuseColor;
			}
		} else if (GameStateManager.location == Location.City) {
			foreach (Material material in affectedMaterialsForCity) {
				material.color = randomWeather.diffuseColor;
			}
		} else if (GameStateManager.location == Location.Winter) {
			foreach (Material material in affectedMaterialsForWinter) {
				material.color = randomWeather.diffuseColor;
			}
		}
			
		// Starts true and is cleared where the flare is hidden, so it follows the flare's active
		// state.
		GameStateManager.isLensFlareActive = true;
		if (lensFlare == null) {
			lensFlare = SceneObjectHolder.Instance.lensFlare;
		}
		// City never shows the flare, whatever the preset says.
		if (GameStateManager.location != Location.City && randomWeather.hasLensFlare == true) {
			lensFlare.SetActive (true);
			lensFlare.transform.position = randomWeather.lensFlarePosition;
		} else {
			lensFlare.SetActive (false);
			GameStateManager.isLensFlareActive = false;
		}

		// weather effects
		if (Globals.showWeatherEffects == true && randomWeather.hasWeatherEffects == true) {
			// Values 0 to 3 are possible, so a preset with effects brings snow (Winter) or rain
			// (elsewhere) about one call in four.
			int randomValue = UnityEngine.Random.Range (0, 4);
			if (randomValue == 0) {
				if (GameStateManager.location == Location.Winter) {
					GameStateManager.isSnowing = true;
					GameStateManager.isRaining = false;
				} else {
					GameStateManager.isSnowing = false;
					GameStateManager.isRaining = true;
				}			
			} else {
				GameStateManager.isSnowing = false;
				GameStateManager.isRaining = false;
			}
		} else {
			// Both flags are cleared on every path without precipitation, so a previous call's
			// rain or snow does not carry over.
			GameStateManager.isSnowing = false;
			GameStateManager.isRaining = false;
		}

		activeWeather = randomWeather;
	}

	public Weather GetActiveWeather()
	{
		return activeWeather;
	}
}
