/*
 * The build list and the prefabs, as the host's builders make them: only the objects the scripts
 * look up, with the scripts on them and their inspector values, and no art. A UI button is an
 * object with a BoxCollider at its own screen point; buttons take points on a grid (x 100 to 910,
 * y 100 and up) that the 3D level, at heights below 10, keeps clear of.
 */
using System;
using UnityEngine;

namespace Host {
	public static partial class Scenes {
		/// <summary>
		/// Counts the buttons made so far in the current scene and places the next one on the grid;
		/// Common resets it.
		/// </summary>
		static int buttons;

		public static void Register ()
		{
			// Clearing first means a second Register call does not leave duplicate scenes or
			// prefabs.
			Engine.Scenes.Clear ();
			Engine.Prefabs.Clear ();
			// Insertion order gives the build index: LoadingScene 0, menu 1, LevelSelect 2, Shop
			// 3, GameLevel 4, GameLevel2 5, CustomizeMenu 6, LevelEditor 7.
			Scene ("LoadingScene", () => {
			});
			Scene ("menu", Menu);
			Scene ("LevelSelect", LevelSelect);
			Scene ("Shop", Shop);
			Scene ("GameLevel", () => Level (false));
			Scene ("GameLevel2", () => Level (true));
			Scene ("CustomizeMenu", Garage);
			Scene ("LevelEditor", LevelEditor);
			// Prefab factories are registered here as well, though they are built only when
			// loaded.
			LevelPrefabs ();
			GaragePrefabs ();
		}

		static void Scene (string name, Action builder)
		{
			Engine.Scenes.Add (new System.Collections.Generic.KeyValuePair<string, Action> (name, builder));
		}

		// A named object with its components, under a parent.
		public static GameObject Make (string name, GameObject parent, params Type[] components)
		{
			GameObject go = new GameObject (name);
			if (parent != null) {
				// The parent is set before any position, so the overload below sets the world
				// position.
				go.transform.parent = parent.transform;
			}
			foreach (Type type in components) {
				go.AddComponent (type);
			}
			return go;
		}

		static GameObject Make (string name, GameObject parent, Vector3 position, params Type[] components)
		{
			GameObject go = Make (name, parent, components);
			go.transform.position = position;
			return go;
		}

		static GameObject Button (string name, GameObject parent, params Type[] components)
		{
			// Ten buttons per row: x is 100 + (n % 10) * 90 and y is 100 + (n / 10) * 60, so
			// button number 12 lands at (280, 160, 0).
			GameObject go = Make (name, parent, new Vector3 (100 + buttons % 10 * 90, 100 + buttons / 10 * 60, 0), components);
			// An 80 by 50 collider inside a 90 by 60 cell keeps neighbouring buttons from
			// overlapping.
			go.AddComponent<BoxCollider> ().size = new Vector3 (80, 50, 1);
			buttons++;
			return go;
		}

		static UILabel Label (string name, GameObject parent)
		{
			return Make (name, parent, typeof(UILabel)).GetComponent<UILabel> ();
		}

		static GameObject Hidden (GameObject go)
		{
			go.SetActive (false);
			return go;
		}

		public static Texture2D Texture (string name)
		{
			// A 1 by 1 texture; only its name is read.
			Texture2D texture = new Texture2D (1, 1);
			texture.name = name;
			return texture;
		}

		// What every scene holds: the UI camera, the main camera (under a rig in some scenes), the
		// loading curtain and the money label.
		static Camera Common (GameObject mainCameraParent, params Type[] mainCameraComponents)
		{
			// The builders call this before their first button, so each scene's grid starts at
			// (100, 100).
			buttons = 0;
			Camera ui = Make ("UICamera", null, new Vector3 (0, 0, -100), typeof(Camera)).GetComponent<Camera> ();
			Make ("Main Camera", mainCameraParent, typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
			foreach (Type type in mainCameraComponents) {
				// Finds the Main Camera just made, so the extra components land on it.
				GameObject.Find ("Main Camera").AddComponent (type);
			}
			GameObject loading = Make ("NGUI_LoadingUP", null, typeof(UIPanel), typeof(LoadingScreen));
			loading.GetComponent<LoadingScreen> ().UpperScreen = Make ("UpperScreen", loading, typeof(UITexture));
			loading.GetComponent<LoadingScreen> ().LowerScreen = Make ("LowerScreen", loading, typeof(UITexture));
			Make ("Line", loading, typeof(UITexture));
			Label ("MoneyLabel", null);
			return ui;
		}

		static void Menu ()
		{
			Make ("Save_score", null, typeof(Save_score), typeof(AudioSource));
			MenuSettings settings = Make ("MENU_SETTINGS", null, typeof(MenuSettings)).GetComponent<MenuSettings> ();
			settings.UseTextTutorial = true;
			settings.StartLevelFirst = true;
			settings.UseGoogleServices = true;
			Make ("MenuSong", null, typeof(MenuSongScript));
			GoogleScript google = Make ("GoogleGamesManager", null, typeof(GoogleScript)).GetComponent<GoogleScript> ();
			// Each public field of GoogleServicesSet except _1 is set to its own name.
			foreach (System.Reflection.FieldInfo code in typeof(GoogleScript.GoogleServicesSet).GetFields ()) {
				if (code.Name != "_1") {
					Inspector.Set (google, "GoogleServiceSettings." + code.Name, code.Name);
				}
			}
			// Called after the settings objects and before the first button.
			Common (null);

			GameObject login = Make ("FirstLogin", null);
			Button ("LoginYes", login);
			Button ("LoginNo", login);
			Button ("ach_btn", null);
			Button ("Menu_Highscore_Button", null);
			Button ("Send_btn", null);

			// x 1500 lies outside the button grid, and the wheel's 150 by 150 collider is added
			// separately.
			GameObject anchor = Make ("WheelAnchor", null, new Vector3 (1500, 300, 0), typeof(UIAnchor));
			WheelOfFortune wheel = Make ("WheelOfFortune", anchor, typeof(WheelOfFortune)).GetComponent<WheelOfFortune> ();
			wheel.gameObject.AddComponent<BoxCollider> ().size = new Vector3 (150, 150, 1);
			for (int piece = 1; piece <= 10; piece++) {
				Make ("Piece_" + piece, wheel.gameObject);
			}
			wheel.Stars_1 = Make ("Stars_1", anchor);
			wheel.Stars_2 = Make ("Stars_2", anchor);
			wheel.Stars_3 = Make ("Stars_3", anchor);

			dailybonus bonus = Make ("DailyBonus", null, typeof(dailybonus)).GetComponent<dailybonus> ();
			Make ("background", bonus.gameObject, typeof(UITexture));
			for (int day = 1; day <= 7; day++) {
				// dailyBonuses must already hold at least seven entries.
				bonus.dailyBonuses [day - 1] = Texture ("dailybonus" + day);
			}

			GameObject main = Make ("MainMenu", null, typeof(MainMenuScript));
			Button ("Play_btn", main);
			Button ("Shop_btn", main);
			Button ("more_btn", main);
		}

		static void LevelSelect ()
		{
			Camera ui = Common (null);
			Level_selection select = Make ("LevelSelection", null, typeof(Level_selection)).GetComponent<Level_selection> ();
			select.cc = ui;
			select.BackgroundPicture = Make ("BackgroundPicture", null, typeof(UITexture));
			select.Picture_1 = Texture ("Picture_1");
			select.Picture_2 = Texture ("Picture_2");
			select.W1 = Button ("Window_1", null);
			select.W2 = Button ("Window_2", null);
			for (int level = 1; level <= 16; level++) {
				// 16 level buttons, each with LVL and SCORE labels and a Lock child.
				GameObject button = Button ("LevelButton_" + level, null);
				Label ("LVL", button);
				Label ("SCORE", button);
				Make ("Lock", button);
			}
			Button ("BackButton", null);
			Button ("Shop_btn", null);
			Button ("more_btn", null);
		}

		static void Shop ()
		{
			Common (null);
			ShopScript shop = Make ("ShopScript", null, typeof(ShopScript)).GetComponent<ShopScript> ();
			shop.FBA = Label ("FBA", null).gameObject;
			shop.SLA = Label ("SLA", null).gameObject;
			for (int item = 1; item <= 8; item++) {
				// Sets the IAP IDs pack_1 to pack_8 by built field name.
				Inspector.Set (shop, "Item_" + item + "_IapID", "pack_" + item);
				Button ("Item_" + item, null);
			}
			Button ("BackButton", null);
			Button ("more_btn", null);
		}

		static void LevelEditor ()
		{
			Common (null);
			Make ("LevelGenerator", null, typeof(LevelGenerator));
			for (int i = 0; i < 6; i++) {
				// Six car spots along x 0 to -300 at z 0, and coin spots in line with them at z
				// 60.
				Make ("CarSpot_" + i, null, new Vector3 (-60 * i, 0, 0)).tag = "CarSpot";
				Make ("CoinSpot_" + i, null, new Vector3 (-60 * i, 0, 60)).tag = "CoinSpot";
				if (i < 3) {
					// Three truck spots, at x 0, -200 and -400 and z 120.
					Make ("TruckSpot_" + i, null, new Vector3 (-200 * i, 0, 120)).tag = "TruckSpot";
				}
			}
		}
	}
}
