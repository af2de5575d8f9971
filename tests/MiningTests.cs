/*
 * Checks mining, mineral choice, days and stability, notifications and helper functions. It drives
 * a Play with host commands, reads the printed GUI and scene text or script fields, and calls some
 * methods directly to pin exact numbers.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MiningTests
{
	/// <summary>
	/// Scene lines start with the object's name and a space, so this matches that exact name and
	/// not a longer one beginning with it.
	/// </summary>
	static bool InScene(Play play, string name) { return Regex.IsMatch(play.Do("scene"), "^" + Regex.Escape(name) + " ", RegexOptions.Multiline); }

	[Fact]
	public void TapsBreakTheMineralAndPayItsReward()
	{
		Play play = new Play();
		// Forty taps break the 100-health training mineral once, after which the box reads $5 and
		// the next mineral stands at 82/100.
		string shown = play.Do("show", "mine 40", "show");
		Assert.Matches("Box \"\\$5 +DMG", shown);
		Assert.Contains("Label \"82/100\"", shown);
		Assert.Equal(1f, Play.Script<Game>().mineralsMined);

		Play.Player.playerPickDamage = 100;
		// At pick damage 100, three taps break the 250-health Caesium and raise playerMaxMineral
		// to 1; a fresh one then shows full health.
		shown = play.Do("click button_Next", "show", "mine 3", "show");
		Assert.Equal(1, Play.Player.playerMaxMineral);
		Assert.Matches("Box \"\\$18 +DMG", shown);
		Assert.Contains("Label \"250/250\"", shown);
	}

	[Fact]
	public void NextAndBackChangeTheMineral()
	{
		Play play = new Play();
		string shown = play.Do("click button_Next", "show");
		Assert.Contains("Label \"Caesium\"", shown);
		Assert.Contains("Label \"250/250\"", shown);
		Assert.Contains("Label \"4\"", shown);
		Assert.Contains("Label \"13\"", shown);
		Assert.Contains("Button \"\" button_Next disabled", shown);
		Assert.Contains("Label \"Training Mineral\"", play.Do("click button_Back", "show"));
		Assert.Matches("(?m)^Mineral tag=.*texture=Caesium$", play.Do("wait 0.2", "click button_Next", "wait 0.1", "scene"));

		// Past Diamond at 55, Nanocrystalline Mk.1 is a spawned clone with a NanoCase, and the
		// plain Mineral object stays but is hidden.
		play = new Play(() => { PlayerPrefs.SetInt("p_PlayerMineral", 55); PlayerPrefs.SetInt("p_PlayerMaxMineral", 55); });
		Assert.Contains("Label \"Diamond\"", play.Do("show"));
		Assert.Contains("Label \"Nanocrystalline Mk.1\"", play.Do("click button_Next", "show"));
		string scene = play.Do("wait 0.2", "scene");
		Assert.Matches("(?m)^Nanocrystalline\\(Clone\\) tag=Mineral .*texture=Nanocrystalline$", scene);
		Assert.Matches("(?m)^NanoCase\\(Clone\\) tag=Mineral", scene);
		Assert.DoesNotMatch("(?m)^Mineral\\(Clone\\)", scene);
		Assert.Matches("(?m)^Mineral tag=.* hidden$", scene);
		Assert.Matches("(?m)^NanoCrystal tag=.*texture=Nanocrystalline$", scene);
	}

	[Fact]
	public void DaysPassAndStabilityFallsAndWarns()
	{
		// From a saved game time of 1196, a day passes within five seconds: workforce rises from
		// 50 to 53 and daysSinceAoTJ counts 1, while stability stays at 5.
		Play play = new Play(() =>
		{
			PlayerPrefs.SetFloat("g_GameTime", 1196f);
			PlayerPrefs.SetFloat("g_StatWorkforce", 50f);
			PlayerPrefs.SetFloat("g_StatMineStability", 5f);
			Play.SaveMiners("Smith", "Jones");
			PlayerPrefs.SetInt("m_MinerOnBreak(0)", 1);
		});
		Game game = Play.Script<Game>();
		play.Do("wait 5");
		Assert.Equal(1, game.daysSinceStart);
		Assert.Equal(1, game.daysSinceAoTJ);
		Assert.Equal(53f, game.statWorkforce);
		Assert.Equal(5f, game.statMineStability);
		play.Do("wait 56");
		Assert.InRange(game.statMineStability, 4f, 4.5f);

		// A stability of 10 spawns collapse warning particles within 0.1 s, and they are gone
		// three seconds later.
		game.statMineStability = 10f;
		play.Do("wait 0.1");
		Assert.True(InScene(play, "CollapseParticlesWarning(Clone)"));
		play.Do("wait 3");
		Assert.False(InScene(play, "CollapseParticlesWarning(Clone)"));
	}

	[Fact]
	public void SavingAHundredUnlocksPayday()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 100f));
		play.Do("wait 0.9");
		Assert.False(Play.Script<AchievementController>().listAchievements[0].achieveComplete);
		Assert.Contains("Label \"Payday!\" notification_Achievement", play.Do("wait 0.1", "show"));
		Assert.True(Play.Script<AchievementController>().listAchievements[0].achieveComplete);
		string panel = play.Do("click toggle_Achievement", "show");
		Assert.Contains("Box \"Payday!\" box_AchUnlocked", panel);
		Assert.Contains("Box \"Saving Up!\" box_AchLocked", panel);
	}

	[Fact]
	public void NotificationSlidesInStaysAndIsRemoved()
	{
		Play play = new Play(() => PlayerPrefs.SetFloat("p_PlayerCurrency", 100f));
		play.Do("wait 1.1");
		Assert.True(InScene(play, "Notification(Clone)"));
		// At 2.2 s in all, the notification has fully slid in; it is still there at 5.1 s and
		// removed by 6.6 s.
		play.Do("wait 1.1");
		// It has slid in whole: 4 pixels from the left edge at its full width.
		Rect slid = (Rect)typeof(Notification).GetField("notificationRect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("Notification(Clone)").GetComponent<Notification>());
		Assert.Equal(new[] { 4f, 335f }, new[] { slid.x, slid.width });
		play.Do("wait 2.9");
		Assert.True(InScene(play, "Notification(Clone)"));
		play.Do("wait 1.5");
		Assert.False(InScene(play, "Notification(Clone)"));
	}

	[Fact]
	public void SmallComponentsDoTheirParts()
	{
		Play play = new Play(() => Play.SaveMiners("Smith", "Jones"));
		play.Do("click button_Next");
		Assert.Matches("(?m)^objMineralBreak .*texture=Caesium particles=0$", play.Do("wait 0.1", "scene"));

		ParticleSystem debris = GameObject.Find("objMineralBreak").particleSystem;
		// Breaking the mineral resets the debris particle count from 98 to 0.
		debris.particleCount = 98;
		Play.Player.playerPickDamage = 100;
		play.Do("mine 4", "show");
		Assert.Equal(0, debris.particleCount);

		AnimationState dig = GameObject.Find("Digger").animation["dig"];
		float speed = dig.speed;
		int changes = 0;
		// 152 frames of 0.02 s make 3.04 s, in which the dig speed changes exactly twice.
		for (int frame = 0; frame < 152; frame++)
		{
			play.Do("wait 0.02");
			if (dig.speed != speed) { changes++; speed = dig.speed; }
		}
		Assert.Equal(2, changes);

		GameObject parent = new GameObject("Parent");
		GameObject child = new GameObject("Child");
		child.transform.parent = parent.transform;
		// With detachChildren set, the destructor removes the parent within 1.1 s while its child
		// stays.
		parent.AddComponent<TimedObjectDestructor>().detachChildren = true;
		play.Do("wait 1.1");
		Assert.False(InScene(play, "Parent"));
		Assert.True(InScene(play, "Child"));

		play.Do("wait 3");
		Miner[] miners = Play.Miners;
		// Miners put on the same spot are pushed at least 0.2 apart within one frame.
		miners[1].transform.position = miners[0].transform.position;
		play.Do("wait 0.02");
		Assert.True(Vector3.Distance(miners[0].transform.position, miners[1].transform.position) >= 0.2f);
	}

	[Fact]
	public void ShortValueBandsAndGrowth()
	{
		Assert.Equal("999,999", 999999f.ShortValue());
		Assert.Equal("2.5 M", 2500000f.ShortValue());
		Assert.Equal("1.5 B", 1500000000f.ShortValue());
		Assert.Equal("2.0 T", 2000000000000f.ShortValue());
		// Each suffix stands for 1000 times the one before: i = 0 gives 3e15, shown as 3 Qd, and i
		// = 6 gives 3e33, shown as 3 Dc.
		string[] suffixes = { "Qd", "Qt", "Sx", "Sp", "Ot", "Nn", "Dc" };
		for (int i = 0; i < suffixes.Length; i++)
		{
			Assert.Equal("3 " + suffixes[i], (3f * Mathf.Pow(10, 15 + 3 * i)).ShortValue());
		}
		// A negative level gives 0 from CalculateGrow, but from CalculateFixed it gives 6, below
		// the base of 10.
		Assert.Equal(70f, SpecialFunctions.CalculateGrow(10f, 2, 2f));
		Assert.Equal(0f, SpecialFunctions.CalculateGrow(10f, -1, 2f));
		Assert.Equal(22f, SpecialFunctions.CalculateFixed(10f, 2, 1.5f));
		Assert.Equal(6f, SpecialFunctions.CalculateFixed(10f, -1, 1.5f));
	}

	[Fact]
	public void MineralStatsFollowThePrestigeLevel()
	{
		// Rows are prestige levels 0 to 4 and columns are health, resist and reward of mineral 1.
		// Levels 1 and 4 double resist, 2 and 4 double health, and 3 and 4 halve reward.
		float[,] stats = { { 250, 4, 13 }, { 250, 8, 13 }, { 500, 4, 13 }, { 250, 4, 6.5f }, { 500, 8, 6.5f } };
		for (int level = 0; level < 5; level++)
		{
			Play play = new Play(() => { PlayerPrefs.SetInt("g_PrestigeLevel", level); PlayerPrefs.SetInt("p_PlayerMineral", 1); });
			play.Do("show");
			Assert.Equal(new[] { stats[level, 0], stats[level, 1], stats[level, 2] }, new[] { Play.Mineral.mineralHealth, Play.Mineral.mineralResist, Play.Mineral.mineralReward });
		}
	}

	[Fact]
	public void ProspectingFindsTheTierOfTheMineralsBand()
	{
		new Play().Do("show");
		Player player = Play.Player;
		Mineral mineral = Play.Mineral;
		// A prospect level of -1000 finds nothing; at 1000 each of the six calls finds one
		// material.
		player.playerLevelProspect = -1000;
		mineral.prospectMineral();
		Assert.Equal(0, player.invTeir1Craft);

		player.playerLevelProspect = 1000;
		// IDs 0 to 40 in steps of 10 fall in tiers 1 to 5, and 56 also falls in tier 5.
		int[] ids = { 0, 10, 20, 30, 40, 56 };
		foreach (int id in ids)
		{
			mineral.mineralID = id;
			mineral.prospectMineral();
		}
		Assert.Equal(new[] { 1, 1, 1, 1, 2 }, new[] { player.invTeir1Craft, player.invTeir2Craft, player.invTeir3Craft, player.invTeir4Craft, player.invTeir5Craft });
		Assert.Equal(6f, Play.Script<Game>().mineralsFound);
	}

	[Fact]
	public void EventsWaitForCalmAndNeedStabilityAboveTwenty()
	{
		new Play().Do("show");
		Game game = Play.Script<Game>();
		// Below twenty nothing spawns, and stability only rises by 0.1.
		game.statMineStability = 15f;
		Play.Mineral.TestForEvent();
		Assert.Equal(15.1f, game.statMineStability);
		Assert.Null(GameObject.FindGameObjectWithTag("RandomEvent"));

		// At 200 the first call spawns one event without changing stability; the second call, made
		// while that event exists, adds none.
		game.statMineStability = 200f;
		Play.Mineral.TestForEvent();
		Play.Mineral.TestForEvent();
		Assert.Single(GameObject.FindGameObjectsWithTag("RandomEvent"));
		Assert.Equal(200f, game.statMineStability);
	}
}
