/*
 * Drives the garage scene, opened with "load 6", through host commands to check buying paints,
 * cars, parts and the custom plate with money, the undo of previews that are not bought, and that
 * choices come back on a revisit or after a restart on a saved PlayerPrefs file. The last tests
 * play levels to check the timed sale offer that finished levels start. Garage starts from empty
 * prefs and opens the scene, FinishLevel parks at both spots of a level, and Revisit reopens the
 * garage, after a quit and a start on a temporary prefs file when restart is true. Values are read
 * as the host prints them, so most checks compare strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests {
	public class GarageTests {
		static void Garage (params string[] lines)
		{
			Game.Start ();
			Game.Run ("load 6");
			Game.Run (lines);
		}

		/// <summary>
		/// Unlike the helper of this name in CrashTests, returns the text ("True" or "False") for
		/// direct comparison.
		/// </summary>
		static string Active (string name)
		{
			return Game.Get (name, "GameObject", "activeSelf");
		}

		/// <summary>
		/// Reads CarUserControl on the first car's spawned object, the car the garage shows on a
		/// first start.
		/// </summary>
		static string Car (string field)
		{
			return Game.Get ("Car_1(Clone)", "CarUserControl", field);
		}

		/// <summary>
		/// Parks at spot 1 and then spot 2 of the given level, putting the excavator's animation
		/// back to idle after each; the final 2.5 seconds are the wait after which the crash tests
		/// find the finished screen.
		/// </summary>
		static void FinishLevel (int level)
		{
			foreach (int spot in new[] { 1, 2 }) {
				Game.Run ("enter Excavator(Clone) HIT1", "enter Excavator(Clone) HIT2", "enter Excavator(Clone) parking_spot_" + level + "_" + spot, "wait 3.5", "anim HydraulicExcavator_anim ToIdle");
			}
			Game.Run ("wait 2.5");
		}

		[Fact]
		public void GarageBuysALockedPaintWithMoneyAndKeepsItAfterARestart ()
		{
			string file = Path.GetTempFileName ();
			Garage ();
			Assert.Equal ("True", Active ("Car_1(Clone)"));
			Assert.Equal ("True", Game.Get ("CustomizeMenu", "CustomizeMenu", "CarCorrect"));
			// No unlock button is shown while the car is on bought parts.
			Assert.Equal ("False", Active ("Icon_Unlock"));
			Game.Run ("click SelectPaintMenu");
			Assert.Equal ("False", Active ("Icon_1/Locked"));
			Assert.Equal ("True", Active ("Icon_3/Locked"));
			// Paint 3 is locked and costs 100; with no money Icon_Unlock opens NMM, and Money_No
			// closes it without buying.
			Game.Run ("click Icon_3");
			Assert.Equal ("True", Active ("Icon_Unlock"));
			Assert.Equal ("100", Game.Get ("CostLabel", "UILabel", "text"));
			Game.Run ("click Icon_Unlock");
			Assert.Equal ("True", Active ("NMM"));
			Game.Run ("click Money_No");
			Assert.Equal ("False", Active ("NMM"));
			Assert.Equal ("False", Car ("Bought_Paint_3"));

			// With 500 the purchase leaves 400, unlocks the icon and saves the flag as 2 under a
			// key of the car and paint numbers.
			Save_score.Instance.AddMoney (500);
			Game.Run ("click Icon_Unlock");
			Assert.Equal (400, Save_score.Instance.Money);
			Assert.Equal ("400", Game.Get ("MoneyLabel", "UILabel", "text"));
			Assert.Equal ("False", Active ("Icon_3/Locked"));
			Assert.Equal ("True", Car ("Bought_Paint_3"));
			Assert.Equal (2, Game.Pref ("Car_1_Bought_Paint_3"));
			// Setting PrefsPath before quit lets the restart below load the purchase; paint 4
			// stays locked.
			Commands.PrefsPath = file;
			Game.Run ("quit");

			Game.Start (file: file);
			Game.Run ("load 6", "click SelectPaintMenu");
			Assert.Equal ("True", Car ("Bought_Paint_3"));
			Assert.Equal ("False", Active ("Icon_3/Locked"));
			Assert.Equal ("True", Active ("Icon_4/Locked"));
			Game.NoExceptions ();
		}

		[Fact]
		public void IconArrowsPageThePaintsOneStepAndStopAtTheEnds ()
		{
			// One right click shifts the six icons by one paint, from 1-6 to 2-7.
			Garage ("click SelectPaintMenu", "click Icon_Right");
			Assert.Equal ("btnpaint2", Game.Get ("Icon_1/Background", "UITexture", "mainTexture.name"));
			Assert.Equal ("btnpaint7", Game.Get ("Icon_6/Background", "UITexture", "mainTexture.name"));
			// Four more clicks only reach paints 5-10: with 10 paints and 6 icons the first icon
			// stops at paint 5, so the last click is ignored.
			Game.Run ("click Icon_Right", "click Icon_Right", "click Icon_Right", "click Icon_Right");
			Assert.Equal ("btnpaint5", Game.Get ("Icon_1/Background", "UITexture", "mainTexture.name"));
			Assert.Equal ("btnpaint10", Game.Get ("Icon_6/Background", "UITexture", "mainTexture.name"));
			Game.Run ("click Icon_6");
			Assert.Equal ("10", Car ("SelectedPaint"));
			Game.Run ("key Escape");
			// Five left clicks are enough to get back to paints 1-6 from 5-10, as the paging stops
			// at paint 1.
			for (int i = 0; i < 5; i++) {
				Game.Run ("click Icon_Left");
			}
			Assert.Equal ("btnpaint1", Game.Get ("Icon_1/Background", "UITexture", "mainTexture.name"));
			Assert.Equal ("btnpaint6", Game.Get ("Icon_6/Background", "UITexture", "mainTexture.name"));
			Game.NoExceptions ();
		}

		[Fact]
		public void BuyingCar2SavesItAndShowsTheSpecialOffer ()
		{
			// Car 2's cost is set to 300 through the host; clicking its locked icon previews
			// Car_2(Clone) with that cost.
			Garage ("set CustomizeMenu CustomizeMenu Car_Cost_2 300", "click SelectCarMenu");
			Assert.Equal ("True", Active ("Icon_2/Locked"));
			Game.Run ("click Icon_2");
			Assert.Equal ("True", Active ("Car_2(Clone)"));
			Assert.Equal ("300", Game.Get ("CostLabel", "UILabel", "text"));
			Game.Run ("click Icon_Unlock");
			Assert.Equal ("True", Active ("NMM"));
			Assert.False (Save_score.Instance.Cars_Bought [1]);
			Game.Run ("click Money_No");

			// With 350 the purchase leaves 50, marks car 2 bought at index 1 with the flag under
			// Bought_Car_1, selects it and opens SpecialOffer.
			Save_score.Instance.AddMoney (350);
			Game.Run ("click Icon_Unlock");
			Assert.Equal (50, Save_score.Instance.Money);
			Assert.True (Save_score.Instance.Cars_Bought [1]);
			Assert.Equal (2, Game.Pref ("Bought_Car_1"));
			Assert.Equal (2, Game.Pref ("SelectedCar"));
			Assert.Equal ("False", Active ("Icon_2/Locked"));
			Assert.Equal ("True", Active ("SpecialOffer"));
			// OfferBG starts a store purchase that the host logs as not paid, so money stays 50
			// and the offer closes.
			Game.Run ("click OfferBG");
			Assert.Contains ("Unibiller: purchase of pack_9 not paid", Engine.Lines);
			Assert.Equal ("False", Active ("SpecialOffer"));
			Assert.Equal (50, Save_score.Instance.Money);

			// With 50 against paint 3's cost of 100, Money_Yes leads to the Shop scene and the
			// selection stays on paint 1.
			Game.Run ("click BackButton", "click SelectPaintMenu", "click Icon_3", "click Icon_Unlock", "click Money_Yes", "wait 3");
			Assert.Equal ("Shop", Application.loadedLevelName);
			Assert.Equal (1, Save_score.Instance.SelectedPaint);
			Assert.Equal (50, Save_score.Instance.Money);
			Game.NoExceptions ();
		}

		[Fact]
		public void LeavingAMenuUndoesWhatIsNotBoughtAndBackLeavesTheGarage ()
		{
			// A previewed locked paint makes CarCorrect false; the first BackButton undoes it and
			// stays in PaintMenu.
			Garage ("click SelectPaintMenu", "click Icon_5");
			Assert.Equal ("False", Game.Get ("CustomizeMenu", "CustomizeMenu", "CarCorrect"));
			Game.Run ("click BackButton");
			Assert.Equal ("1", Car ("SelectedPaint"));
			Assert.Equal (1, Save_score.Instance.SelectedPaint);
			Assert.Equal ("True", Active ("PaintMenu"));
			// Escape undoes a preview the same way; DoneButton returns to SelectMenu.
			Game.Run ("click Icon_4", "key Escape");
			Assert.Equal ("1", Car ("SelectedPaint"));
			Game.Run ("click DoneButton");
			Assert.Equal ("True", Active ("SelectMenu"));
			Assert.Equal ("False", Active ("PaintMenu"));

			// A previewed car left with Escape leaves car 1 selected and shown.
			Game.Run ("click SelectCarMenu", "click Icon_2", "key Escape");
			Assert.Equal ("1", Game.Get ("CustomizeMenu", "CustomizeMenu", "SelectedCar"));
			Assert.Equal (1, Save_score.Instance.SelectedCar);
			Assert.Equal ("True", Active ("Car_1(Clone)"));
			Game.Run ("click BackButton");
			Assert.Equal ("True", Active ("SelectMenu"));
			// BackButton from SelectMenu goes to the menu scene; SelectPlay goes to LevelSelect.
			Game.Run ("click BackButton", "wait 3");
			Assert.Equal ("menu", Application.loadedLevelName);

			Game.Run ("load 6", "click SelectPlay", "wait 3");
			Assert.Equal ("LevelSelect", Application.loadedLevelName);
			Game.NoExceptions ();
		}

		[Fact]
		public void EachPartShowsItsOwnCostAndLeavingRestoresTheLastBoughtOne ()
		{
			// A different cost per part lets each cost label be told apart.
			Garage ("set CustomizeMenu CustomizeMenu WheelCost 150", "set CustomizeMenu CustomizeMenu GlassCost 250",
				"set CustomizeMenu CustomizeMenu DecalsCost 350", "set CustomizeMenu CustomizeMenu NeonCost 450");
			Game.Run ("click SelectWheelMenu", "click Icon_3");
			Assert.Equal ("150", Game.Get ("CostLabel", "UILabel", "text"));
			Assert.Equal ("False", Game.Get ("CustomizeMenu", "CustomizeMenu", "CarCorrect"));
			// The first BackButton over an unbought wheel only undoes it, back to wheels 1 with
			// CarCorrect true; the next one leaves the menu.
			Game.Run ("click BackButton");
			Assert.Equal (1, Save_score.Instance.SelectedWheels);
			Assert.Equal ("True", Game.Get ("CustomizeMenu", "CustomizeMenu", "CarCorrect"));

			Game.Run ("click BackButton", "click SelectGlassMenu", "click Icon_2");
			Assert.Equal ("250", Game.Get ("CostLabel", "UILabel", "text"));
			// Exactly 250 buys glass 2 and leaves 0; glass 5 is then previewed, and Escape returns
			// to glass 2, the last bought, in PlayerPrefs too.
			Save_score.Instance.AddMoney (250);
			Game.Run ("click Icon_Unlock", "click Icon_5");
			Assert.Equal (0, Save_score.Instance.Money);
			Assert.Equal (5, Save_score.Instance.SelectedGlass);
			Game.Run ("key Escape");
			Assert.Equal (2, Save_score.Instance.SelectedGlass);
			Assert.Equal ("2", Car ("SelectedGlass"));
			Assert.Equal (2, Game.Pref ("SelectedGlass"));

			Game.Run ("click SelectNeonB", "click Icon_3");
			Assert.Equal ("450", Game.Get ("CostLabel", "UILabel", "text"));
			Game.Run ("click BackButton");
			Assert.Equal ("1", Car ("SelectedNeon"));

			// Decals 2 shows its own cost, and Escape restores 1 with CarCorrect true.
			Game.Run ("click BackButton", "click SelectDecalsMenu", "click Icon_2");
			Assert.Equal ("350", Game.Get ("CostLabel", "UILabel", "text"));
			Assert.Equal (2, Save_score.Instance.SelectedDecals);
			Game.Run ("key Escape");
			Assert.Equal (1, Save_score.Instance.SelectedDecals);
			Assert.Equal ("True", Game.Get ("CustomizeMenu", "CustomizeMenu", "CarCorrect"));
			Game.NoExceptions ();
		}

		[Fact]
		public void CustomPlateCostsMoneyAndTheTextFollowsTheInputWhileItsMenuIsOpen ()
		{
			Garage ("click SelectLicensePlateMenu");
			// The plate input stays disabled until the plate is bought; with no money the unlock
			// opens NMM.
			Assert.Equal ("False", Game.Get ("LicensePlateInput", "UIInput", "enabled"));
			Game.Run ("click LicensePlateUnlock");
			Assert.Equal ("True", Active ("NMM"));
			Assert.False (Save_score.Instance.CustomLicensePlate);
			Game.Run ("click Money_No");
			// With 150 the plate costs 100, leaving 50; the flag is saved as 2, the input enabled
			// and PlateLock hidden.
			Save_score.Instance.AddMoney (150);
			Game.Run ("click LicensePlateUnlock");
			Assert.True (Save_score.Instance.CustomLicensePlate);
			Assert.Equal (50, Save_score.Instance.Money);
			Assert.Equal (2, Game.Pref ("CustomLicensePlate"));
			Assert.Equal ("True", Game.Get ("LicensePlateInput", "UIInput", "enabled"));
			Assert.Equal ("False", Active ("PlateLock"));

			// While the plate menu is open a new input value is copied to both plate texts after a
			// short wait; after BackButton a new value no longer reaches them.
			Game.Run ("set LicensePlateInput UIInput value AB123", "wait 0.1");
			Assert.Equal ("AB123", Game.Get ("Car_1(Clone)/LicensePlateFront/TXT", "TextMesh", "text"));
			Assert.Equal ("AB123", Game.Get ("Car_1(Clone)/LicensePlateBack/TXT", "TextMesh", "text"));
			Game.Run ("click BackButton", "set LicensePlateInput UIInput value ZZ999", "wait 0.1");
			Assert.Equal ("AB123", Game.Get ("Car_1(Clone)/LicensePlateFront/TXT", "TextMesh", "text"));
			Game.NoExceptions ();
		}

		// Opens the garage again, after a quit and a start on the saved prefs when asked.
		static void Revisit (string file, bool restart = true)
		{
			// With restart false only the scene is reloaded in the same run, so one file serves
			// both paths.
			if (restart) {
				Commands.PrefsPath = file;
				Game.Run ("quit");
				Game.Start (file: file);
			}
			Game.Run ("load 6");
		}

		[Fact]
		public void EachCarKeepsItsOwnPartsSoABoughtSecondCarOpensOnItsFreeOnes ()
		{
			string file = Path.GetTempFileName ();
			Garage ("click SelectPaintMenu");
			Save_score.Instance.AddMoney (500);
			// A stored glass 4 for car 2 is set before car 2 is bought; the car is still expected
			// to open on its free parts, paint 1 and glass 1.
			Engine.Prefs ["Car_2_Selected_Glass"] = 4;
			Game.Run ("click Icon_3", "click Icon_Unlock", "click DoneButton", "click SelectCarMenu", "click Icon_2", "click Icon_Unlock");
			// 500 − 100 for paint 3 − 100 for car 2 at its default cost leaves 300.
			Assert.Equal (300, Save_score.Instance.Money);
			Assert.Equal ("True", Game.Get ("CustomizeMenu", "CustomizeMenu", "CarCorrect"));
			Assert.Equal ("1", Game.Get ("Car_2(Clone)", "CarUserControl", "SelectedPaint"));
			Assert.Equal ("1", Game.Get ("Car_2(Clone)", "CarUserControl", "OriginalSelectedGlass"));
			Game.Run ("click BackButton");
			Assert.Equal ("True", Active ("SelectMenu"));

			Revisit (file);
			Assert.Equal ("1", Game.Get ("Car_2(Clone)", "CarUserControl", "SelectedPaint"));
			// After the restart car 2 is shown; switching to car 1 brings back its bought paint 3.
			Game.Run ("click SelectCarMenu", "click Icon_1", "wait 0.02");
			Assert.Equal ("3", Car ("SelectedPaint"));
			Game.NoExceptions ();
		}

		[Fact]
		public void WheelColourAndNeonChoicesComeBackOnTheNextVisitAndStart ()
		{
			string file = Path.GetTempFileName ();
			Garage ("click SelectWheelMenu", "click SelectWheelColorB");
			Save_score.Instance.AddMoney (200);
			// Wheel colour 3 and neon 5 are bought from the 200 added.
			Game.Run ("click Icon_3", "click Icon_Unlock", "click DoneButton", "click SelectGlassMenu", "click SelectNeonB", "click Icon_5", "click Icon_Unlock", "click DoneButton");
			// The first pass checks the choices in the same run and the second after reloading
			// from the file.
			foreach (bool restart in new[] { false, true }) {
				Revisit (file, restart);
				Assert.Equal ("3", Car ("SelectedWheelsColor"));
				Assert.Equal ("5", Car ("SelectedNeon"));
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void PlateTextComesBackOnTheNextVisitAndStart ()
		{
			string file = Path.GetTempFileName ();
			Garage ("click SelectLicensePlateMenu");
			Save_score.Instance.AddMoney (200);
			// The plate is bought and given ABC123; each pass reopens the plate menu before
			// reading the back plate text.
			Game.Run ("click LicensePlateUnlock", "set LicensePlateInput UIInput value ABC123", "wait 0.1", "click DoneButton", "click SelectPaintMenu", "click Icon_2", "click Icon_Unlock");
			foreach (bool restart in new[] { false, true }) {
				Revisit (file, restart);
				Game.Run ("click SelectLicensePlateMenu", "wait 0.1");
				Assert.Equal ("ABC123", Game.Get ("Car_1(Clone)/LicensePlateBack/TXT", "TextMesh", "text"));
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void PreviousAndNextStepFromTheChoiceAndWrapAround ()
		{
			// PreviousPaint from paint 1 wraps to 10, which is locked and shows the unlock button
			// at 100; NextPaint wraps back to 1.
			Garage ("click SelectPaintMenu", "click PreviousPaint");
			Assert.Equal ("10", Car ("SelectedPaint"));
			Assert.Equal ("True", Active ("Icon_Unlock"));
			Assert.Equal ("100", Game.Get ("CostLabel", "UILabel", "text"));
			Game.Run ("click NextPaint");
			Assert.Equal ("1", Car ("SelectedPaint"));
			Game.Run ("click NextPaint");
			Assert.Equal ("2", Car ("SelectedPaint"));
			// Decals wrap the same way, between 1 and 7.
			Game.Run ("click BackButton", "click BackButton", "click SelectDecalsMenu", "click PreviousDecal");
			Assert.Equal ("7", Car ("SelectedDecals"));
			Game.Run ("click NextDecal");
			Assert.Equal ("1", Car ("SelectedDecals"));
			// Two NextCar clicks from car 1 return to car 1 and PreviousCar from it gives car 2,
			// so two cars are stepped through.
			Game.Run ("click BackButton", "click SelectCarMenu", "click NextCar", "click NextCar");
			Assert.Equal ("1", Game.Get ("CustomizeMenu", "CustomizeMenu", "SelectedCar"));
			Game.Run ("click PreviousCar");
			Assert.Equal ("2", Game.Get ("CustomizeMenu", "CustomizeMenu", "SelectedCar"));
			Game.NoExceptions ();
		}

		[Fact]
		public void RatingDialogOpensTheStoreOrAsksLater ()
		{
			// The rating dialog is activated through the host; Rate_Yes opens the store page,
			// saves AskForRating as 2 and hides the dialog, and Rate_Later saves 0.
			Garage ("call RGO GameObject SetActive True", "click Rate_Yes");
			Assert.Contains (Engine.Lines, line => line.StartsWith ("Application.OpenURL: market://details"));
			Assert.Equal (2, Game.Pref ("AskForRating"));
			Assert.Equal ("False", Active ("RGO"));
			Game.Run ("call RGO GameObject SetActive True", "click Rate_Later");
			Assert.Equal (0, Game.Pref ("AskForRating"));
			Assert.Equal ("False", Active ("RGO"));
			Game.NoExceptions ();
		}

		[Fact]
		public void TenthFinishedLevelStartsASaleThatTheNextLevelOffers ()
		{
			// Seeded at 9, the count reaches its tenth level on this finish, which starts a
			// 600-second sale and resets the count to 0; the range 599-601 allows for the clock
			// passing a second during the test.
			Game.Play (1, 2, new Dictionary<string, object> { { "nextspecialofftime", 9 } });
			Assert.Equal ("False", Active ("NGUI_LimitedOffer"));
			FinishLevel (2);
			Assert.InRange (Game.Pref ("saletime") - sale.GetUnixTime (), 599, 601);
			Assert.Equal (0, Game.Pref ("nextspecialofftime"));

			// The next level shows the offer while the sale runs; finishing it counts 1.
			Game.Run ("click next_btn", "wait 7");
			Assert.Equal ("True", Active ("NGUI_LimitedOffer"));
			FinishLevel (3);
			Assert.Equal (1, Game.Pref ("nextspecialofftime"));
			int money = Save_score.Instance.Money;
			// LimitedBG starts an unpaid purchase; money is unchanged, saletime is cleared to 0
			// and the offer hides.
			Game.Run ("click LimitedBG");
			Assert.Contains ("Unibiller: purchase of pack_10 not paid", Engine.Lines);
			Assert.Equal (money, Save_score.Instance.Money);
			Assert.Equal (0, Game.Pref ("saletime"));
			Assert.Equal ("False", Active ("NGUI_LimitedOffer"));
			Game.NoExceptions ();
		}

		[Fact]
		public void OfferShowsOnlyWhileTheSaleRunsAndItsButtonsClose ()
		{
			int end = sale.GetUnixTime () + 300;
			// A sale ending in 300 seconds shows the offer at the level start; finishing counts 3
			// to 4 without changing the sale end.
			Game.Play (1, 2, new Dictionary<string, object> { { "nextspecialofftime", 3 }, { "saletime", end } });
			Assert.Equal ("True", Active ("NGUI_LimitedOffer"));
			FinishLevel (2);
			Assert.Equal (4, Game.Pref ("nextspecialofftime"));
			Assert.Equal (end, Game.Pref ("saletime"));
			// LimitedQuit hides only the offer, leaving the finished screen.
			Game.Run ("click LimitedQuit");
			Assert.Equal ("False", Active ("NGUI_LimitedOffer"));
			Assert.Equal ("True", Active ("NGUI_LevelFinishedScreen"));

			// A sale that ended a second ago shows no offer in the garage; one ending in 60
			// seconds does.
			Game.Start (new Dictionary<string, object> { { "saletime", sale.GetUnixTime () - 1 } });
			Game.Run ("load 6");
			Assert.Equal ("False", Active ("NGUI_LimitedOffer"));
			Game.Start (new Dictionary<string, object> { { "saletime", sale.GetUnixTime () + 60 } });
			Game.Run ("load 6");
			Assert.Equal ("True", Active ("NGUI_LimitedOffer"));
			// LimitedQuit keeps the sale running; LimitedBG ends it, with the unpaid purchase
			// leaving money at 0.
			Game.Run ("click LimitedQuit");
			Assert.Equal ("False", Active ("NGUI_LimitedOffer"));
			Assert.NotEqual (0, Game.Pref ("saletime"));
			Game.Run ("load 6", "click LimitedBG");
			Assert.Contains ("Unibiller: purchase of pack_10 not paid", Engine.Lines);
			Assert.Equal (0, Game.Pref ("saletime"));
			Assert.Equal ("False", Active ("NGUI_LimitedOffer"));
			Assert.Equal (0, Save_score.Instance.Money);
			Game.NoExceptions ();
		}
	}
}
