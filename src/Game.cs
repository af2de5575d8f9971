/*
 * Runs the mine's clock and random events. Start spawns the player, the cursor and, after a short
 * delay, the mineral camera. Update respawns a mineral when none is tagged in the scene.
 * FixedUpdate advances days, decays mine stability and raises warning particles as stability
 * climbs past thresholds. The collapse and rock dust events start timed coroutines whose end
 * handlers roll an outcome for each miner, then zero stability and cut workforce. The DPS getters
 * sum over every Miner-tagged object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Game : MonoBehaviour {
	
	public GameObject objPlayer;
	public GameObject objMineral;
	public GameObject objMineralCamera;
	public GameObject NanoCase;
	public GameObject Nanocrystalline;
	public GameObject objCursor;

	/// <summary>
	/// Seconds into the current day; each 1200 seconds makes one day.
	/// </summary>
	public float gameTime = 0;
	
	/// <summary>
	/// Seconds since the last stability loss, reset to 0 at each loss.
	/// </summary>
	public float stableTime = 0;
	public float statMineStability;
	public int statMineSupportsLvl = 0;
	public int statMineProtectionLvl = 0;

	public int daysSinceStart = 0;
	public int daysSinceAoTJ;
	public int daysSinceDoTJ;
	
	public float statWorkforce = 100;
	public int minersHired = 0;
	public int minersFired = 0;
	public int minersDead = 0;
	
	/// <summary>
	/// Each level lowers every bad-outcome threshold in the event end handlers by 1.
	/// </summary>
	public int EAMLevel = 0;
	/// <summary>
	/// Each level shortens the stability decay interval by 2 seconds.
	/// </summary>
	public int NCSTLevel = 0;
	
	public DateTime EAMTimer;
	public DateTime NCSTTimer;
	
	public float mineralsMined = 0;
	public float mineralsFound = 0;
	
	public GameObject CollapseParticles = null;
	public GameObject CollapseParticles_R = null;
	
	public GameObject RockDustParticles = null;
	public GameObject RockDustParticles_R = null;
	
	public GameObject CollapseParticlesWarning = null;
	/// <summary>
	/// Warning objects found after the latest warning spawn; ClearWarning destroys whatever this
	/// holds when its wait ends, so a later warning can replace the array first.
	/// </summary>
	public GameObject[] CollapseParticlesWarning_R = null;
	
	public int prestigeLevel;
	public int prestigeEnabled;
	
	public AudioClip failPickaxe;
	public AudioClip[] hitPickaxe;
	private AudioSource sndPickaxe;
	private AudioSource sndEvents;
	/// <summary>
	/// Counts warnings shown on the way up: 0 warns at 10, 1 at 15, 2 at 20; FixedUpdate lowers it
	/// again when stability falls.
	/// </summary>
	public int stableWarningLevel = 0;

	private Player classPlayer;
	private Mineral classMineral;
	private GeneralUI classGeneralUI;
	private OptionsUI classOptionsUI;
	private MinerOnBreak classMinerOnBreak;
	
	/// <summary>
	/// Rebuilt from the scene on every DPS call, so it holds only the latest snapshot.
	/// </summary>
	private List<Miner> listMiners = new List<Miner>();
	
	// Use this for initialization
	void Start () {
		Instantiate(objPlayer);
		Instantiate(objCursor, new Vector3(0, 10, 10), Quaternion.Euler(new Vector3(25, 0, 0)));
		StartCoroutine("LoadMineralCamera");
		
		//Checking for GeneralUI and assigning it to a global object so we don't call it every frame.
		GameObject thePlayer = GameObject.FindGameObjectWithTag("Player");
		classPlayer = thePlayer.GetComponent<Player>();
		classGeneralUI = gameObject.GetComponent<GeneralUI>();
		classOptionsUI = gameObject.GetComponent<OptionsUI>();
		classMinerOnBreak = gameObject.GetComponent<MinerOnBreak>();
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
	
	// Update is called once per frame
	void Update () {
		//Checking for Minerals, if no Minerals found, create a new one.
		GameObject theMineral = GameObject.FindGameObjectWithTag("Mineral");
		// Unity's bool conversion treats a null or destroyed object as false, so this also catches
		// a mineral destroyed last frame.
		if (theMineral == false) {
			// A playerMineral of 55 or less gives a normal mineral at a random Y rotation; above
			// 55 gives the nanocrystalline piece and its case.
			if (classPlayer.playerMineral <= 55) {
				Instantiate(objMineral, new Vector3(0, 0, 2), Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0)));
			}
			else {
				Instantiate(Nanocrystalline, new Vector3(0, 0.4f, 2), Quaternion.identity);
				Instantiate(NanoCase, new Vector3(0, 0, 2), Quaternion.Euler(new Vector3(0, 270, 0)));
			}
		}
		else {
			// Kept for playSound, which reads mineralResist from it.
			classMineral = theMineral.GetComponent<Mineral>();
		}
		
		//Checking for 'Back' or 'Escape' button to quit application
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Quits only when all seven UI panels are closed.
			if (!classGeneralUI.toggleShop && !classGeneralUI.toggleMiners && !classGeneralUI.toggleBlacksmith && !classGeneralUI.toggleProfile && !classGeneralUI.toggleOptions && !classGeneralUI.toggleAchievements && !classGeneralUI.toggleHelpFile) {
				Application.Quit();
				Debug.Log("Exiting Application");
			}
		}
	}
	
	void FixedUpdate () {
		gameTime += Time.deltaTime * 1.0f;
		if (gameTime > 1200) {
			daysSinceStart += 1;
			daysSinceAoTJ += 1;
			daysSinceDoTJ += 1;
			// Example: with 3 miners on break, workforce gains 1 + 2*3 = 7, then the clamp below
			// caps it at 100.
			statWorkforce += (1 + ((2) * classMinerOnBreak.lastMinerOnBreakCount));
			gameTime = gameTime - 1200;
		}
		
		stableTime += Time.deltaTime * 1.0f;
		// Example: NCSTLevel 5 gives one stability point lost every 50 seconds.
		if (stableTime > 60 - (NCSTLevel * 2)) {
			statMineStability -= 1;
			stableTime = 0;
		}
		
		if (statWorkforce < 0) {
			statWorkforce = 0;
		}
		
		if (statWorkforce > 100) {
			statWorkforce = 100;
		}
		
		if (statMineStability < 0) {
			statMineStability = 0;
		}
		
		// Stability just under 20 (above 16) sets the level to 2, so climbing back to 20 warns
		// again; the 11 to 15 band works the same for level 1.
		if (statMineStability < 20 && statMineStability > 16) {
			stableWarningLevel = 2;
		}
		
		if (statMineStability < 15 && statMineStability > 11) {
			stableWarningLevel = 1;
		}
		
		if (statMineStability < 10) {
			stableWarningLevel = 0;
		}
		
		// Each branch raises the level, so if stability is already 20 or more, all three branches
		// fire in one step.
		if (stableWarningLevel == 0 && statMineStability >= 10) {
			Instantiate(CollapseParticlesWarning, new Vector3(0, 2, 4), Quaternion.identity);
			CollapseParticlesWarning_R = GameObject.FindGameObjectsWithTag("RandomEvent");
			// When random event sounds are muted, every RandomEvent-tagged object found is muted,
			// not only the new ones.
			if (classOptionsUI.sndMuteRandomEvents) {
				var cnt = 0;
				while (cnt < CollapseParticlesWarning_R.Length) {
					CollapseParticlesWarning_R[cnt].audio.mute = true;
					cnt++;
				}
			}
			StartCoroutine("ClearWarning");
			stableWarningLevel++;
		}
		
		if (stableWarningLevel == 1 && statMineStability >= 15) {
			Instantiate(CollapseParticlesWarning, new Vector3(0, 2, 4), Quaternion.identity);
			Instantiate(CollapseParticlesWarning, new Vector3(1, 2, 4), Quaternion.identity);
			CollapseParticlesWarning_R = GameObject.FindGameObjectsWithTag("RandomEvent");
			if (classOptionsUI.sndMuteRandomEvents) {
				var cnt = 0;
				while (cnt < CollapseParticlesWarning_R.Length) {
					CollapseParticlesWarning_R[cnt].audio.mute = true;
					cnt++;
				}
			}
			StartCoroutine("ClearWarning");
			stableWarningLevel++;
		}
		
		if (stableWarningLevel == 2 && statMineStability >= 20) {
			Instantiate(CollapseParticlesWarning, new Vector3(0, 2, 4), Quaternion.identity);
			Instantiate(CollapseParticlesWarning, new Vector3(3, 2, 4), Quaternion.identity);
			Instantiate(CollapseParticlesWarning, new Vector3(-3, 2, 4), Quaternion.identity);
			CollapseParticlesWarning_R = GameObject.FindGameObjectsWithTag("RandomEvent");
			if (classOptionsUI.sndMuteRandomEvents) {
				var cnt = 0;
				while (cnt < CollapseParticlesWarning_R.Length) {
					CollapseParticlesWarning_R[cnt].audio.mute = true;
					cnt++;
				}
			}
			StartCoroutine("ClearWarning");
			stableWarningLevel++;
		}
	}
	
	IEnumerator playSound() {
		// The int overload excludes the upper bound, so every clip index is valid.
		var soundIndex = UnityEngine.Random.Range(0, hitPickaxe.Length);
		audio.clip = hitPickaxe[soundIndex];
		// A hit that does not beat the mineral's resist plays the fail clip; classMineral must
		// already be set by Update.
		if (classPlayer.GetDamage() <= classMineral.mineralResist) {
			audio.clip = failPickaxe;
		}
		audio.Play();
		yield return new WaitForSeconds(1);
	}
	
	public float GetDamagePerSecond() {
		float nextDPS = 0;
		// No Miner-tagged object returns 0 without rebuilding listMiners.
		GameObject theMiner = GameObject.FindGameObjectWithTag("Miner");
		if (theMiner) {
			GameObject[] retrieveMiners = GameObject.FindGameObjectsWithTag("Miner");
			listMiners.Clear();
			for (int i = 0; i < retrieveMiners.Length; i++) {
				listMiners.Add(retrieveMiners[i].GetComponent<Miner>());
			}
			foreach (Miner currentMiner in listMiners) {
				// Miners on break add nothing here, unlike GetRealDPS, which sums every miner.
				if (!currentMiner.onBreak) {
					nextDPS += currentMiner.minerDamagePerSecond;
				}
			}
			return nextDPS;
		}
		return 0;
	}
	
	public float GetRealDPS() {
		float nextDPS = 0;
		GameObject theMiner = GameObject.FindGameObjectWithTag("Miner");
		if (theMiner) {
			GameObject[] retrieveMiners = GameObject.FindGameObjectsWithTag("Miner");
			listMiners.Clear();
			for (int i = 0; i < retrieveMiners.Length; i++) {
				listMiners.Add(retrieveMiners[i].GetComponent<Miner>());
			}
			foreach (Miner currentMiner in listMiners) {
				nextDPS += currentMiner.GetRealDPS();
			}
			return nextDPS;
		}
		return 0;
	}
	
	/// <summary>
	/// The MineCollapse coroutine calls Event_MineCollapseEnd 5 seconds later, which stops the
	/// animation and destroys the particles spawned here.
	/// </summary>
	public void Event_MineCollapse(){
		StartCoroutine("MineCollapse");
		animation.Play("CameraSpazz");
		CollapseParticles_R = Instantiate(CollapseParticles, new Vector3(0, 1.5f, 2), Quaternion.Euler(new Vector3(90, 0, 0))) as GameObject;
		// The particles' audio is turned on only when random event sounds are not muted.
		CollapseParticles_R.audio.enabled = !classOptionsUI.sndMuteRandomEvents;
	}
	
	void Event_MineCollapseEnd(){
		animation.Stop();
		Destroy(CollapseParticles_R);
		GameObject[] retrieveMiners = GameObject.FindGameObjectsWithTag("Miner");
		int count = 0;
		while (count < retrieveMiners.Length)
		{
			Miner currentMiner = retrieveMiners[count].GetComponent<Miner>();
			int minerCurrentEndurance = currentMiner.minerVitalEndurance;
			var luckRoll = UnityEngine.Random.Range(0, 100);
			var injuryRoll = UnityEngine.Random.Range(0, 100);
			
			// Example: endurance 3 with EAMLevel 10 is hurt when luckRoll < 40, then killed when
			// injuryRoll < 25; a luckRoll of 40 or more gives adrenaline. Endurance values other
			// than 2 to 4 are skipped.
			if (minerCurrentEndurance == 2) {
				if (luckRoll < (75 - (EAMLevel * 1))) {
					if (injuryRoll < 50) {
						// Receives this miner's index in the tag search.
						currentMiner.KillMiner(count);
					}
					else {
						currentMiner.DebuffDamage();
					}
				}
				else {
					currentMiner.BuffAdrenaline();
				}
			}
			
			else if (minerCurrentEndurance == 3) {
				if (luckRoll < (50 - (EAMLevel * 1))) {
					if (injuryRoll < 25) {
						currentMiner.KillMiner(count);
					}
					else {
						currentMiner.DebuffDamage();
					}
				}
				else {
					currentMiner.BuffAdrenaline();
				}
			}
			
			else if (minerCurrentEndurance == 4) {
				if (luckRoll < (25 - (EAMLevel * 1))) {
					// Range(0, 100) never returns below 0, so endurance 4 miners are only
					// debuffed, never killed.
					if (injuryRoll < 0) {
						currentMiner.KillMiner(count);
					}
					else {
						currentMiner.DebuffDamage();
					}
				}
				else {
					currentMiner.BuffAdrenaline();
				}
			}
			
			count++;
		}
		// Zero stability drops the warning level back to 0 on the next FixedUpdate.
		statMineStability = 0;
		// Workforce can go below 0 here until the next FixedUpdate clamps it.
		statWorkforce -= 15;
		daysSinceAoTJ = 0;
	}
	
	IEnumerator ClearWarning(){
		// Keeps the warning particles visible for 2.9 seconds before removal.
		yield return new WaitForSeconds(2.9f);
		var cnt = 0;
		while (cnt < CollapseParticlesWarning_R.Length) {
			Destroy(CollapseParticlesWarning_R[cnt]);
			cnt++;
		}
	}
	
	IEnumerator MineCollapse (){
		yield return new WaitForSeconds(5);
		Event_MineCollapseEnd();
	}
	
	/// <summary>
	/// The RockDust coroutine calls Event_RockDustEnd 4.5 seconds later.
	/// </summary>
	public void Event_RockDust(){
		StartCoroutine("RockDust");
		RockDustParticles_R = Instantiate(RockDustParticles, new Vector3(0, 0.25f, 2), Quaternion.identity) as GameObject;
		RockDustParticles_R.audio.enabled = !classOptionsUI.sndMuteRandomEvents;
	}
	
	void Event_RockDustEnd(){
		Destroy(RockDustParticles_R);
		GameObject[] retrieveMiners = GameObject.FindGameObjectsWithTag("Miner");
		int count = 0;
		while (count < retrieveMiners.Length)
		{
			Miner currentMiner = retrieveMiners[count].GetComponent<Miner>();
			int minerCurrentHealth = currentMiner.minerVitalHealth;
			var luckRoll = UnityEngine.Random.Range(0, 100);
			// Health replaces endurance here, with the same 75/50/25 thresholds, and the bad
			// outcome is a speed debuff.
			if (minerCurrentHealth == 2) {
				if (luckRoll < (75 - (EAMLevel * 1))) {
					currentMiner.DebuffSpeed();
				}
				else {
					currentMiner.BuffAdrenaline();
				}
			}
			
			else if (minerCurrentHealth == 3) {
				if (luckRoll < (50 - (EAMLevel * 1))) {
					currentMiner.DebuffSpeed();
				}
				else {
					currentMiner.BuffAdrenaline();
				}
			}
			
			else if (minerCurrentHealth == 4) {
				if (luckRoll < (25 - (EAMLevel * 1))) {
					currentMiner.DebuffSpeed();
				}
				else {
					currentMiner.BuffAdrenaline();
				}
			}
			
			count++;
		}
		statMineStability = 0;
		// Rock dust costs 5 workforce, against 15 for a collapse.
		statWorkforce -= 5;
		daysSinceAoTJ = 0;
	}
	
	IEnumerator RockDust (){
		yield return new WaitForSeconds(4.5f);
		Event_RockDustEnd();
	}
	
	IEnumerator LoadMineralCamera(){
		// The mineral camera spawns 0.1 seconds after Start, not during it.
		yield return new WaitForSeconds(0.1f);
		Instantiate(objMineralCamera, new Vector3(0, 2, 0), Quaternion.Euler(new Vector3(0, 180, 0)));
	}
}
