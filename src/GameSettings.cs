/*
 * Holds per-level settings edited in the inspector and, on Awake, copies the AdditionalSettings
 * values into hidden public fields that other scripts read. Because Unity runs every Awake before
 * any Start, scripts that read these fields in Start already see the copied values. GModes carries
 * one flag per game mode, and StartingVehicle wraps a three-element int array.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSettings : MonoBehaviour {
	[SerializeField] private GModes GameModes;
	[SerializeField] private AdditionalSet AdditionalSettings;
	
	/// <summary>
	/// Defaults here only matter until Awake, when SetAllVariables overwrites every field in this
	/// group except ChangeItemWhenParked with the matching value from AdditionalSettings.
	/// </summary>
	[HideInInspector] public bool HealthBar;
	[HideInInspector] public int HealthAmmount = 100;
	[HideInInspector] public float DamageToScoreMultiplier = 1;
	[HideInInspector] public List<StartingVehicle> StartAsVehicle = new List<StartingVehicle>();
	
	[HideInInspector] public bool ChangeItemWhenParked;
	[HideInInspector] public bool ChangeFieldOfViewSwitch;
	[HideInInspector] public bool ChangeViewWhenGearSwitch;
	
	[HideInInspector] public bool Traffic;
	[HideInInspector] public bool MakeSpotsVisible;
	[HideInInspector] public int StartAtSpot;
	[HideInInspector] public int[] TimesToPark;
	
	
	
	[System.Serializable]
	public class StartingVehicle {
		public int[] v = new int[3];
	}
	
	[System.Serializable]
	public class GModes {
		public string _1 = "Choose 1 Game Mode";
		public bool GameMode_Parking;
		public bool GameMode_ParkMultiple;
		public bool GameMode_CollectAndParking;
		public bool GameMode_CarTransporter;
		public bool GameMode_ForkLift;
	}
	
	[System.Serializable]
	public class AdditionalSet {
		public string _0 = "---ChangesTheTopViewFOW---";
		public bool HealthBar;
		public int HealthAmmount = 100;
		public float DamageToScoreMultiplier = 1f;
		
		public string _1 = "---ChangeViewgearSwitch---";
		public bool ChangeFieldOfViewSwitch;
		public bool ChangeViewWhenGearSwitch;
		
		public string _2 = "---TrafficInTheGame---";
		public bool Traffic;
		
		public string _3 = "---ParkingSpotToSpawntheCar---";
		public int StartAtSpot;
		
		public string _4 = "---MakeAllParkingSpotsVisible---";
		public bool MakeSpotsVisible;
		
		public string _5 = "---Times you have to park---";
		public int[] TimesToPark = new int[25];
		
		public string _6 = "---Vehicle you start with in this level---";
		/// <summary>
		/// The 25 is only the list's starting capacity, so the list begins with no entries.
		/// </summary>
		public List<StartingVehicle> StartAsVehicle = new List<StartingVehicle>(25);
	}
	
	
	void Awake() {
		SetGameModePref();
		SetAllVariables();
	}
	
	
	void SetGameModePref() {
		
	}
	
	
	/// <summary>
	/// Copies AdditionalSettings field by field. TimesToPark and StartAsVehicle are reference
	/// types, so the public fields end up sharing the same array and list as AdditionalSettings,
	/// and a change made through either field is seen through both.
	/// </summary>
	void SetAllVariables() {
		HealthBar = AdditionalSettings.HealthBar;
		HealthAmmount = AdditionalSettings.HealthAmmount;
		DamageToScoreMultiplier = AdditionalSettings.DamageToScoreMultiplier;
		
		ChangeFieldOfViewSwitch = AdditionalSettings.ChangeFieldOfViewSwitch;
		ChangeViewWhenGearSwitch = AdditionalSettings.ChangeViewWhenGearSwitch;
		
		Traffic = AdditionalSettings.Traffic;
		StartAtSpot = AdditionalSettings.StartAtSpot;
		MakeSpotsVisible = AdditionalSettings.MakeSpotsVisible;
		TimesToPark = AdditionalSettings.TimesToPark;
		
		StartAsVehicle = AdditionalSettings.StartAsVehicle;
	}
}
