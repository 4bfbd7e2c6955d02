using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests {
	public class SaveTests {
		[Fact]
		public void FirstStartWritesAFreshSaveThatTheNextStartLoads ()
		{
			string file = Path.GetTempFileName ();
			Game.Start ();
			Assert.Equal (0, Game.Pref ("Money"));
			Assert.Equal (3, Game.Pref ("Bought_FlashBack"));
			Assert.Equal (1, Game.Pref ("Bought_SkipLevel"));
			Assert.Equal (1, Game.Pref ("Area_0LevelsUnlocked"));
			Assert.Equal (1, Game.Pref ("Area_1LevelsUnlocked"));
			Save_score.Instance.AddMoney (500);
			Commands.PrefsPath = file;
			Game.Run ("quit");

			Game.Start (file: file);
			Assert.Contains ("Save Exist", Engine.Lines);
			Assert.Equal (500, Save_score.Instance.Money);
			Game.NoExceptions ();
		}
	}
}
