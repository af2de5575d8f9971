using UnityEngine;

/// <summary>
/// Blacksmith screen. OnGUI draws the five ore counts and the smith's status, and the Craft button
/// calls TryToCraftPickaxe, which may call CraftPickaxe to replace the player's pick.
/// </summary>
public class BlacksmithUI : MonoBehaviour {
	
	// Upgrade String!
	public string currentTeir;
	public string blacksmithMsg;
	public string chanceSuccess;
	public bool enoughToCraft;
	
	// Craft Teirs
	public Texture2D Teir1Craft;
	public Texture2D Teir2Craft;
	public Texture2D Teir3Craft;
	public Texture2D Teir4Craft;
	public Texture2D Teir5Craft;
	
	private Player classPlayer;
	private GeneralUI classGeneralUI;
	
	private void Start(){
		// Needs a GameObject tagged "Player" that has a Player component, and a GeneralUI on this
		// same object, or OnGUI fails with a null reference on first use.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		classPlayer = player.GetComponent<Player>();
		classGeneralUI = gameObject.GetComponent<GeneralUI>();
	}
	
	
	/// <summary>
	/// OnGUI can run several times per frame. The grade, chance and enoughToCraft fields are
	/// recomputed on each call before the Craft button reads them.
	/// </summary>
	private void OnGUI () 
	{
		
		// Everything below, including the Craft button, is drawn only while GeneralUI's toggle is
		// on.
		if (classGeneralUI.toggleBlacksmith)
		
		{
			
			GUI.skin = classGeneralUI.skinMain;
			GUI.Box(new Rect (8,8, Screen.width - 16 , Screen.height - 16), string.Empty);
			
			if (GUI.Button(new Rect(Screen.width - 47, 0, 47, 47), string.Empty, "button_Close"))
			{
				// The rest of this pass still draws. The screen disappears from the next OnGUI
				// call.
				classGeneralUI.toggleBlacksmith = false;
			}
		
		// BLACKSMITH CRAFTING TEIR DISPLAY START
		
		// TEIR 1
		GUI.BeginGroup(new Rect(4, 40, Screen.width - 8, Screen.height - 44));
			// Rows are 78 pixels apart: a 74-pixel texture at offset 12, then a 4-pixel gap before
			// the next row.
			GUI.DrawTexture(new Rect(12, 12, 290,74), Teir1Craft);
			GUI.Label(new Rect (96,16,256,32), "Noobarium");
			GUI.Label(new Rect (168,52,256,32), ""+classPlayer.invTeir1Craft);
		GUI.EndGroup();
		
		// TEIR 2
		GUI.BeginGroup(new Rect(4, 118, Screen.width - 8, Screen.height - 44));
			GUI.DrawTexture(new Rect(12, 12, 290,74), Teir2Craft);
			GUI.Label(new Rect (96,16,256,32), "Anthonium");
			GUI.Label(new Rect (168,52,256,32), ""+classPlayer.invTeir2Craft);
		GUI.EndGroup();
		
		// TEIR 3
		GUI.BeginGroup(new Rect(4, 196, Screen.width - 8, Screen.height - 44));
			GUI.DrawTexture(new Rect(12, 12, 290,74), Teir3Craft);
			GUI.Label(new Rect (96,16,256,32), "Expulsium");
			GUI.Label(new Rect (168,52,256,32), ""+classPlayer.invTeir3Craft);
		GUI.EndGroup();
		
		// TEIR 4
		GUI.BeginGroup(new Rect(4, 274, Screen.width - 8, Screen.height - 44));
			GUI.DrawTexture(new Rect(12, 12, 290,74), Teir4Craft);
			GUI.Label(new Rect (96,16,256,32), "Royalite");
			GUI.Label(new Rect (168,52,256,32), ""+classPlayer.invTeir4Craft);
		GUI.EndGroup();
		
		// TEIR 5
		GUI.BeginGroup(new Rect(4, 352, Screen.width - 8, Screen.height - 44));
			GUI.DrawTexture(new Rect(12, 12, 290,74), Teir5Craft);
			GUI.Label(new Rect (96,16,256,32), "Elegarite");
			GUI.Label(new Rect (168,52,256,32), ""+classPlayer.invTeir5Craft);
		GUI.EndGroup();
		// BLACKSMITH CRAFTING TEIR DISPLAY END
		
		if(classPlayer.playerLevelBlacksmith > 0)
		{
			// If playerLevelBlacksmith is 0 or less, none of this runs and the three fields keep
			// their last values.
			currentTeir = "Noobarium";
			// Example: skill 3 shows 15 + 5 + 3, giving "23%", the chance that the roll in
			// TryToCraftPickaxe succeeds. The sum is turned into text before "%" is added.
			chanceSuccess = ((15+(5*1)))+(1 * classPlayer.playerLevelBlacksmithSkill)+"%";
			// Having at least 3 ore of the current grade enables the Craft button, matching the 3
			// taken per attempt.
			if(classPlayer.invTeir1Craft >= 3) { enoughToCraft = true; } else { enoughToCraft = false; }
			// Each deeper check overwrites the values set above it, so only the highest band
			// reached counts. Moving a check out of the nesting changes which grade is shown.
			if(classPlayer.playerLevelBlacksmith >= 10)
			{
				currentTeir = "Anthonium";
				chanceSuccess = ((10+(5*1)))+(1 * classPlayer.playerLevelBlacksmithSkill)+"%";
				if(classPlayer.invTeir2Craft >= 3) { enoughToCraft = true; } else { enoughToCraft = false; }
				if(classPlayer.playerLevelBlacksmith >= 20)
				{
					currentTeir = "Expulsium";
					chanceSuccess = ((5+(5*1)))+(1 * classPlayer.playerLevelBlacksmithSkill)+"%";
					if(classPlayer.invTeir3Craft >= 3) { enoughToCraft = true; } else { enoughToCraft = false; }
					if(classPlayer.playerLevelBlacksmith >= 30)
					{
						currentTeir = "Royalite";
						chanceSuccess = ((0+(5*1)))+(1 * classPlayer.playerLevelBlacksmithSkill)+"%";
						if(classPlayer.invTeir4Craft >= 3) { enoughToCraft = true; } else { enoughToCraft = false; }
						if(classPlayer.playerLevelBlacksmith >= 40)
						{
							currentTeir = "Elegarite";
							// From level 40 the shown chance is the skill alone.
							chanceSuccess = (1 * classPlayer.playerLevelBlacksmithSkill)+"%";
							if(classPlayer.invTeir5Craft >= 3) { enoughToCraft = true; } else { enoughToCraft = false; }
						}
					}
				}
			}
		}
			
			// BLACKSMITH DIALOG
			GUI.Box(new Rect (310, 52, Screen.width - 326, Screen.height - 68),("Blacksmith Level "+classPlayer.playerLevelBlacksmith+"\n\n"+
				" Currently Using "+currentTeir+"\n"+
				" Requires 3 "+currentTeir+" To Craft"+" \n"+chanceSuccess+" Chance of Success"));
			// BLACKSMITH DIALOG END
			
			// TEXT ON BLACKSMITH
			GUI.Label(new Rect(322, Screen.height - 174,Screen.width - 311, 64), blacksmithMsg, "label_Pickaxe");
			// END TEXT ON BLACKSMITH
		
		// BLACKSMITH BUTTON SETUP
		GUI.enabled = enoughToCraft; // Check if player has enough to craft, if they don't, deactivate button
		// Example: a screen 800 wide puts the button at x 483.
		if (GUI.Button( new Rect((Screen.width + 166) / 2, Screen.height - 144, 128, 64), "Craft")){TryToCraftPickaxe();}
		// Restores GUI.enabled so any later drawing in this pass is not left disabled.
		GUI.enabled = true;// BLACKSMITH BUTTON SETUP END
		}
	}
		
	/// <summary>
	/// Does not check enoughToCraft or ore counts itself. It relies on the Craft button being
	/// disabled in OnGUI when fewer than 3 ore of the current grade are held.
	/// </summary>
	private void TryToCraftPickaxe()
	{		// LEVEL MATERIAL CHECK BREAKDOWN
			int minMat = 0;	// Minimum Number
			int maxMat = 100; // Maximum Number
			// Unity's integer Random.Range excludes the upper bound, so this rolls 0 to 99.
			// "randomMat < n" then succeeds for n of the 100 values: n = 30 is a 30% chance.
			int randomMat = Random.Range(minMat,maxMat); // Pick Number Random between variables above ^
			
			// The level ranges below do not overlap, so at most one grade is tried per click.
			if(classPlayer.playerLevelBlacksmith > 0 && classPlayer.playerLevelBlacksmith < 10)
			{
				// Example: skill 10 gives 15 + 5 + 10 = 30, so rolls 0 to 29 succeed. Once
				// playerPickILevel reaches 20, this grade no longer crafts.
				if(randomMat < (15+(5*1)+(1 * classPlayer.playerLevelBlacksmithSkill)) && classPlayer.playerPickILevel < 20)
					{
						CraftPickaxe (1);
						// Ore is taken after CraftPickaxe, on success and on failure alike.
						classPlayer.invTeir1Craft -= 3;
					}
					else if(classPlayer.playerPickILevel < 20)
					{
						blacksmithMsg = "Sorry boss...It just isn't my day...";
						classPlayer.invTeir1Craft -= 3;
					}
					else
					{
						// At the item level cap no craft happens and no ore is taken.
						blacksmithMsg = "Sorry boss...I've done all I can with Noobarium, you should upgrade our facilities";
					}
			}	
			
			if(classPlayer.playerLevelBlacksmith >= 10 && classPlayer.playerLevelBlacksmith < 20)
			{
				// Here the threshold is 10 + 5 + skill: skill 15 gives 30.
				if(randomMat < (10+(5*1)+(1 * classPlayer.playerLevelBlacksmithSkill))  && classPlayer.playerPickILevel < 40)
					{
						CraftPickaxe (2);
						classPlayer.invTeir2Craft -= 3;
					}
					else if (classPlayer.playerPickILevel < 40)
					{
						blacksmithMsg = "Sorry boss...It just isn't my day...";
						classPlayer.invTeir2Craft -= 3;
					}
					else
					{
						blacksmithMsg = "Sorry boss...I've done all I can with Anthonium, you should upgrade our facilities";
					}
			}
			
			if(classPlayer.playerLevelBlacksmith >= 20 && classPlayer.playerLevelBlacksmith < 30)
			{
				if(randomMat < (5+(5*1)+(1 * classPlayer.playerLevelBlacksmithSkill))  && classPlayer.playerPickILevel < 55)
					{
						CraftPickaxe (3);
						classPlayer.invTeir3Craft -= 3;
					}
					else if (classPlayer.playerPickILevel < 55)
					{
						blacksmithMsg = "Sorry boss...It just isn't my day...";
						classPlayer.invTeir3Craft -= 3;
					}
					else
					{
						blacksmithMsg = "Sorry boss...I've done all I can with Expulsium, you should upgrade our facilities";
					}
			}
			
			if(classPlayer.playerLevelBlacksmith >= 30 && classPlayer.playerLevelBlacksmith < 40)
			{
				if(randomMat < (0+(5*1)+(1 * classPlayer.playerLevelBlacksmithSkill))  && classPlayer.playerPickILevel < 70)
					{
						CraftPickaxe (4);
						classPlayer.invTeir4Craft -= 3;
					}
					else if (classPlayer.playerPickILevel < 70)
					{
						blacksmithMsg = "Sorry boss...It just isn't my day...";
						classPlayer.invTeir4Craft -= 3;
					}
					else
					{
						blacksmithMsg = "Sorry boss...I've done all I can with Royalite, you should upgrade our facilities";
					}
			}
			
			if(classPlayer.playerLevelBlacksmith >= 40)
			{
				// The threshold is the skill alone, so skill 40 succeeds on rolls 0 to 39.
				if(randomMat < (1 * classPlayer.playerLevelBlacksmithSkill)&& classPlayer.playerPickILevel < 265)
					{
						CraftPickaxe (5);
						classPlayer.invTeir5Craft -= 3;
					}
					else if(classPlayer.playerPickILevel < 265)
					{
						blacksmithMsg = "Sorry boss...It just isn't my day...";
						classPlayer.invTeir5Craft -= 3;
					}
					else
					{
						// At item level 265 or more, the Elegarite ore is kept.
						blacksmithMsg = "Well boss, looks like I've crafted the finest pickaxe possible. Keep the materials, we might need them for something new...";
					}
			}
	}		// BLACKSMITH MOVE PROGRESS END
	
	/// <summary>
	/// Replaces the player's pick with one of three qualities of grade 1 to 5. Any other value
	/// changes nothing. The five blocks differ only in names and damage.
	/// </summary>
	private void CraftPickaxe(int PickaxeTeir) // This is the breakdown for random roll depending on criteria for upgrade
	{
		
		
		
		if(PickaxeTeir == 1) // Check if variable number matches set number
		{
			int TierBreakdownMin = 0;
			int TierBreakdownMax = 100;
			// Rolls 0 to 75 give Standard, 76 to 95 give Mastercrafted, and 96 and up give
			// Perfectly Pure.
			int TierBreakdownRoll = Random.Range(TierBreakdownMin, TierBreakdownMax); // Pick a random number according to max min above
			// Damage and name are captured before the pick is overwritten, so the result can be
			// compared with the old pick below.
			float tempDamage = classPlayer.GetDamage();	// temp damage is where we store the number of order to compare next below (!!!!)
			string tempName = classPlayer.playerPickName;
			
			if (TierBreakdownRoll >=0 && TierBreakdownRoll <=75){
				classPlayer.playerPickName = "Standard Noobarium Pickaxe";
				classPlayer.playerPickDamage = 5;
				// Item level rises by 1, 2 or 3 even when the new pick turns out weaker. This
				// moves the player toward the grade cap checked in TryToCraftPickaxe.
				classPlayer.playerPickILevel += 1;
				blacksmithMsg = "Well it isn't my best work, but here you go.";
				
			}
			
			if (TierBreakdownRoll >75 && TierBreakdownRoll <=95){
				classPlayer.playerPickName = "Mastercrafted Noobarium Pickaxe";
				classPlayer.playerPickDamage = 7;
				classPlayer.playerPickILevel += 2;
				blacksmithMsg = "Haha now we're crafting! Check this one out.";
				
			}
			
			if (TierBreakdownRoll >95 && TierBreakdownRoll <=100){
				classPlayer.playerPickName = "Perfectly Pure Noobarium Pickaxe";
				classPlayer.playerPickDamage = 9;
				classPlayer.playerPickILevel += 3;
				blacksmithMsg = "Probably my best work, don't mess with perfection boss!";
				
			}
			
			// Damage Comparison (!!!!!)
			
			if (tempDamage > classPlayer.GetDamage())// Get the damage and compare, if lower it did not work, so verifying it did or not!
			{
				// Check if old pickaxe was perfectly pure, tell player off for being dumbass
				if(tempName == "Perfectly Pure Noobarium Pickaxe")
				{
					// Only a Perfectly Pure pick of this same grade gets this reply. A weaker
					// result from any other old pick gets the generic apology.
					blacksmithMsg = "Well...It didn't come as planned, I told you not to mess with perfection!";
				}
				else
				{
					blacksmithMsg = "Sorry boss...I tried but weakened your own pickake...";
				}
			}
		} // End Val 1 IF
		
		
		
		if(PickaxeTeir == 2) // Check if variable number matches set number
		{
			int TierBreakdownMin = 0;
			int TierBreakdownMax = 100;
			int TierBreakdownRoll = Random.Range(TierBreakdownMin, TierBreakdownMax); // Pick a random number according to max min above
			float tempDamage = classPlayer.GetDamage();	// temp damage is where we store the number of order to compare next below (!!!!)
			string tempName = classPlayer.playerPickName;
			
			if (TierBreakdownRoll >=0 && TierBreakdownRoll <=75){
				classPlayer.playerPickName = "Standard Anthonium Pickaxe";
				classPlayer.playerPickDamage = 10;
				classPlayer.playerPickILevel += 1;
				blacksmithMsg = "Well it isn't my best work, but here you go.";
				
			}
			
			if (TierBreakdownRoll >75 && TierBreakdownRoll <=95){
				classPlayer.playerPickName = "Mastercrafted Anthonium Pickaxe";
				classPlayer.playerPickDamage = 12;
				classPlayer.playerPickILevel += 2;
				blacksmithMsg = "Haha now we're crafting! Check this one out.";
				
			}
			
			if (TierBreakdownRoll >95 && TierBreakdownRoll <=100){
				classPlayer.playerPickName = "Perfectly Pure Anthonium Pickaxe";
				classPlayer.playerPickDamage = 14;
				classPlayer.playerPickILevel += 3;
				blacksmithMsg = "Probably my best work, don't mess with perfection boss!";
				
			}
			// Damage Comparison (!!!!!)
			
			if (tempDamage > classPlayer.GetDamage())// Get the damage and compare, if lower it did not work, so verifying it did or not!
			{
				// Check if old pickaxe was perfectly pure, tell player off for being dumbass
				if(tempName == "Perfectly Pure Anthonium Pickaxe")
				{
					blacksmithMsg = "Well...It didn't come as planned, I told you not to mess with perfection!";
				}
				else
				{
					blacksmithMsg = "Sorry boss...I tried but weakened your own pickake...";
				}
			}
		} // End Val 2 IF
		
		
		
		if(PickaxeTeir == 3) // Check if variable number matches set number
		{
			int TierBreakdownMin = 0;
			int TierBreakdownMax = 100;
			int TierBreakdownRoll = Random.Range(TierBreakdownMin, TierBreakdownMax); // Pick a random number according to max min above
			float tempDamage = classPlayer.GetDamage();	// temp damage is where we store the number of order to compare next below (!!!!)
			string tempName = classPlayer.playerPickName;
			
			if (TierBreakdownRoll >=0 && TierBreakdownRoll <=75){
				classPlayer.playerPickName = "Standard Expulsium Pickaxe";
				classPlayer.playerPickDamage = 15;
				classPlayer.playerPickILevel += 1;
				blacksmithMsg = "Well it isn't my best work, but here you go.";
				
			}
			
			if (TierBreakdownRoll >75 && TierBreakdownRoll <=95){
				classPlayer.playerPickName = "Mastercrafted Expulsium Pickaxe";
				classPlayer.playerPickDamage = 17;
				classPlayer.playerPickILevel += 2;
				blacksmithMsg = "Haha now we're crafting! Check this one out.";
				
			}
			
			if (TierBreakdownRoll >95 && TierBreakdownRoll <=100){
				classPlayer.playerPickName = "Perfectly Pure Expulsium Pickaxe";
				classPlayer.playerPickDamage = 19;
				classPlayer.playerPickILevel += 3;
				blacksmithMsg = "Probably my best work, don't mess with perfection boss!";
				
			}
			// Damage Comparison (!!!!!)
			
			if (tempDamage > classPlayer.GetDamage())// Get the damage and compare, if lower it did not work, so verifying it did or not!
			{
				// Check if old pickaxe was perfectly pure, tell player off for being dumbass
				if(tempName == "Perfectly Pure Expulsium Pickaxe")
				{
					blacksmithMsg = "Well...It didn't come as planned, I told you not to mess with perfection!";
				}
				else
				{
					blacksmithMsg = "Sorry boss...I tried but weakened your own pickake...";
				}
			}
		} // End Val 3 IF
		
		
		
		if(PickaxeTeir == 4) // Check if variable number matches set number
		{
			int TierBreakdownMin = 0;
			int TierBreakdownMax = 100;
			int TierBreakdownRoll = Random.Range(TierBreakdownMin, TierBreakdownMax); // Pick a random number according to max min above
			float tempDamage = classPlayer.GetDamage();	// temp damage is where we store the number of order to compare next below (!!!!)
			string tempName = classPlayer.playerPickName;
			
			if (TierBreakdownRoll >=0 && TierBreakdownRoll <=75){
				classPlayer.playerPickName = "Standard Royalite Pickaxe";
				classPlayer.playerPickDamage = 20;
				classPlayer.playerPickILevel += 1;
				blacksmithMsg = "Well it isn't my best work, but here you go.";
				
			}
			
			if (TierBreakdownRoll >75 && TierBreakdownRoll <=95){
				classPlayer.playerPickName = "Mastercrafted Royalite Pickaxe";
				classPlayer.playerPickDamage = 22;
				classPlayer.playerPickILevel += 2;
				blacksmithMsg = "Haha now we're crafting! Check this one out.";
				
			}
			
			if (TierBreakdownRoll >95 && TierBreakdownRoll <=100){
				classPlayer.playerPickName = "Perfectly Pure Royalite Pickaxe";
				classPlayer.playerPickDamage = 24;
				classPlayer.playerPickILevel += 3;
				blacksmithMsg = "Probably my best work, don't mess with perfection boss!";
				
			}
			// Damage Comparison (!!!!!)
			
			if (tempDamage > classPlayer.GetDamage())// Get the damage and compare, if lower it did not work, so verifying it did or not!
			{
				// Check if old pickaxe was perfectly pure, tell player off for being dumbass
				if(tempName == "Perfectly Pure Royalite Pickaxe")
				{
					blacksmithMsg = "Well...It didn't come as planned, I told you not to mess with perfection!";
				}
				else
				{
					blacksmithMsg = "Sorry boss...I tried but weakened your own pickake...";
				}
			}
		} // End Val 4 IF
		
		
		
		if(PickaxeTeir == 5) // Check if variable number matches set number
		{
			int TierBreakdownMin = 0;
			int TierBreakdownMax = 100;
			int TierBreakdownRoll = Random.Range(TierBreakdownMin, TierBreakdownMax); // Pick a random number according to max min above
			float tempDamage = classPlayer.GetDamage();	// temp damage is where we store the number of order to compare next below (!!!!)
			string tempName = classPlayer.playerPickName;
			
			if (TierBreakdownRoll >=0 && TierBreakdownRoll <=75){
				classPlayer.playerPickName = "Standard Elegarite Pickaxe";
				classPlayer.playerPickDamage = 25;
				classPlayer.playerPickILevel += 1;
				blacksmithMsg = "Well it isn't my best work, but here you go.";
				
			}
			
			if (TierBreakdownRoll >75 && TierBreakdownRoll <=95){
				classPlayer.playerPickName = "Mastercrafted Elegarite Pickaxe";
				classPlayer.playerPickDamage = 27;
				classPlayer.playerPickILevel += 2;
				blacksmithMsg = "Haha now we're crafting! Check this one out.";
				
			}
			
			if (TierBreakdownRoll >95 && TierBreakdownRoll <=100){
				classPlayer.playerPickName = "Perfectly Pure Elegarite Pickaxe";
				classPlayer.playerPickDamage = 29;
				classPlayer.playerPickILevel += 3;
				blacksmithMsg = "Probably my best work, don't mess with perfection boss!";
				
			}
			// Damage Comparison (!!!!!)
			
			if (tempDamage > classPlayer.GetDamage())// Get the damage and compare, if lower it did not work, so verifying it did or not!
			{
				// Check if old pickaxe was perfectly pure, tell player off for being dumbass
				if(tempName == "Perfectly Pure Elegarite Pickaxe")
				{
					blacksmithMsg = "Well...It didn't come as planned, I told you not to mess with perfection!";
				}
				else
				{
					blacksmithMsg = "Sorry boss...I tried but weakened your own pickake...";
				}
			}
		} // End Val 5 IF
		
		
	} // End PickaxeCraft
}
