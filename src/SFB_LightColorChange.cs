/*
 * Flickers the attached Light by applying a random entry of colors whenever a random countdown
 * between minTime and maxTime expires.
 */
using UnityEngine;

public class SFB_LightColorChange : MonoBehaviour
{
	public Color[] colors;

	public float minTime = 0.1f;

	public float maxTime = 0.25f;

	private float curTime;

	public bool everyFrame;

	private Color curColor;

	private void Update()
	{
		if (colors.Length != 0)
		{
			curTime = Mathf.Clamp(curTime - Time.deltaTime, 0f, maxTime);
			// everyFrame skips the countdown, so the colour changes on every Update.
			if (curTime == 0f || everyFrame)
			{
				curTime = Random.Range(minTime, maxTime);
				GetComponent<Light>().color = colors[Random.Range(0, colors.Length)];
			}
		}
	}
}
