/*
 * A car's customisation, on the garage cars (Cars/Car_N) and on the level vehicles: the selected
 * paint, wheels, wheel colour, decals, glass and neon, the selection last confirmed as bought
 * (OriginalSelected...), and which items of each kind are bought. Bought items and the selection
 * are kept in PlayerPrefs per car, under the car's name, bought as 2, as Save_score stores its
 * flags; the first item of each kind is free. The selection is also copied to Save_score. How each
 * part looks is art, not set here.
 */
using UnityEngine;

public class CarUserControl : MonoBehaviour {
	public GameObject Body;

	public int SelectedPaint = 1;
	public int SelectedWheels = 1;
	public int SelectedWheelsColor = 1;
	public int SelectedDecals = 1;
	public int SelectedGlass = 1;
	public int SelectedNeon = 1;

	public int OriginalSelectedPaint = 1;
	public int OriginalSelectedWheels = 1;
	public int OriginalSelectedWheelsColor = 1;
	public int OriginalSelectedDecals = 1;
	public int OriginalSelectedGlass = 1;
	public int OriginalSelectedNeon = 1;

	public bool Bought_Paint_1 = true;
	public bool Bought_Paint_2;
	public bool Bought_Paint_3;
	public bool Bought_Paint_4;
	public bool Bought_Paint_5;
	public bool Bought_Paint_6;
	public bool Bought_Paint_7;
	public bool Bought_Paint_8;
	public bool Bought_Paint_9;
	public bool Bought_Paint_10;

	public bool Bought_WheelsColor_1 = true;
	public bool Bought_WheelsColor_2;
	public bool Bought_WheelsColor_3;
	public bool Bought_WheelsColor_4;
	public bool Bought_WheelsColor_5;
	public bool Bought_WheelsColor_6;
	public bool Bought_WheelsColor_7;
	public bool Bought_WheelsColor_8;
	public bool Bought_WheelsColor_9;
	public bool Bought_WheelsColor_10;

	public bool Bought_Glass_1 = true;
	public bool Bought_Glass_2;
	public bool Bought_Glass_3;
	public bool Bought_Glass_4;
	public bool Bought_Glass_5;
	public bool Bought_Glass_6;
	public bool Bought_Glass_7;
	public bool Bought_Glass_8;
	public bool Bought_Glass_9;
	public bool Bought_Glass_10;

	public bool Bought_Neon_1 = true;
	public bool Bought_Neon_2;
	public bool Bought_Neon_3;
	public bool Bought_Neon_4;
	public bool Bought_Neon_5;
	public bool Bought_Neon_6;
	public bool Bought_Neon_7;
	public bool Bought_Neon_8;
	public bool Bought_Neon_9;
	public bool Bought_Neon_10;

	public bool Bought_Wheels_1 = true;
	public bool Bought_Wheels_2;
	public bool Bought_Wheels_3;
	public bool Bought_Wheels_4;
	public bool Bought_Wheels_5;
	public bool Bought_Wheels_6;
	public bool Bought_Wheels_7;
	public bool Bought_Wheels_8;
	public bool Bought_Wheels_9;
	public bool Bought_Wheels_10;
	public bool Bought_Wheels_11;
	public bool Bought_Wheels_12;
	public bool Bought_Wheels_13;
	public bool Bought_Wheels_14;

	public bool Bought_Decals_1 = true;
	public bool Bought_Decals_2;
	public bool Bought_Decals_3;
	public bool Bought_Decals_4;
	public bool Bought_Decals_5;
	public bool Bought_Decals_6;
	public bool Bought_Decals_7;

	void Start () {
		LoadBought("Paint", 10);
		LoadBought("WheelsColor", 10);
		LoadBought("Glass", 10);
		LoadBought("Neon", 10);
		LoadBought("Wheels", 14);
		LoadBought("Decals", 7);

		SelectedPaint = LoadSelected("Paint");
		SelectedWheels = LoadSelected("Wheels");
		SelectedWheelsColor = LoadSelected("WheelsColor");
		SelectedDecals = LoadSelected("Decals");
		SelectedGlass = LoadSelected("Glass");
		SelectedNeon = LoadSelected("Neon");

		OriginalSelectedPaint = SelectedPaint;
		OriginalSelectedWheels = SelectedWheels;
		OriginalSelectedWheelsColor = SelectedWheelsColor;
		OriginalSelectedDecals = SelectedDecals;
		OriginalSelectedGlass = SelectedGlass;
		OriginalSelectedNeon = SelectedNeon;
	}

	string Key (string Name) {
		return gameObject.name.Replace("(Clone)", string.Empty) + "_" + Name;
	}

	string BoughtKey (string Kind, int ID) {
		return Key("Bought_" + Kind + "_" + ID);
	}

	// The car's saved choice of a kind when it owns that item, else the free first item.
	int LoadSelected (string Kind) {
		int ID = PlayerPrefs.GetInt(Key("Selected_" + Kind));
		if (ID < 1 || !(bool)GetType().GetField("Bought_" + Kind + "_" + ID).GetValue(this)) {
			return 1;
		}
		return ID;
	}

	void LoadBought (string Kind, int Total) {
		for (int i = 1; i <= Total; i++) {
			if (PlayerPrefs.GetInt(BoughtKey(Kind, i)) == 2) {
				GetType().GetField("Bought_" + Kind + "_" + i).SetValue(this, true);
			}
		}
	}

	// Type is the word CustomizeMenu passes: Paint, WheelsColor, Glass, Neon, Wheel or Decal.
	public void UnlockItem (string Type, int ID) {
		string Kind = Type;
		if (Type == "Wheel") {
			Kind = "Wheels";
		}
		if (Type == "Decal") {
			Kind = "Decals";
		}
		GetType().GetField("Bought_" + Kind + "_" + ID).SetValue(this, true);
		PlayerPrefs.SetInt(BoughtKey(Kind, ID), 2);
	}

	public void SetCarCustomization () {
		Save_score.Instance.SelectedPaint = SelectedPaint;
		Save_score.Instance.SelectedWheels = SelectedWheels;
		Save_score.Instance.SelectedWheelColor = SelectedWheelsColor;
		Save_score.Instance.SelectedDecals = SelectedDecals;
		Save_score.Instance.SelectedGlass = SelectedGlass;
		PlayerPrefs.SetInt(Key("Selected_Paint"), SelectedPaint);
		PlayerPrefs.SetInt(Key("Selected_Wheels"), SelectedWheels);
		PlayerPrefs.SetInt(Key("Selected_WheelsColor"), SelectedWheelsColor);
		PlayerPrefs.SetInt(Key("Selected_Decals"), SelectedDecals);
		PlayerPrefs.SetInt(Key("Selected_Glass"), SelectedGlass);
		PlayerPrefs.SetInt(Key("Selected_Neon"), SelectedNeon);
		Save_score.Instance.save_on_android();
	}

	public void BackToOriginal () {
		SelectedPaint = OriginalSelectedPaint;
		SelectedWheels = OriginalSelectedWheels;
		SelectedWheelsColor = OriginalSelectedWheelsColor;
		SelectedDecals = OriginalSelectedDecals;
		SelectedGlass = OriginalSelectedGlass;
		SelectedNeon = OriginalSelectedNeon;
		SetCarCustomization();
	}
}
