/*
 * Tests startup, saving, restoring, offline earnings, reset and back-key handling by running level
 * 0 through the text host. Each test starts a Play on its own temporary PlayerPrefs file, drives
 * it with commands, and checks host output and script fields. Some tests also read PlayerPrefs or
 * the host's stopped flag after quitting.
 */
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartDrawsTheMainScreen()
	{
		// A fresh save shows a full-health training mineral, zero money and base damage, with
		// every panel closed and no banner.
		string shown = new Play().Do("show");
		Assert.Contains("Label \"Training Mineral\"", shown);
		Assert.Contains("Label \"100/100\"", shown);
		Assert.Matches("Box \"\\$0 +DMG: 3 +DPS: 0\" Header", shown);
		foreach (string panel in new[] { "Shop", "Miners", "Blacksmith", "Profile", "Options", "Achievement", "HelpFile" })
		{
			Assert.Contains("Toggle \"\" toggle_" + panel + " off", shown);
		}
		Assert.DoesNotContain("banner", shown);
	}

	[Fact]
	public void QuittingSavesAndANewStartRestoresIt()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 200f));
		play.Do("click toggle_Shop", "click toggle_ShopLeadership", "click Buy", "click Miner Shop", "click toggle_ShopHireMiner", "click Buy", "click button_Close");
		play.Do("click toggle_Options", "click toggle_CheckBox", "wait 3.1");
		Miner hired = Play.Miners[0];
		hired.minerLevelDamage = 4;
		string name = hired.FullName;
		float money = Play.Player.playerCurrency;
		// The culture is restored in the finally block so that later tests, which run one at a
		// time, format numbers as before.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// The phone's region changes between the save and the next start.
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			play.Do("quit");
			Assert.True(play.host.stopped);

			CultureInfo.CurrentCulture = new CultureInfo("en-GB");
			play.Restart();
			// The save is read back under a different region than the one it was written in, and
			// any "error" in the output fails the test.
			Assert.DoesNotContain("error", play.Do("wait 3"));
		}
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(0, Play.Script<Game>().daysSinceStart);
		Assert.Equal(money, Play.Player.playerCurrency);
		Assert.Equal(2, Play.Player.playerLevelLeadership);
		Assert.True(Play.Script<OptionsUI>().sndMutePickaxe);
		Assert.True(Play.Script<AchievementController>().listAchievements[0].achieveComplete);
		Assert.Equal(name, Play.Miners[0].FullName);
		Assert.Equal(4, Play.Miners[0].minerLevelDamage);
	}

	[Fact]
	public void AnHourAwayPaysWhatTheMinersDid()
	{
		Play play = new Play(() =>
		{
			PlayerPrefs.SetInt("gf_hasRun", 1);
			// The pause time is written with the invariant culture, so loading it does not depend
			// on the machine's region.
			PlayerPrefs.SetString("gf_timePause", DateTime.Now.AddSeconds(-3700).ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetFloat("gf_SavedDamagePerSecond", 10f);
			PlayerPrefs.SetFloat("gf_SavedMineralHealth", 700f);
			PlayerPrefs.SetFloat("gf_SavedMineralReward", 5f);
			PlayerPrefs.SetFloat("g_StatWorkforce", 50f);
			PlayerPrefs.SetInt("p_PlayerLevelLeadership", 3);
			PlayerPrefs.SetInt("p_PlayerMineral", 5);
		});
		string shown = play.Do("show", "wait 0.1", "show");
		Assert.Contains("Window \"While you were gone...\"", shown);
		// 10 damage per second over 3700 seconds is 37,000. One extra second of test run time
		// gives 37,010, so both are accepted.
		Assert.Matches("You've Done 37,0[01]0 Damage", shown);
		// 37,000 damage against 700 health per mineral breaks 52 whole minerals.
		Assert.Contains("You've Mined 52 Minerals", shown);
		// 52 minerals at a reward of 5 come to 260. That is split into $18 paid and $242 missing.
		Assert.Contains("You've Earned $18, $242 Missing", shown);
		Game game = Play.Script<Game>();
		Assert.Equal(3, game.daysSinceStart);
		Assert.Equal(53f, game.statWorkforce);
		Assert.InRange(game.gameTime, 100f, 101.3f);
		Assert.Equal(52f, game.mineralsMined);
		Assert.Equal(18.2, Play.Player.playerCurrency, 3);
		// The leftover 600 to 610 damage is applied to the next mineral, so its health ends that
		// far below 2078.
		Assert.InRange(Play.Mineral.curMineralHealth, 2078f - 610f, 2078f - 600f);
		Assert.DoesNotContain("While you were gone", play.Do("click Close", "show"));

		play.Do("pause");
		// Pausing for over a second and then resuming brings up the away summary again.
		Thread.Sleep(1100);
		play.Do("resume");
		Assert.Contains("Window \"While you were gone...\"", play.Do("show"));
	}

	[Fact]
	public void ResetWipesTheSaveAndQuitsOnlyWhenConfirmed()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 50f));
		play.Do("click toggle_Profile", "click Reset", "click Nah, nevermind", "show");
		Assert.False(play.host.stopped);
		// Declining the reset leaves the host running and the saved currency in place.
		Assert.Equal(50f, PlayerPrefs.GetFloat("p_PlayerCurrency", -1f));

		play.Do("click Reset", "click Yes, RESET!");
		Assert.True(play.host.stopped);
		// The confirmed reset deletes the key, so the fallback of -1 is returned.
		Assert.Equal(-1f, PlayerPrefs.GetFloat("p_PlayerCurrency", -1f));
	}

	[Fact]
	public void BackKeyClosesPanelsThenQuits()
	{
		// One saved miner gives the Miners panel a row to View.
		Play play = new Play(() => Play.SaveMiners("Smith"));
		GeneralUI ui = Play.Script<GeneralUI>();
		play.Do("wait 3", "click toggle_Shop", "key escape");
		Assert.False(ui.toggleShop);

		play.Do("click toggle_Miners", "click View", "key escape");
		// The first escape only clears the selected miner and leaves the Miners panel open.
		Assert.Equal(-1, Play.Script<MinerUI>().selectedMiner);
		Assert.True(ui.toggleMiners);
		play.Do("key escape");
		Assert.False(ui.toggleMiners);
		Assert.False(play.host.stopped);

		play.Do("key escape");
		// With no panel open, escape stops the host.
		Assert.True(play.host.stopped);
	}

	[Fact]
	public void BannerShowsOnlyWhileAMenuPanelIsOpen()
	{
		Play play = new Play();
		foreach (string panel in new[] { "Shop", "Miners", "Blacksmith", "Profile", "Options", "HelpFile" })
		{
			Assert.Contains("banner ADB1 shown", play.Do("click toggle_" + panel, "show"));
			Assert.DoesNotContain("banner", play.Do("key escape", "show"));
		}
		// The Achievement panel is the only menu panel tested that shows no banner.
		Assert.DoesNotContain("banner", play.Do("click toggle_Achievement", "show"));
	}
}
