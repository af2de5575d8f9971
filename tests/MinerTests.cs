/*
 * Exercises hired miners. Each test builds a Play from a lambda that writes PlayerPrefs keys,
 * sometimes with a seed, drives it with host commands through Do, and checks the text Do returns
 * or fields reached through Play's static members. Some steps set fields or call game methods
 * directly to force a case that play would reach only by chance.
 */
using System;
using UnityEngine;
using Xunit;

public class MinerTests
{
	[Fact]
	public void HiredMinerSwingsAtTheMineral()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 5f));
		// Five in currency pays for the hire. Three seconds are 150 frames of 0.02 s, in which the
		// new miner must bring the mineral below 100 health.
		play.Do("click toggle_Shop", "click Miner Shop", "click toggle_ShopHireMiner", "click Buy", "click button_Close", "wait 3");
		string shown = play.Do("show");
		Assert.True(Play.Mineral.curMineralHealth < 100f);
		Assert.Matches("DPS: [1-9]", shown);
	}

	[Fact]
	public void MinersPanelViewsPaysBreaksAndFires()
	{
		Play play = new Play(() =>
		{
			PlayerPrefs.SetFloat("p_PlayerCurrency", 1000f);
			PlayerPrefs.SetInt("p_MinerLevelDamageMax", 2);
			PlayerPrefs.SetInt("p_MinerLevelSpeedMax", 2);
			Play.SaveMiners("Smith", "Jones");
		});
		play.Do("wait 3", "click toggle_Miners");
		Miner[] miners = Play.Miners;
		Player player = Play.Player;
		Assert.Contains("Box \"Viewing: " + miners[0].FullName + "'s Record\"", play.Do("click View", "show"));
		// With both caps saved as 2, two Pay clicks bring the first miner to 2 in both damage and
		// speed.
		play.Do("click Pay", "click Pay");
		Assert.Equal(2, miners[0].minerLevelDamage);
		Assert.Equal(2, miners[0].minerLevelSpeed);
		Assert.Contains("Viewing: " + miners[1].FullName, play.Do("click button_Next", "show"));
		Assert.Contains("Viewing: " + miners[0].FullName, play.Do("click button_Back", "show"));

		play.Do("click Break", "show");
		Assert.True(miners[0].onBreak);
		Assert.Matches("(?m)^minerSittingOnGround\\(Clone\\) tag=Untagged active=True", play.Do("scene"));
		play.Do("click Work");
		Assert.False(miners[0].onBreak);

		play.Do("click Close", "click Break Miners");
		Assert.True(miners[0].onBreak && miners[1].onBreak);
		play.Do("click Work Miners");
		Assert.False(miners[0].onBreak || miners[1].onBreak);

		float money = player.playerCurrency;
		// The button text carries the price: raising the second miner to level 2 costs 19, taken
		// from currency.
		play.Do("click Upgrade All for $19");
		Assert.Equal(2, miners[1].minerLevelDamage);
		Assert.Equal(2, miners[1].minerLevelSpeed);
		Assert.Equal(money - 19f, player.playerCurrency);

		// Actually keep working cancels the firing; only You're Fired! removes a miner and counts
		// it.
		play.Do("click View", "click Fire", "click Actually keep working", "show");
		Assert.Equal(2, Play.Miners.Length);
		play.Do("click Fire", "click You're Fired!", "show");
		Assert.Single(Play.Miners);
		Assert.Equal(1, Play.Script<Game>().minersFired);
		Assert.Equal(1, player.playerMinerCount);

		money = player.playerCurrency;
		// Once the last miner is fired, even a raised damage cap leaves nothing to upgrade, so no
		// price shows and Upgrade All spends nothing.
		play.Do("click View", "click Fire", "click You're Fired!");
		player.minerLevelDamageMax = 3;
		Assert.DoesNotContain("Upgrade All for $", play.Do("show"));
		play.Do("click Upgrade All");
		Assert.Equal(money, player.playerCurrency);
	}

	[Fact]
	public void BreakStartsAnEventThatHurtsTheMiners()
	{
		// Unstable, untrained; NCSTLevel 20 makes every event rock dust, -20 a collapse.
		Func<int, string, int, Play> unstable = (ncstLevel, lastName, seed) => new Play(() =>
		{
			PlayerPrefs.SetFloat("g_StatMineStability", 200f);
			PlayerPrefs.SetInt("g_DaysSinceAOTJ", 7);
			PlayerPrefs.SetInt("g_DaysSinceDOTJ", 7);
			PlayerPrefs.SetInt("g_NCSTLevel", ncstLevel);
			PlayerPrefs.SetInt("g_EAMLevel", -100);
			Play.SaveMiners(lastName);
		}, seed);
		// Seed 1 and 34 taps bring on rock dust, as the scene check shows. The later wait lets it
		// end, zeroing stability, leaving workforce at 95 and giving the miner debuffID 1.
		Play play = unstable(20, "Smith", 1);
		play.Do("wait 4", "mine 34");
		Assert.Matches("(?m)^RockDustParticles\\(Clone\\) tag=RandomEvent", play.Do("scene"));
		play.Do("wait 4.5");
		Game game = Play.Script<Game>();
		Assert.Equal(0f, game.statMineStability);
		Assert.Equal(95f, game.statWorkforce);
		Assert.Equal(0, game.daysSinceAoTJ);
		Assert.Equal(1, Play.Miners[0].debuffID);

		// The collapse kills the untrained miner; only Accept Death on the certificate removes it
		// and resets daysSinceDoTJ.
		play = unstable(-20, "Clark", 2);
		play.Do("wait 4", "mine 34");
		Assert.Matches("(?m)^CollapseParticles\\(Clone\\) tag=RandomEvent", play.Do("scene"));
		string shown = play.Do("wait 5", "show");
		Assert.Equal(85f, Play.Script<Game>().statWorkforce);
		Assert.Contains("Window \"Death Certificate\"", shown);
		play.Do("click Accept Death", "show");
		Assert.Equal(1, Play.Script<Game>().minersDead);
		Assert.Equal(0, Play.Script<Game>().daysSinceDoTJ);
		Assert.Empty(Play.Miners);
	}

	[Fact]
	public void EventOutcomesFollowEnduranceHealthAndTraining()
	{
		Play play = new Play(() => Play.SaveMiners("Clark", "Smith", "Hernandez"));
		play.Do("wait 3");
		Game game = Play.Script<Game>();
		Miner[] miners = { Play.Named("Clark"), Play.Named("Smith"), Play.Named("Hernandez") };

		// At EAM level 100 either event ends in debuff 3 for every miner; at -100 rock dust ends
		// in debuff 1.
		game.EAMLevel = 100;
		game.Event_MineCollapse();
		play.Do("wait 5.1");
		Assert.All(miners, m => Assert.Equal(3, m.debuffID));
		game.EAMLevel = -100;
		game.Event_RockDust();
		play.Do("wait 4.6");
		Assert.All(miners, m => Assert.Equal(1, m.debuffID));
		game.EAMLevel = 100;
		game.Event_RockDust();
		play.Do("wait 4.6");
		Assert.All(miners, m => Assert.Equal(3, m.debuffID));

		// An untrained collapse kills a miner or leaves debuff 2; with this save Hernandez
		// survives it.
		game.EAMLevel = -100;
		game.Event_MineCollapse();
		play.Do("wait 5.1");
		Assert.False(miners[2].deathMsg);
		Assert.Equal(2, miners[2].debuffID);
		Assert.All(miners, m => Assert.True(m.deathMsg || m.debuffID == 2));
	}

	[Fact]
	public void MinerDamageAndSpeedFollowVitalsAndDebuffs()
	{
		Play play = new Play(() => Play.SaveMiners("Smith", "Anderson", "Green", "Hernandez", "Clark"));
		play.Do("wait 3");
		Assert.Equal(new[] { 2f, 3f, 1f }, new[] { Play.Named("Smith").GetDamage(), Play.Named("Anderson").GetDamage(), Play.Named("Green").GetDamage() });
		Assert.Equal(new[] { 1f, 1.5f, 0.5f }, new[] { Play.Named("Smith").GetSpeed(), Play.Named("Hernandez").GetSpeed(), Play.Named("Clark").GetSpeed() });

		Miner miner = Play.Named("Anderson");
		// Debuff 2 halves Anderson's damage of 3 to 1.5 and debuff 3 doubles it to 6. Hernandez's
		// speed of 1.5 becomes 1 under debuff 1 and 3 under debuff 3.
		miner.debuffID = 2;
		Assert.Equal(1.5f, miner.GetDamage());
		miner.debuffID = 3;
		Assert.Equal(6f, miner.GetDamage());
		miner = Play.Named("Hernandez");
		miner.debuffID = 1;
		Assert.Equal(1f, miner.GetSpeed(), 4);
		miner.debuffID = 3;
		Assert.Equal(3f, miner.GetSpeed(), 4);

		// At damage level 3, resist 4 leaves 4 real DPS and resist 8 leaves 0.
		miner.minerLevelDamage = 3;
		Play.Mineral.mineralResist = 4f;
		Assert.Equal(4f, miner.GetRealDPS());
		Play.Mineral.mineralResist = 8f;
		Assert.Equal(0f, miner.GetRealDPS());
	}
}
