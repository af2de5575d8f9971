/*
 * Draws an in-game miner management screen with Unity's immediate-mode GUI, shown while the
 * GeneralUI component on the same object has toggleMiners set. While the screen is open, Update
 * rebuilds listMiners every frame from objects tagged "Miner". OnGUI either lists those miners
 * with status icons and the bulk Break, Work and Upgrade All buttons, or, when selectedMiner is
 * not -1, hands off to minerWindowGUI to show one miner's record. selectedMiner switches between
 * the two views, and fireMsg keeps the FireWindow confirmation open across frames until one of its
 * buttons is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinerUI : MonoBehaviour
{
	//private
	private string strDamage;
	private string strSpeed;
	//generic
	public bool fireMsg = false;
	private Vector2 scrollPos;
	//vitals
	private int Health;
	private int Strength;
	private int Endurance;
	//gui stuff
	private Rect rectHeader;
	private Rect rectHealth;
	private Rect rectStrength;
	private Rect rectEndurance;
	//miner stuff
	private GameObject[] Miners;
	private List<Miner> listMiners = new List<Miner> ();
	/// <summary>
	/// -1 means no miner is open and the list view is drawn; any other value is used as an index
	/// into listMiners.
	/// </summary>
	public int selectedMiner = -1;
		//references
	private Player classPlayer;
	private GeneralUI classGeneralUI;
	
	// Use this for initialization
	void Start ()
	{
		// Needs an object tagged "Player" carrying Player, and a GeneralUI on this same object;
		// both references are read every frame afterwards.
		GameObject go = GameObject.FindGameObjectWithTag ("Player");
		classPlayer = go.GetComponent<Player> ();
		classGeneralUI = gameObject.GetComponent<GeneralUI> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (classGeneralUI.toggleMiners) {
			// The list is cleared before refilling, so the Contains check only guards against
			// the same component being found twice in one scan, and no miner stays once all are gone.
			listMiners.Clear ();
			// When no miner exists this check skips the scan, so listMiners stays empty and Miners
			// keeps the array from its last scan.
			if (GameObject.FindGameObjectWithTag ("Miner")) {
				Miners = GameObject.FindGameObjectsWithTag ("Miner");
				for (int i = 0; i < Miners.Length; i++) {
					if (!listMiners.Contains (Miners [i].GetComponent<Miner> ())) {
						listMiners.Add (Miners [i].GetComponent<Miner> ());
					}
				}
			}
		}
	}

	void OnGUI ()
	{
		if (classGeneralUI.toggleMiners) {
			GUI.skin = classGeneralUI.skinMain;
			GUI.Box (new Rect (8, 8, Screen.width - 16, Screen.height - 16), string.Empty);
			if (GUI.Button (new Rect (Screen.width - 47, 0, 47, 47), string.Empty, "button_Close")) {
				classGeneralUI.toggleMiners = false;
			}
			if (classPlayer.playerMinerCount == 0) {
				GUI.Label (new Rect (Screen.width / 2 - 150, Screen.height / 2, 600, 64), "You need to hire miners.");
			}

			GUILayout.BeginArea (new Rect (12, 52, Screen.width - 24, Screen.height - 68));
			scrollPos = GUILayout.BeginScrollView (scrollPos);
			// The list is drawn only when no miner is open and a tagged miner exists; iMiner,
			// taken from IndexOf, positions the absolutely placed icons and labels for each row.
			if (GameObject.FindGameObjectWithTag ("Miner") && selectedMiner == -1) {
				foreach (Miner miner in listMiners) {
					int iMiner = listMiners.IndexOf (miner);
					GUILayout.BeginHorizontal ();
					GUILayout.Box (miner.FullName, "toggle_ShopTab", GUILayout.Height (64));
					if (!miner.deathMsg) {
						if (GUILayout.Button ("View", GUILayout.Width (128), GUILayout.Height (64))) {
							selectedMiner = iMiner;
						}
					} else {
						GUI.enabled = false;
						GUILayout.Button ("DEAD", GUILayout.Width (128), GUILayout.Height (64));
						GUI.enabled = true;
					}
					//signal
					if (miner.debuffID == 1) {
						GUI.DrawTexture (new Rect (8, 8 + iMiner * 68, 32, 32), miner.debuffSpeed);
					}
					if (miner.debuffID == 2) {
						GUI.DrawTexture (new Rect (8, 8 + iMiner * 68, 32, 32), miner.debuffDamage);
					}
					if (miner.debuffID == 3) {
						GUI.DrawTexture (new Rect (8, 8 + iMiner * 68, 32, 32), miner.buffAdrenaline);
					}
					GUI.Label (new Rect (44, 8 + iMiner * 68, 256, 32), "DMG: " + miner.minerLevelDamage + "/" + classPlayer.minerLevelDamageMax + " | SPD: " + miner.minerLevelSpeed + "/" + classPlayer.minerLevelSpeedMax, "label_Pickaxe");
					if (miner.onBreak) {
						GUI.Label (new Rect (Screen.width - 254, 8 + iMiner * 68, 256, 32), "On Break", "label_Pickaxe");
					}
					GUILayout.EndHorizontal ();
				}
			}
			if (selectedMiner != -1) {
				//get vitals
				Health = Miners [selectedMiner].GetComponent<Miner> ().minerVitalHealth;
				Strength = Miners [selectedMiner].GetComponent<Miner> ().minerVitalStrength;
				Endurance = Miners [selectedMiner].GetComponent<Miner> ().minerVitalEndurance;
				//display window
				minerWindowGUI ();
			}
			GUILayout.EndScrollView ();
			GUILayout.EndArea ();
			//globals
			if (selectedMiner != -1) {
				// With a miner open only the currency is shown up here, and the bulk buttons
				// appear only in the list view.
				GUI.Label (new Rect (Screen.width - 306, 12, 256, 32), "$" + SpecialFunctions.ShortValue (classPlayer.playerCurrency), "label_Currency");
			} else {
				// Both bulk buttons set every listed miner's onBreak to a fixed value before
				// calling BreakMiner, rather than working from each miner's current value.
				if (GUI.Button (new Rect (12, 12, 200, 40), "Break Miners")) {
					foreach (Miner miner in listMiners) {
						miner.onBreak = false;
						miner.BreakMiner ();
					}
				}
				if (GUI.Button (new Rect (216, 12, 200, 40), "Work Miners")) {
					foreach (Miner miner in listMiners) {
						miner.onBreak = true;
						miner.BreakMiner ();
					}
				}
				// Sums the next-level cost of every upgrade still below the player's caps across
				// all miners; for example, two miners with one damage level left at 50 each give
				// 100 and the text " for $100".
				float costMax = 0;
				string costAdvert = string.Empty;
				foreach (Miner miner in listMiners) {
					if (miner.minerLevelDamage < classPlayer.minerLevelDamageMax) {
						costMax += miner.GetLevelDamageCost ();
					}
					if (miner.minerLevelSpeed < classPlayer.minerLevelSpeedMax) {
						costMax += miner.GetLevelSpeedCost ();
					}
					if (costMax > 0) {
						costAdvert = " for $" + costMax;
					}
				}
				// Upgrade All is clickable only when something can be upgraded and the player can
				// afford the whole total; GUI.enabled is then reset to true so later controls are
				// not drawn greyed out.
				if (costMax <= classPlayer.playerCurrency && costMax != 0) {
					GUI.enabled = true;
				} else {
					GUI.enabled = false;
				}
				if (GUI.Button (new Rect (420, 12, 288, 40), "Upgrade All" + costAdvert)) {
					foreach (Miner miner in listMiners) {
						if (miner.minerLevelDamage < classPlayer.minerLevelDamageMax) {
							miner.LevelDamage ();
						}
						if (miner.minerLevelSpeed < classPlayer.minerLevelSpeedMax) {
							miner.LevelSpeed ();
						}
					}
				}
				GUI.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Draws the open miner's record inside the scroll view that OnGUI begins, so it must run
	/// between BeginScrollView and EndScrollView, and it uses the Health, Strength and Endurance
	/// values OnGUI has just set.
	/// </summary>
	void minerWindowGUI ()
	{
		//header
		Miner miner = listMiners [selectedMiner];
		GUILayout.Box ("Viewing: " + miner.FullName + "'s Record", GUILayout.Height (64));
		rectHeader = GUILayoutUtility.GetLastRect ();
		// This box starts 32 pixels below the header's top, and the negative space that follows
		// pulls the vital labels up into it.
		GUI.Box (new Rect (rectHeader.x, rectHeader.y + 32, rectHeader.width, 76), string.Empty);
		GUILayout.Space (-32);
		//vitals		
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Health", "label_Vital", GUILayout.Height (32));
		rectHealth = GUILayoutUtility.GetLastRect ();
		GUILayout.Label ("Strength", "label_Vital", GUILayout.Height (32));
		rectStrength = GUILayoutUtility.GetLastRect ();
		GUILayout.Label ("Endurance", "label_Vital", GUILayout.Height (32));
		rectEndurance = GUILayoutUtility.GetLastRect ();
		GUILayout.EndHorizontal ();
		// Back and Next wrap around and are shown only when more than one miner is listed; for
		// example, with three miners, Next from index 2 gives 0 and Back from 0 gives 2.
		if (listMiners.Count > 1) {
			if (GUI.Button (new Rect (8, 40, 63, 67), string.Empty, "button_Back")) {
				if (selectedMiner == 0) {
					selectedMiner = listMiners.Count - 1;
				} else {
					selectedMiner--;
				}
			}
			if (GUI.Button (new Rect (Screen.width - 96, 40, 63, 67), string.Empty, "button_Next")) {
				if (selectedMiner == listMiners.Count - 1) {
					selectedMiner = 0;
				} else {
					selectedMiner++;
				}
			}
		}
		// Each vital is drawn as that many 32-pixel stars centred under its label; with Health 3
		// the stars start at offsets -48, -16 and +16 from the label's centre.
		for (int i = 0; i < Health; i++) {
			GUI.Label (new Rect (rectHealth.center.x - ((32 * Health) / 2) + (32 * i), rectHealth.y + 32, 32, 32), string.Empty, "label_Star");
		}
		for (int i = 0; i < Strength; i++) {
			GUI.Label (new Rect (rectStrength.center.x - ((32 * Strength) / 2) + (32 * i), rectStrength.y + 32, 32, 32), string.Empty, "label_Star");
		}
		for (int i = 0; i < Endurance; i++) {
			GUI.Label (new Rect (rectEndurance.center.x - ((32 * Endurance) / 2) + (32 * i), rectEndurance.y + 32, 32, 32), string.Empty, "label_Star");
		}
		GUILayout.Space (40);
		//upgrade item 1
		GUILayout.BeginHorizontal ();
		// The next-class cost is added and the Pay button drawn only while the level is below the
		// player's cap, and Pay is greyed out when currency is below that cost.
		strDamage = "Damage Classes: " + miner.minerLevelDamage + "/" + classPlayer.minerLevelDamageMax;
		if (miner.minerLevelDamage < classPlayer.minerLevelDamageMax) {
			strDamage = strDamage + "\n (Next Class: $" + SpecialFunctions.ShortValue (miner.GetLevelDamageCost ()) + ")";
		}
		GUILayout.Box (strDamage, "toggle_ShopTab", GUILayout.Height (64));
		if (miner.minerLevelDamage < classPlayer.minerLevelDamageMax) {
			if (classPlayer.playerCurrency < miner.GetLevelDamageCost ()) {
				GUI.enabled = false;
			} else {
				GUI.enabled = true;
			}
			if (GUILayout.Button ("Pay", GUILayout.Width (128), GUILayout.Height (64))) {
				miner.LevelDamage ();
			}
			GUI.enabled = true;
		}
		GUILayout.EndHorizontal ();
		//upgrade item 2
		GUILayout.BeginHorizontal ();
		strSpeed = "Speed Classes: " + miner.minerLevelSpeed + "/" + classPlayer.minerLevelSpeedMax;
		if (miner.minerLevelSpeed < classPlayer.minerLevelSpeedMax) {
			strSpeed = strSpeed + "\n (Next Class: $" + SpecialFunctions.ShortValue (miner.GetLevelSpeedCost ()) + ")";
		}
		GUILayout.Box (strSpeed, "toggle_ShopTab", GUILayout.Height (64));
		if (miner.minerLevelSpeed < classPlayer.minerLevelSpeedMax) {
			if (classPlayer.playerCurrency < miner.GetLevelSpeedCost ()) {
				GUI.enabled = false;
			} else {
				GUI.enabled = true;
			}
			if (GUILayout.Button ("Pay", GUILayout.Width (128), GUILayout.Height (64))) {
				miner.LevelSpeed ();
			}
			GUI.enabled = true;
		}
		GUILayout.EndHorizontal ();
		//miner damage/speed
		GUILayout.BeginHorizontal ();
		GUILayout.Box ("Damage: " + SpecialFunctions.ShortValue (miner.GetDamage ()), "toggle_ShopTab", GUILayout.Height (64));
		GUILayout.Box ("Speed: " + miner.GetSpeed (), "toggle_ShopTab", GUILayout.Height (64));
		GUILayout.EndHorizontal ();
		// IDs 1 and 2 describe halved speed and halved force and 3 adrenaline, each followed by
		// debuffTick formatted with no decimals; any other ID adds nothing.
		switch (miner.debuffID) {
		case 1:
			GUILayout.Box ("Miner is currently moving at half his speed. (" + miner.debuffTick.ToString ("N0") + ")", "toggle_ShopTab", GUILayout.Height (64));
			break;
		case 2:
			GUILayout.Box ("Miner is currently hitting with half his force. (" + miner.debuffTick.ToString ("N0") + ")", "toggle_ShopTab", GUILayout.Height (64));
			break;
		case 3:
			GUILayout.Box ("Miner is currently bustring with sdrenaline. (" + miner.debuffTick.ToString ("N0") + ")", GUILayout.Height (64));
			break;
		}
		//extras
		if (GUI.Button (new Rect (Screen.width - 420, Screen.height - 132, 128, 64), "Fire")) {
			fireMsg = true;
		}
		// Both buttons call BreakMiner; only the caption depends on onBreak.
		if (miner.onBreak) {
			if (GUI.Button (new Rect (Screen.width - 288, Screen.height - 132, 128, 64), "Work")) {
				miner.BreakMiner ();
			}
		} else {
			if (GUI.Button (new Rect (Screen.width - 288, Screen.height - 132, 128, 64), "Break")) {
				miner.BreakMiner ();
			}
		}
		if (GUI.Button (new Rect (Screen.width - 156, Screen.height - 132, 128, 64), "Close")) {
			selectedMiner = -1;
		}
		//fire window
		if (fireMsg) {
			// The window must be requested every frame while fireMsg is set, because
			// immediate-mode windows are drawn only on frames that call them; the height of 10
			// lets GUILayout grow it to fit its content.
			GUILayout.Window (1, new Rect (Screen.width / 2 - 275, Screen.height / 2 - 100, 550, 10), FireWindow, "Fire Miner");
		}
	}

	/// <summary>
	/// Confirming fires the miner at selectedMiner, then sets selectedMiner to -1 and clears
	/// fireMsg to return to the list; the other button only clears fireMsg, so the record stays
	/// open.
	/// </summary>
	void FireWindow (int windowID)
	{
		GUILayout.Label ("\nAre you sure you wish to fire this miner?\n", "label_MsgBox");
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("You're Fired!", GUILayout.Height (64), GUILayout.ExpandWidth (true))) {
			Miner miner = listMiners [selectedMiner];
			miner.FireMiner ();
			selectedMiner = -1;
			fireMsg = false;
		}
		if (GUILayout.Button ("Actually keep working", GUILayout.Height (64), GUILayout.ExpandWidth (true))) {
			fireMsg = false;
		}
		GUILayout.EndHorizontal ();
	}
}
