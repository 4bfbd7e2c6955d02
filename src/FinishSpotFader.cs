/*
 * Pulses the renderer material's alpha by 0.002 per frame, turning back once it drops below
 * MinFade or rises above MaxFade, so the speed depends on frame rate.
 */
using UnityEngine;

public class FinishSpotFader : MonoBehaviour
{
	private bool Switch = false;

	public float MinFade = 0.1f;
	public float MaxFade = 0.2f;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		Color FadeColor = renderer.material.color;
		
		if (Switch)
		{
			FadeColor.a -= 0.002f;
			if (FadeColor.a < MinFade)
			{
				Switch = false;
			}
		}
		else 
		{
			FadeColor.a += 0.002f;
			if (FadeColor.a > MaxFade)
			{
				Switch = true;
			}
		}
		
		renderer.material.color = FadeColor;
	}
}
