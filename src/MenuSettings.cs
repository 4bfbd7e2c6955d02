/*
 * Holds menu option flags on one object that survives scene loads. On Awake a copy destroys itself
 * if it isn't the object GameObject.Find returns for the name MENU_SETTINGS; the object is then
 * marked DontDestroyOnLoad and SetAllVariables runs. The string fields hold notes describing each
 * flag.
 */
using UnityEngine;

public class MenuSettings : MonoBehaviour 
{
	public bool HasGarage;	
	public bool StartLevelFirst;	
	public bool ContinueAfterFristLevel ;
	public bool UseTextTutorial;
	public bool UseGoogleServices;
	
		
	[System.Serializable]
	public class StartingVehicle
	{		
		public  int[] v = new int[3];
	}
	
	[SerializeField] GModes GameModes;
		
	[System.Serializable]
	public class GModes
	{
		public bool Nothing;
		public string _0 = "Text";
		
	}
		
	public string _0= "If the game has a garage to choose cars etc";
	
	
	public string _1= "Play a level before going to other scene.";
	public string _2= "if StartLevelFirst continue to play after level 1";
	public string _2_1= "otherwise it goes to garage or levelselect.";
	public string _3= "Use 2d NGUI text Tutorial [text on screen]";
	public string _4= "Use Google Services";
	
	void Awake()
	{
		if(GameObject.Find("MENU_SETTINGS") != gameObject)
		{
			Destroy (gameObject);
		}
		
		DontDestroyOnLoad (transform.gameObject);
		
		
		SetAllVariables();
	}



	
	void SetAllVariables()
	{
	}
	
	
}
