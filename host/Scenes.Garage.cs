/*
 * The garage scene (CustomizeMenu, build index 6) and its car prefabs Cars/Car_1 and Cars/Car_2.
 * Icon textures are blank placeholders named as CustomizeMenu parses them (btncar1, btnpaint3...).
 */
using UnityEngine;

namespace Host {
	public static partial class Scenes {
		static void GaragePrefabs ()
		{
			// name is declared inside the loop, so each factory captures its own "Car_1" or
			// "Car_2".
			for (int number = 1; number <= 2; number++) {
				string name = "Car_" + number;
				Engine.Prefabs ["Cars/" + name] = () => {
					// Each call of the factory builds a new object tree.
					GameObject car = Make (name, null, typeof(CarUserControl));
					// Body is a plain child object that is assigned to the script's field.
					car.GetComponent<CarUserControl> ().Body = Make ("Body", car);
					// Each plate gets its own "TXT" child with a TextMesh, so the two plates share
					// a child name but not an object.
					Make ("TXT", Make ("LicensePlateFront", car), typeof(TextMesh));
					Make ("TXT", Make ("LicensePlateBack", car), typeof(TextMesh));
					return car;
				};
			}
		}

		static void Garage ()
		{
			GameObject customCam = Make ("CustomCam", null);
			// Passing customCam makes Main Camera its child; Common also resets the button grid,
			// so it runs before the first Button.
			Common (customCam);
			CustomizeMenu menu = Make ("CustomizeMenu", null, typeof(CustomizeMenu)).GetComponent<CustomizeMenu> ();
			menu.TotalCarAmmount = 2;
			menu.TotalWheelAmmount = 14;
			menu.TotalPaintAmmount = 10;
			// ChangeDecal and the decal icon paging count one decal more than this: seven decals.
			menu.TotalDecalAmmount = 6;
			menu.TotalNeonAmmount = 10;
			menu.TotalGlassAmmount = 10;
			menu.CustomCam = customCam;
			// icons and counts are paired by index: btncar1 to btncar18, btndecail1 to btndecail7
			// (the seven decals), and so on, 69 textures in all.
			string[] icons = { "btncar", "btndecail", "btnglass", "btnneon", "btnpaint", "btnwheel" };
			int[] counts = { 18, 7, 10, 10, 10, 14 };
			for (int kind = 0; kind < icons.Length; kind++) {
				for (int i = 1; i <= counts [kind]; i++) {
					// Set by name through Inspector because the names are built at run time and
					// private fields are reached too.
					Inspector.Set (menu, icons [kind] + i, Texture (icons [kind] + i));
				}
			}

			menu.IconHolder = Make ("IconHolder", null);
			// Six icon slots, Icon_1 to Icon_6, each with a Background texture and a Locked child.
			for (int i = 1; i <= 6; i++) {
				GameObject icon = Button ("Icon_" + i, menu.IconHolder);
				Make ("Background", icon, typeof(UITexture));
				Make ("Locked", icon);
				Inspector.Set (menu, "Icon_" + i, icon);
			}
			menu.Icon_Left = Button ("Icon_Left", menu.IconHolder);
			menu.Icon_Right = Button ("Icon_Right", menu.IconHolder);
			menu.Icon_Unlock = Button ("Icon_Unlock", null);
			Label ("CostLabel", menu.Icon_Unlock);
			menu.LicensePlateInput = Make ("LicensePlateInput", null, typeof(UIInput));
			// The input starts as "Driver" and its saved key is "LicensePlate".
			menu.LicensePlateInput.GetComponent<UIInput> ().value = "Driver";
			menu.LicensePlateInput.GetComponent<UIInput> ().savedAs = "LicensePlate";

			menu.SelectMenu = Make ("SelectMenu", null);
			foreach (string name in new[] { "SelectCarMenu", "SelectLicensePlateMenu", "SelectGlassMenu", "SelectPaintMenu", "SelectWheelMenu", "SelectDecalsMenu", "SelectPlay" }) {
				Button (name, menu.SelectMenu);
			}
			menu.CarMenu = Make ("CarMenu", null);
			Button ("PreviousCar", menu.CarMenu);
			Button ("NextCar", menu.CarMenu);
			menu.PaintMenu = Make ("PaintMenu", null);
			menu.SelectedBody_1 = Button ("SelectedBody_1", menu.PaintMenu);
			foreach (string name in new[] { "PreviousPaint", "NextPaint", "PreviousDecal", "NextDecal" }) {
				Button (name, menu.PaintMenu);
			}
			menu.WheelMenu = Make ("WheelMenu", null);
			foreach (string name in new[] { "SelectWheelB", "SelectWheelColorB", "PreviousWheel", "NextWheel", "PreviousWheelColor", "NextWheelColor" }) {
				Button (name, menu.WheelMenu);
			}
			menu.GlassMenu = Make ("GlassMenu", null);
			foreach (string name in new[] { "SelectGlassB", "SelectNeonB", "PreviousGlass", "NextGlass" }) {
				Button (name, menu.GlassMenu);
			}
			menu.NeonMenu = Make ("NeonMenu", null);
			menu.LicensePlateMenu = Make ("LicensePlateMenu", null);
			menu.PlateUnlock = Make ("PlateUnlock", menu.LicensePlateMenu);
			menu.PlateLock = Make ("PlateLock", menu.LicensePlateMenu);
			Button ("LicensePlateUnlock", menu.PlateLock);

			menu.DoneB = Button ("DoneButton", null);
			menu.Lock = Make ("Lock", null);
			menu.Unlock = Make ("Unlock", null);
			// NMM, RGO and SpecialOffer are built inactive, so Active lookups and clicks fail on
			// them until something activates them.
			menu.NMM = Hidden (Make ("NMM", null));
			Button ("Money_Yes", menu.NMM);
			Button ("Money_No", menu.NMM);
			menu.RGO = Hidden (Make ("RGO", null));
			foreach (string name in new[] { "Rate_Yes", "Rate_Later", "Rate_Never" }) {
				Button (name, menu.RGO);
			}
			menu.SpecialOffer = Hidden (Make ("SpecialOffer", null));
			Button ("OfferBG", menu.SpecialOffer);
			Button ("OfferQuit", menu.SpecialOffer);
			// The limited offer carries the sale script, and its two buttons are its children.
			menu.LimitedOffer = Make ("NGUI_LimitedOffer", null, typeof(sale));
			Button ("LimitedBG", menu.LimitedOffer);
			Button ("LimitedQuit", menu.LimitedOffer);
			Button ("Shop_btn", null);
			Button ("more_btn", null);
			Button ("BackButton", null);
		}
	}
}
