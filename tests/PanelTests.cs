/*
 * Drives the blacksmith, profile, rating, options and help panels through clicks and checks the
 * printed GUI lines, the log and the scripts' fields. Outcomes that hang on a roll are pinned with
 * the seed passed to Play.
 */
using System;
using UnityEngine;
using Xunit;

public class PanelTests
{
	[Fact]
	public void BlacksmithCraftsFromThreeNoobarium()
	{
		// Seed 9 makes the craft succeed: three Noobarium become a pick of damage 5 and item level
		// 1, and with none left Craft is disabled.
		Play play = new Play(() => PlayerPrefs.SetInt("p_InvTeir1Craft", 3), 9);
		string shown = play.Do("click toggle_Blacksmith", "click Craft", "show");
		Player player = Play.Player;
		Assert.Equal(0, player.invTeir1Craft);
		Assert.Equal("Standard Noobarium Pickaxe", player.playerPickName);
		Assert.Equal(5, player.playerPickDamage);
		Assert.Equal(1, player.playerPickILevel);
		Assert.Contains("Label \"Well it isn't my best work, but here you go.\" label_Pickaxe", shown);
		Assert.Contains("Button \"Craft\" button disabled", shown);

		// Without a seed the craft fails, shown at a 21% chance; the Noobarium is still spent and
		// the Training Pick stays.
		play = new Play(() => PlayerPrefs.SetInt("p_InvTeir1Craft", 3));
		shown = play.Do("click toggle_Blacksmith", "click Craft", "show");
		Assert.Equal(0, Play.Player.invTeir1Craft);
		Assert.Equal("Training Pick", Play.Player.playerPickName);
		Assert.Contains("Label \"Sorry boss...It just isn't my day...\" label_Pickaxe", shown);
		Assert.Contains("Requires 3 Noobarium To Craft  21% Chance of Success", shown);

		// The shown chance is the chance the roll succeeds, from the skill at every forge level.
		play = new Play(() =>
		{
			PlayerPrefs.SetInt("p_PlayerLevelBlacksmith", 10);
			PlayerPrefs.SetInt("p_PlayerLevelBlacksmithSkill", 85);
			PlayerPrefs.SetInt("p_InvTeir2Craft", 3);
		});
		// Blacksmith level 10 with skill 85 shows 100%, so the craft succeeds whatever the roll.
		Assert.Contains("Requires 3 Anthonium To Craft  100% Chance of Success", play.Do("click toggle_Blacksmith", "show"));
		play.Do("click Craft");
		Assert.Equal(0, Play.Player.invTeir2Craft);
		Assert.EndsWith("Anthonium Pickaxe", Play.Player.playerPickName);

		// This seed's quality roll is 0, the lowest: a Standard pick.
		play = new Play(() =>
		{
			PlayerPrefs.SetInt("p_PlayerLevelBlacksmithSkill", 80);
			PlayerPrefs.SetInt("p_InvTeir1Craft", 3);
		}, 63);
		play.Do("click toggle_Blacksmith", "click Craft");
		Assert.Equal("Standard Noobarium Pickaxe", Play.Player.playerPickName);
	}

	[Fact]
	public void ProfileCoursesLevelUpOnceTheirTimeHasPassed()
	{
		Play play = new Play();
		// Read and Study start courses with timers of 20 to 39 seconds, and both buttons stay
		// disabled while the courses run.
		string shown = play.Do("click toggle_Profile", "click Read", "click Study", "show");
		Assert.Matches("Box \"Employee Aid Manual 0/25 Time Left: 0:0:[23][0-9]\"", shown);
		Assert.Contains("Button \"Read\" button disabled", shown);
		Assert.Contains("Button \"Study\" button disabled", shown);

		Game game = Play.Script<Game>();
		// Timers moved into the past let both courses finish within a few frames and reach level
		// 1; Save then stores the levels.
		game.EAMTimer = DateTime.Now.AddSeconds(-1);
		game.NCSTTimer = DateTime.Now.AddSeconds(-1);
		shown = play.Do("show", "show", "show");
		Assert.Equal(1, game.EAMLevel);
		Assert.Equal(1, game.NCSTLevel);
		Assert.Contains("Box \"New Cave and Structural Techniques 1/10\"", shown);

		play.Do("click Save");
		Assert.Equal(1, PlayerPrefs.GetInt("g_EAMLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("g_NCSTLevel"));
	}

	[Fact]
	public void RatingGivesFiftyMaterialsOnce()
	{
		Play play = new Play();
		// Rating from the profile logs the opened URL, gives 50 of the first material once and
		// leaves a disabled Thank You! button.
		Assert.Contains("open URL market://", play.Do("click toggle_Profile", "click Rate Game"));
		Assert.Equal(50, Play.Player.invTeir1Craft);
		Assert.Contains("Button \"Thank You!\" button disabled", play.Do("show"));

		// At mineral 10 and blacksmith level 10 the game asks by itself. Sure! pays 50 of the
		// second material, and the prompt does not return.
		play = new Play(() =>
		{
			PlayerPrefs.SetInt("p_PlayerMineral", 10);
			PlayerPrefs.SetInt("p_PlayerLevelBlacksmith", 10);
		});
		Assert.Contains("Window \"Would You Like To Rate This App?\"", play.Do("show", "show"));
		Assert.Contains("open URL market://", play.Do("click Sure!"));
		Assert.Equal(50, Play.Player.invTeir2Craft);
		Assert.DoesNotContain("Rate This App", play.Do("show"));
	}

	[Fact]
	public void OptionsMuteSoundsAndStopPopups()
	{
		Play play = new Play(() => Play.SaveMiners("Smith"));
		Assert.Contains("pickaxeHit x1", play.Do("wait 3", "show", "mine", "show"));
		// These option clicks silence sound effects: taps go unheard, and the rock dust object's
		// gasLeak audio is disabled.
		play.Do("click toggle_Options", "click toggle_CheckBox", "click toggle_Checkbox 2", "click toggle_Checkbox 3", "click button_Close");
		Play.Script<Game>().Event_RockDust();
		Assert.Contains("sounds: none", play.Do("mine", "wait 1.1", "show"));
		Assert.Matches("(?m)^RockDustParticles\\(Clone\\) .*audio=gasLeak disabled", play.Do("scene"));

		// The next checkboxes disable the AudioListener and the achievement popups.
		play.Do("click toggle_Options", "click toggle_CheckBox", "click toggle_Checkbox 4", "click toggle_Checkbox 5", "click toggle_Checkbox 6", "click button_Close");
		Assert.False(Play.Script<AudioListener>().enabled);
		Assert.Contains("sounds: none", play.Do("mine", "show"));

		// With popups off, Payday and a mineral find are still recorded, but no Notification
		// object appears.
		Play.Player.playerCurrency = 100f;
		Play.Player.playerLevelProspect = 1000;
		Play.Mineral.prospectMineral();
		play.Do("wait 1.1");
		Assert.True(Play.Script<AchievementController>().listAchievements[0].achieveComplete);
		Assert.Null(GameObject.Find("Notification(Clone)"));
		Assert.Equal(1, Play.Script<GameFile>().totalMF);
	}

	[Fact]
	public void HelpSectionsOpenTheirText()
	{
		Play play = new Play();
		play.Do("click toggle_HelpFile");
		string[,] sections = { { "Common Questions", "Mine Days" }, { "Miners", "Miners Health" }, { "Minerals", "Mineral Hardness" }, { "Blacksmith", "Using the Blacksmith" }, { "Random Events", "Gas Leaks" } };
		// Each header appears only after its section's button is clicked.
		for (int i = 0; i < sections.GetLength(0); i++)
		{
			Assert.DoesNotContain(sections[i, 1], play.Do("show"));
			Assert.Contains("Label \"" + sections[i, 1] + "\" helpfile_Header", play.Do("click " + sections[i, 0], "show"));
		}
	}
}
