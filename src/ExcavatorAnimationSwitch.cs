/*
 * Handles calls from an excavator's animation. StartParticles spawns an effect prefab from
 * Resources, chosen by level, and moves it to a fixed world spot picked by PlayArea, level and the
 * car's TimesParked. SandIn and SandOut toggle a HasSand mesh and a matching saved flag. SandOut
 * and UpdateStreet ask the ConstructionLevelScript on GAME_SETTINGS to refresh streets. ToIdle
 * returns the animator to idle, unpauses the game and, after the second parking, tells the HUD to
 * go to the finish. None of these methods keep state of their own; each call reads
 * Save_score.Instance and the object named Car afresh.
 */
using UnityEngine;

public class ExcavatorAnimationSwitch : MonoBehaviour {

	/// <summary>
	/// Levels 1 to 7 load SandDropPrefab when the car has parked once and SandPickupPrefab
	/// otherwise. Levels 8 to 10 load SandPickupPrefab, 11 to 13 PavingPrefab and 14 to 16
	/// PaintingPrefab; for example, level 12 spawns PavingPrefab. Above level 16 no prefab is
	/// created and none of the placement cases below match. Where no case matches, such as level 1
	/// with TimesParked 1, the prefab keeps its own position.
	/// </summary>
	public void StartParticles() 
	{
		GameObject Effect = null;
		if (Save_score.Instance.current_lvl <= 7)
		{
			if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
			{
				Effect = (GameObject)Instantiate (Resources.Load("SandDropPrefab", typeof(GameObject)));
			}
			else 
			{
				Effect = (GameObject)Instantiate (Resources.Load("SandPickupPrefab", typeof(GameObject)));
			}
		}
		else if (Save_score.Instance.current_lvl <= 10)
		{
			Effect = (GameObject)Instantiate (Resources.Load("SandPickupPrefab", typeof(GameObject)));
		}
		else if (Save_score.Instance.current_lvl <= 13)
		{
			Effect = (GameObject)Instantiate (Resources.Load("PavingPrefab", typeof(GameObject)));
		}
		else if (Save_score.Instance.current_lvl <= 16)
		{
			Effect = (GameObject)Instantiate (Resources.Load("PaintingPrefab", typeof(GameObject)));
		}
		
		// PlayArea 1 uses one set of positions and any other value uses a second set. The level
		// tests are separate ifs, but at most one of them can be true.
		if (Save_score.Instance.PlayArea == 1)
		{
			if (Save_score.Instance.current_lvl == 1)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-10f,1f,-42f);
				}
			}
			if (Save_score.Instance.current_lvl == 2)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-26.79f,1f,-64.69f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-10f,1f,-42f);
				}
			}
			if (Save_score.Instance.current_lvl == 3)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-55.84f,1f,-35.89f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-79.55f,1f,-14.47f);
				}
			}
			if (Save_score.Instance.current_lvl == 4)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-82.54f,1f,-94.41f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-63.44f,1f,-111.75f);
				}
			}
			if (Save_score.Instance.current_lvl == 5)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-92.48f,1f,-142.62f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-112.1f,1f,-140.39f);
				}
			}
			if (Save_score.Instance.current_lvl == 6)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-48.49f,1f,-163.12f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-68.56f,1f,-115.08f);
				}
			}
			if (Save_score.Instance.current_lvl == 7)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-26.04f,1f,-122.12f);
				}
			}
			// Each group takes one level from each later tier (sand pickup, paving, painting). So
			// levels 8, 11 and 14 put their effect at the same two points, whichever kind of
			// effect it is.
			if (Save_score.Instance.current_lvl == 8  || Save_score.Instance.current_lvl == 11 || Save_score.Instance.current_lvl == 14)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-25f,0f,-67f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-55.84f,0f,-35.89f);
				}
			}
			if (Save_score.Instance.current_lvl == 9  || Save_score.Instance.current_lvl == 12 || Save_score.Instance.current_lvl == 15)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-82.54f,0f,-94.41f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-92.48f,0f,-142.62f);
				}
			}
			if (Save_score.Instance.current_lvl == 10  || Save_score.Instance.current_lvl == 13 || Save_score.Instance.current_lvl == 16)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-48.49f,0f,-163.12f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-26.04f,0f,-122.12f);
				}
			}
		}
		else 
		{
			// Same level and parking layout as the first area, with the second area's positions.
			// Here too, level 1 only moves the effect after the second parking.
			if (Save_score.Instance.current_lvl == 1)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-3f,1f,-100.41f);
				}
			}
			if (Save_score.Instance.current_lvl == 2)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-5.72f,0f,-64.02f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-18.71f,1f,-94.43f);
				}
			}
			if (Save_score.Instance.current_lvl == 3)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-33.33f,0f,-73.5f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-18.71f,1f,-94.43f);
				}
			}
			if (Save_score.Instance.current_lvl == 4)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-55.6897f,0f,-53.75576f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-18.71f,1f,-94.43f);
				}
			}
			if (Save_score.Instance.current_lvl == 5)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-67.82083f,0f,-25.75484f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-104.2355f,1f,-23.37686f);
				}
			}
			if (Save_score.Instance.current_lvl == 6)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-86.09129f,0f,-69.09197f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-107.3f,1f,-16.3f);
				}
			}
			if (Save_score.Instance.current_lvl == 7)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-88f,0f,-112f);
				}
			}
			if (Save_score.Instance.current_lvl == 8 || Save_score.Instance.current_lvl == 11 || Save_score.Instance.current_lvl == 14)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-7f,0f,-67f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-33.33f,0f,-73.5f);
				}
			}
			if (Save_score.Instance.current_lvl == 9  || Save_score.Instance.current_lvl == 12 || Save_score.Instance.current_lvl == 15)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-55.6897f,0f,-53.75576f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-67.82083f,0f,-25.75484f);
				}
			}
			if (Save_score.Instance.current_lvl == 10 || Save_score.Instance.current_lvl == 13 || Save_score.Instance.current_lvl == 16)
			{
				if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 1)
				{
					Effect.transform.position = new Vector3 (-86.09129f,0f,-69.09197f);
				}
				else if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
				{
					Effect.transform.position = new Vector3 (-88f,0f,-112f);
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the HasSand mesh and saves 1 under the PlayerPrefs key HasSand.
	/// </summary>
	public void SandIn()
	{
		GameObject.Find ("HasSand").GetComponent<MeshRenderer>().enabled = true;
		PlayerPrefs.SetInt ("HasSand",1);
	}
	/// <summary>
	/// Reverses SandIn, then refreshes the streets.
	/// </summary>
	public void SandOut()
	{
		GameObject.Find ("HasSand").GetComponent<MeshRenderer>().enabled = false;
		PlayerPrefs.SetInt ("HasSand",0);
		
		// Streets are refreshed when sand is unloaded, not when it is loaded.
		GameObject.Find ("GAME_SETTINGS").GetComponent<ConstructionLevelScript>().UpdateStreets();
	}
	
	/// <summary>
	/// Refreshes the streets without touching the sand state.
	/// </summary>
	public void UpdateStreet()
	{
		GameObject.Find ("GAME_SETTINGS").GetComponent<ConstructionLevelScript>().UpdateStreets();
	}
	
	
	/// <summary>
	/// Both branches set idle. Levels 1 to 7 also clear pickup and drop; later levels clear move
	/// instead.
	/// </summary>
	public void ToIdle()
	{
		Animator Anim = GetComponent<Animator>();
		if (Save_score.Instance.current_lvl <= 7)
		{
			Anim.SetBool ("pickup",false);
			Anim.SetBool ("idle",true);
			Anim.SetBool ("drop",false);
		}
		else 
		{
			Anim.SetBool ("idle",true);
			Anim.SetBool ("move",false);
		}
		// Unpauses the game whenever the excavator returns to idle.
		Save_score.Instance.Pause = false;
		// Only after the second parking is the HUD's GotoFinish flag raised.
		if (GameObject.Find ("Car").GetComponent<MainCarScript>().TimesParked == 2)
		{
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript>().GotoFinish = true;
		}
	}

}
