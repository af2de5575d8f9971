/*
 * Runs one miner's life cycle. Start picks a random name, sets health, strength and endurance from
 * the surname, finds its sibling components on the main camera, and applies the saved break state.
 * Each frame it recomputes animation speed and displayed damage per second against whatever object
 * is tagged Mineral. Damage, speed and level costs all combine the levels with the vital bonuses
 * and the single active buff slot. Break toggles, death and firing each end in
 * MinerOnBreak.UpdateMinersOnBreak so the count of resting figures stays current.
 */
using UnityEngine;

public class Miner : MonoBehaviour {

	public GUISkin guiSkin;
	private Vector3 debuffPlatePos;
	public Texture2D debuffSpeed;
	public Texture2D debuffDamage;
	public Texture2D buffAdrenaline;

	/// <summary>
	/// Raises the miner to y = 10 when true; FixedUpdate also drains the buff timer twice as fast
	/// while this is set.
	/// </summary>
	public bool onBreak;
	public bool deathMsg;
	public int deathID;

	/// <summary>
	/// One buff slot, so a new buff replaces the old one. debuffID 1 slows, 2 weakens, 3 is
	/// adrenaline and 0 is none. debuffTick is the time left.
	/// </summary>
	public bool debuffActive;
	public int debuffID;
	public float debuffTick;

	/// <summary>
	/// Vitals centre on 3. The Get*Bonus methods subtract 3, so a vital of 4 gives +1 and 2 gives
	/// −1.
	/// </summary>
	public int minerVitalHealth;
	public int minerVitalStrength;
	public int minerVitalEndurance;
	public float minerDamagePerSecond;

	private Game classGame;
	private Player classPlayer;
	private Mineral classMineral;
	private MinerUI classMinerUI;
	private OptionsUI classOptionsUI;
	private MinerOnBreak classMinerOnBreak;
	
	string[] FirstName = new string[]{"Conrad", "Malcolm", "Glen", "Allan", "Zen", "Christopher", "Joseph", "John", "Daniel", "David", "Richard", "Andrew", "William", "Terry", "Samuel", "Francis", "Michael", "Stuart", "Kane", "Milton"};
	string[] LastName = new string[]{"Smith", "Williams", "Jones", "Brown", "Davis", "Anderson", "Hernandez", "Green", "Martinez", "Clark", "Walker"};

	public string FName = string.Empty;
	public string LName = string.Empty;
	public string FullName = string.Empty;
	
	public int minerStatDamage = 2;
	public float minerStatSpeed = 0.9f;
	public int minerLevelDamage = 1;
	public int minerLevelSpeed = 1;

	void Start() {
	
		//Get first and last name only at the beginning	
		if (FName == string.Empty && LName == string.Empty) {
			FName = FirstName[Random.Range (0, FirstName.Length)];
			LName = LastName[Random.Range (0, LastName.Length)];
		}

		FullName = FName + " " + LName;

		// Every listed surname gives vitals that sum to 9. A surname not listed here leaves the
		// vitals at their field default of 0, which gives a bonus of −3.
		switch (LName) {
			case "Smith" : 
				minerVitalHealth = 3;
				minerVitalStrength = 3;
				minerVitalEndurance = 3;
				break;
			case "Williams" : 
				minerVitalHealth = 3;
				minerVitalStrength = 3;
				minerVitalEndurance = 3;
				break;
			case "Jones" : 
				minerVitalHealth = 3;
				minerVitalStrength = 3;
				minerVitalEndurance = 3;
				break;
			case "Brown" : 
				minerVitalHealth = 3;
				minerVitalStrength = 3;
				minerVitalEndurance = 3;
				break;
			case "Davis" : 
				minerVitalHealth = 3;
				minerVitalStrength = 3;
				minerVitalEndurance = 3;
				break;
			case "Anderson" : 
				minerVitalHealth = 2;
				minerVitalStrength = 4;
				minerVitalEndurance = 3;
				break;
			case "Hernandez" : 
				minerVitalHealth = 2;
				minerVitalStrength = 3;
				minerVitalEndurance = 4;
				break;
			case "Green" : 
				minerVitalHealth = 4;
				minerVitalStrength = 2;
				minerVitalEndurance = 3;
				break;
			case "Martinez" : 
				minerVitalHealth = 3;
				minerVitalStrength = 2;
				minerVitalEndurance = 4;
				break;
			case "Clark" : 
				minerVitalHealth = 4;
				minerVitalStrength = 3;
				minerVitalEndurance = 2;
				break;
			case "Walker" : 
				minerVitalHealth = 3;
				minerVitalStrength = 4;
				minerVitalEndurance = 2;
				break;

		}

		// These lookups must come before LoadBreakMiner below, because it calls into
		// classMinerOnBreak.
		GameObject objMainCamera = GameObject.Find("Main Camera");
		classGame = objMainCamera.GetComponent<Game>();
		classMinerUI = objMainCamera.GetComponent<MinerUI>();
		classOptionsUI = objMainCamera.GetComponent<OptionsUI>();
		classMinerOnBreak = objMainCamera.GetComponent<MinerOnBreak>();
		
		GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
		if (objPlayer) {
			classPlayer = objPlayer.GetComponent<Player>();
		}
		
		LoadBreakMiner();
		
	}

	/// <summary>
	/// While working, any lasting contact moves the miner to a new point. It takes x and y from the
	/// vector SpawnInCircle returns as ground x and z, shifts z by 2, and turns the miner to face
	/// (0,0,2).
	/// </summary>
	void OnCollisionStay() {
		if (!onBreak) {
			Vector3 rndPos = classPlayer.SpawnInCircle(new Vector3(0,0,2), 0.6f);
			Vector3 newPos = new Vector3(rndPos.x, 0, rndPos.y + 2);
			transform.position = newPos;
			transform.LookAt(new Vector3(0, 0, 2));

		}
	}

	void OnGUI() {	
		GUI.skin = guiSkin;
		if (debuffActive) {
			// WorldToScreenPoint measures y from the bottom, but GUI rects measure it from the
			// top. The height subtraction flips it, and 176 pixels lifts the 32×32 icon above the
			// miner.
			debuffPlatePos = Camera.main.WorldToScreenPoint(transform.position);
			
			if (debuffID == 1) {
				GUI.DrawTexture(new Rect(debuffPlatePos.x - 16 , Screen.height - (debuffPlatePos.y + 1) - 176, 32, 32), debuffSpeed);
			}

			if (debuffID == 2) {
				GUI.DrawTexture(new Rect(debuffPlatePos.x - 16 , Screen.height - (debuffPlatePos.y + 1) - 176, 32, 32), debuffDamage);
			}
			
			if (debuffID == 3) {
				GUI.DrawTexture(new Rect(debuffPlatePos.x - 16 , Screen.height - (debuffPlatePos.y + 1) - 176, 32, 32), buffAdrenaline);
			}
			
		}
		
		if (deathMsg) {
			// deathID, set by KillMiner, serves as the GUI window ID so that death windows from
			// several miners stay distinct.
			GUILayout.Window(deathID, new Rect(Screen.width / 2 - 125, Screen.height / 2 - 100, 250, 10), DeathWindow, "Death Certificate");
		}
	}

	void DeathWindow(int windowID) {
		GUILayout.Label("\nName: " + FullName, "label_Pickaxe");
		GUILayout.Label("\nCause of Death: Rock to the Head\n", "label_Pickaxe");
		if(GUILayout.Button("Accept Death", GUILayout.Height(64), GUILayout.ExpandWidth(true))) {
			FireMiner();
		}
	}

	/// <summary>
	/// classMineral is refreshed each frame. If no Mineral-tagged object exists, the last one found
	/// is kept.
	/// </summary>
	void Update() {	
		GameObject objMineral = GameObject.FindGameObjectWithTag("Mineral");
		if (objMineral) {
			classMineral = objMineral.GetComponent<Mineral>();
		}
		
		animation["Miner"].speed = GetSpeed();
		minerDamagePerSecond = Mathf.Round(GetRealDamage() * GetSpeed());

	}
	
	/// <summary>
	/// Time.deltaTime inside FixedUpdate is the fixed step. Once the tick reaches 0 or less, the
	/// next step clears the whole slot.
	/// </summary>
	void FixedUpdate() {
		if (debuffTick > 0) {
			if (onBreak) {
				debuffTick -= (2 * Time.deltaTime);	
			} else {
				debuffTick -= (1 * Time.deltaTime);
			}
		} else {
			debuffID = 0;
			debuffTick = 0;
			debuffActive = false;
		}
	}

	public void ApplyDamage() {
		
		if (!onBreak) {
			float Dmg = GetDamage();
			
			// Resistance is subtracted from each hit, and the damage is floored at 0. For example,
			// 3 damage against 5 resistance removes nothing.
			if (Dmg > classMineral.mineralResist) {
				Dmg -= classMineral.mineralResist;
			} else {
				Dmg = 0;
			}
			
			classMineral.curMineralHealth -= Dmg;
			
			if (classOptionsUI.sndMuteMiners == false) {
				audio.Play();
			}
		
		}
	
	}
	
	public float GetRealDamage() {
		
		float Dmg = GetDamage();
			
		if (Dmg > classMineral.mineralResist) {
			Dmg -= classMineral.mineralResist;
			return Dmg;
		} else {
			return 0;
		}
			
	}
	
	/// <summary>
	/// Unlike GetDamage and GetSpeed, this uses only the levels and ignores vital bonuses and
	/// buffs. For example, minerStatSpeed 0.9 at speed level 1 gives 1.0 hits per second.
	/// </summary>
	public float GetRealDPS() {
		
		float Dmg = SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f);
			
		if (Dmg > classMineral.mineralResist) {
			Dmg -= classMineral.mineralResist;
		} else {
			Dmg = 0;
		}

		float Spd = minerStatSpeed + (minerLevelSpeed * 0.1f);
		
		return Mathf.Round(Dmg * Spd);
		
	}

	/// <summary>
	/// Let base be CalculateGrow(1, damage level, 1.5); the result is base × (1 + strength bonus ×
	/// 0.5). Strength 4 gives 1.5 × base and strength 2 gives 0.5 × base. Buff 2 halves this and
	/// buff 3 doubles it.
	/// </summary>
	public float GetDamage() {

		if (debuffID == 2) {
			return ((SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f) + (SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f) * (GetStrengthBonus() * 0.5f))) / 2);
		}

		if (debuffID == 3) {
			return ((SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f) + (SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f) * (GetStrengthBonus() * 0.5f))) * 2);
		}

		return SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f) + (SpecialFunctions.CalculateGrow(1f, minerLevelDamage, 1.5f) * (GetStrengthBonus() * 0.5f));
	
	}
	
	/// <summary>
	/// The rate is (minerStatSpeed + 0.1 × speed level) × (1 + endurance bonus × 0.5). With 0.9,
	/// level 1 and endurance 4 that is 1.0 × 1.5 = 1.5. Buff 1 divides it by 1.5, giving 1.0, and
	/// buff 3 doubles it to 3.0.
	/// </summary>
	public float GetSpeed() {

		if (debuffID == 1) {
			return ((minerStatSpeed + (minerLevelSpeed * 0.1f)) + ((minerStatSpeed + (minerLevelSpeed * 0.1f)) * (GetEnduranceBonus() * 0.5f))) / 1.5f;
		}

		if (debuffID == 3) {
			return ((minerStatSpeed + (minerLevelSpeed * 0.1f)) + ((minerStatSpeed + (minerLevelSpeed * 0.1f)) * (GetEnduranceBonus() * 0.5f))) * 2;
		}

		return minerStatSpeed + (minerLevelSpeed * 0.1f) + ((minerStatSpeed + (minerLevelSpeed * 0.1f)) * (GetEnduranceBonus() * 0.5f));

	}

	public int GetHealthBonus() {
		return minerVitalHealth - 3;
	}

	public int GetStrengthBonus() {
		return minerVitalStrength - 3;
	}

	public int GetEnduranceBonus() {
		return minerVitalEndurance - 3;
	}

	/// <summary>
	/// Costs use the current level, so the price is read before LevelDamage or LevelSpeed
	/// increments it.
	/// </summary>
	public float GetLevelDamageCost() {
		return SpecialFunctions.CalculateFixed(2f, minerLevelDamage, 1.5f);
	}

	public float GetLevelSpeedCost() {
		return SpecialFunctions.CalculateGrow(6f, minerLevelSpeed, 1.8f);
	}

	/// <summary>
	/// Currency is subtracted with no balance check, so callers must check funds first.
	/// </summary>
	public void LevelDamage() {
		classPlayer.playerCurrency -= GetLevelDamageCost();
		minerLevelDamage++;
	}

	public void LevelSpeed() {
		classPlayer.playerCurrency -= GetLevelSpeedCost();
		minerLevelSpeed++;
	}

	public void DebuffSpeed() {
		debuffID = 1;
		// The duration shortens by 8 for each EAMLevel: level 5 gives 260. From level 38 the value
		// is negative, and the next FixedUpdate clears the debuff.
		debuffTick = 300 - (classGame.EAMLevel * 8);
		debuffActive = true;
	}

	public void DebuffDamage() {
		debuffID = 2;
		debuffTick = 300 - (classGame.EAMLevel * 8);
		debuffActive = true;
	}

	public void BuffAdrenaline() {
		debuffID = 3;
		debuffTick = 10;
		debuffActive = true;
	}

	public void KillMiner(int DeathWindowID) {
		// With both speed terms at 0, GetSpeed returns 0 whatever the endurance or buff. That
		// stops the animation and sets damage per second to 0.
		minerStatSpeed = 0; //Speed now is 0 Forver
		minerLevelSpeed = 0;
		deathID = DeathWindowID;
		deathMsg = true;
		classMinerUI.selectedMiner = -1;
	}
	
	public void BreakMiner() {
		// Flips the state and then applies it the same way LoadBreakMiner does.
		onBreak = !onBreak;

		Vector3 pos = transform.position;
		
		if (onBreak) {
			pos.y = 10;
			transform.position = pos;
			classMinerOnBreak.UpdateMinersOnBreak();
		} else {
			pos.y = 0;
			transform.position = pos;
			classMinerOnBreak.UpdateMinersOnBreak();
		}
	}

	/// <summary>
	/// Applies the current onBreak value without toggling it, so the height and the resting figures
	/// match the state this component already holds.
	/// </summary>
	public void LoadBreakMiner() {

		Vector3 pos = transform.position;
		
		//Load Break State
		if (onBreak) {
			pos.y = 10;
			transform.position = pos;
			classMinerOnBreak.UpdateMinersOnBreak();
		} else {
			pos.y = 0;
			transform.position = pos;
			classMinerOnBreak.UpdateMinersOnBreak();
		}
	}
	
	public void FireMiner() {
		// Destroy takes effect after the current frame, so the lines below still run. Clearing
		// onBreak first keeps this still-tagged miner out of the recount.
		Destroy(gameObject);
		onBreak = false;
		classMinerOnBreak.UpdateMinersOnBreak();
		classPlayer.playerMinerCount--;
		
		// A miner with an open death window counts as dead, and resetting daysSinceDoTJ restarts
		// that counter. Otherwise it counts as fired.
		if (deathMsg) {
			classGame.minersDead++;
			classGame.daysSinceDoTJ = 0;
			deathMsg = false; //Just for Safety
		} else {
			classGame.minersFired++;
		}
	}
	
}
