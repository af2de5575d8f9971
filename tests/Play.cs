using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts level 0 from start/Scene.cs through the text host, as the program does, with an empty
/// PlayerPrefs file of its own; keys set before the start are what GameFile.Load reads.
/// </summary>
public class Play
{
	public TextHost host;

	public Play(Action save = null, int seed = 1)
	{
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		if (save != null) { save(); }
		UnityEngine.Random.InitState(seed);
		host = new TextHost(Scene.Build);
	}

	/// <summary>Starts again on the same save file, as a second launch does.</summary>
	public void Restart() { host = new TextHost(Scene.Build); }

	public string Do(params string[] commands)
	{
		string output = string.Empty;
		foreach (string command in commands) { output += host.Execute(command); }
		return output;
	}

	/// <summary>The script of that type on the main camera.</summary>
	public static T Script<T>() where T : class { return GameObject.Find("Main Camera").GetComponent<T>(); }

	public static Player Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>(); } }

	public static Mineral Mineral { get { return GameObject.FindGameObjectWithTag("Mineral").GetComponent<Mineral>(); } }

	/// <summary>Saves hired miners by last name (which sets their vitals), at class level 1.</summary>
	public static void SaveMiners(params string[] lastNames)
	{
		PlayerPrefs.SetInt("p_PlayerMinerCount", lastNames.Length);
		for (int i = 0; i < lastNames.Length; i++)
		{
			PlayerPrefs.SetString("m_FName(" + i + ")", "Miner" + i);
			PlayerPrefs.SetString("m_LName(" + i + ")", lastNames[i]);
			PlayerPrefs.SetInt("m_MinerLevelDamage(" + i + ")", 1);
			PlayerPrefs.SetInt("m_MinerLevelSpeed(" + i + ")", 1);
		}
	}

	/// <summary>The live miners, in the order they were made.</summary>
	public static Miner[] Miners
	{
		get { return Array.ConvertAll(GameObject.FindGameObjectsWithTag("Miner"), m => m.GetComponent<Miner>()); }
	}

	public static Miner Named(string lastName) { return Array.Find(Miners, m => m.LName == lastName); }
}
