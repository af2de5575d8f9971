/*
 * Tests the player and miner shops by driving the text host with clicks, then reading the player,
 * game and miner scripts directly. Each test seeds a fresh save through a Play setup callback,
 * usually with just enough currency for the purchases. Expected prices and growth values are
 * written into the assertions as arithmetic, so changing a price or formula means updating those
 * sums.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void PlayerShopSellsEachSkillOnce()
	{
		// A balance of 1000 covers one level of each of the four skill rows.
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 1000f));
		play.Do("click toggle_Shop");
		Player player = Play.Player;
		foreach (string row in new[] { "Leadership", "Prospect", "Blacksmith", "ForgeAnvil" })
		{
			Assert.Contains("clicked Button \"Buy $", play.Do("click toggle_Shop" + row, "click Buy"));
		}
		// Each skill starts at level 1 and goes to 2 after a single purchase.
		Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { player.playerLevelLeadership, player.playerLevelProspect, player.playerLevelBlacksmithSkill, player.playerLevelBlacksmith });
		// The four amounts subtracted are the first-level prices of the rows, in the order they
		// are bought.
		Assert.Equal(1000f - 30f - 25f - 28f - 36f, player.playerCurrency);

		player.playerCurrency = 0f;
		// The last selected row still shows its next price after currency is set to zero, but the
		// button is disabled.
		Assert.Contains("Button \"Buy $84\" button disabled", play.Do("show"));
	}

	[Fact]
	public void ForgeAndAnvilWaitsForTheNextTiersMineral()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 1e15f));
		play.Do("click toggle_Shop", "click toggle_ShopForgeAnvil");
		Player player = Play.Player;
		string[] minerals = { "Anthonium", "Expulsium", "Royalite", "Elegarite" };
		for (int tier = 0; tier < 4; tier++)
		{
			// Levels 9, 19, 29 and 39 each sit at the cap of a tier, where the next level needs
			// that tier's mineral.
			player.playerLevelBlacksmith = 9 + 10 * tier;
			string shown = play.Do("show", "show");
			Assert.Contains("Button \"LOCKED\" button disabled", shown);
			Assert.Contains("(Please find me some " + minerals[tier] + " first", shown);
			// The field is built from the tier number, so tier 0 sets invTeir2Craft and tier 3
			// sets invTeir5Craft.
			typeof(Player).GetField("invTeir" + (tier + 2) + "Craft").SetValue(player, 1);
			// The pattern requires a newline right after "button", so a button still marked
			// disabled does not match.
			Assert.Matches("Button \"Buy \\$[^\"]*\" button\\r?\\n", play.Do("show"));
		}
	}

	[Fact]
	public void MinerShopHiresAndRaisesClassLimits()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 100f));
		play.Do("click toggle_Shop", "click Miner Shop", "click toggle_ShopHireMiner", "click Buy", "show");
		Player player = Play.Player;
		Assert.Single(Play.Miners);
		Assert.NotEqual(string.Empty, Play.Miners[0].FName);
		Assert.Equal(1, player.playerMinerCount);
		Assert.Equal(1, Play.Script<Game>().minersHired);

		play.Do("click toggle_ShopDamageSchool", "click Buy", "click toggle_ShopSpeedSchool", "click Buy");
		Assert.Equal(2, player.minerLevelDamageMax);
		Assert.Equal(2, player.minerLevelSpeedMax);
		// Hiring, the damage school and the speed school together cost 38 from the starting 100.
		Assert.Equal(100f - 5f - 3f - 30f, player.playerCurrency);
	}

	[Fact]
	public void PrestigeStartsAHarderMineKeepingOptionsAndAchievements()
	{
		Play play = new Play(() =>
		{
			PlayerPrefs.SetInt("g_PrestigeEnabled", 1);
			PlayerPrefs.SetFloat("p_PlayerCurrency", 1e21f);
			PlayerPrefs.SetInt("p_PlayerLevelLeadership", 5);
			PlayerPrefs.SetInt("o_SndMutePickaxe", 1);
			PlayerPrefs.SetInt("a_7", 1);
		});
		play.Do("click toggle_Shop", "click toggle_ShopPrestigeTrue");
		// Clicking the price opens a confirmation window instead of prestiging at once.
		Assert.Contains("Window \"Prestige\"", play.Do("click Buy $1 Sx", "show"));
		play.Do("click I'll stay here", "show");
		Assert.Equal(0, Play.Script<Game>().prestigeLevel);
		Assert.Equal(1e21f, Play.Player.playerCurrency);

		play.Do("click Buy", "click Prestige!", "show");
		Assert.Equal(1, Play.Script<Game>().prestigeLevel);
		Assert.Equal(0f, Play.Player.playerCurrency);
		// Skill levels go back to 1, while the saved mute option and achievement survive.
		Assert.Equal(1, Play.Player.playerLevelLeadership);
		Assert.True(Play.Script<OptionsUI>().sndMutePickaxe);
		play.Do("wait 1.1");
		Assert.True(Play.Script<AchievementController>().listAchievements[7].achieveComplete);
		Assert.Contains("Label \"8\"", play.Do("click button_Next", "show"));
	}

	[Fact]
	public void PickDamageBandsAndMinerCost()
	{
		new Play().Do("show");
		Player player = Play.Player;
		int[] levels = { -1, 5, 6, 11, 16 };
		// A level of -1 gives no damage, and each band from 5 upward uses its own growth factor
		// and flat offset.
		float[] damage = { 0f, SpecialFunctions.CalculateGrow(3, 5, 1.8f), SpecialFunctions.CalculateGrow(3, 6, 1.6f) + 206, SpecialFunctions.CalculateGrow(3, 11, 1.4f) + 1663, SpecialFunctions.CalculateGrow(3, 16, 1.3f) + 4372 };
		for (int i = 0; i < levels.Length; i++)
		{
			player.playerPickILevel = levels[i];
			Assert.Equal(damage[i], player.GetDamage());
		}

		player.playerMinerCount = 1;
		Assert.Equal(25f, player.GetMinerCost());
		Play.Script<Game>().statWorkforce = 90f;
		// Raising the workforce stat doubles the price of a second miner, from 25 to 50.
		Assert.Equal(50f, player.GetMinerCost());
	}
}
