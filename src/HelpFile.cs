/*
 * Draws a full-screen, scrollable help panel whenever the GeneralUI component on the same
 * GameObject has its help flag set. It takes the shared skin and that flag from GeneralUI, and its
 * close button clears the flag, so later OnGUI passes draw nothing. Inside a layout area, five
 * toggle buttons each expand or collapse a section of header and body labels. Each section's open
 * state lives in its own field and persists across frames. Several sections can be open at once,
 * because opening one never closes the others.
 */
using UnityEngine;

public class HelpFile : MonoBehaviour {				//This script contains the help file which tells gives useful information about the game

	/// <summary>
	/// Set once in Start and read on every OnGUI pass, so a GeneralUI must sit on this same
	/// GameObject for the panel to work.
	/// </summary>
	private GeneralUI classGeneralUI;

	/// <summary>
	/// Kept as a field because BeginScrollView returns the updated offset each pass; a local
	/// variable would snap the view back to the top every frame.
	/// </summary>
	private Vector2 scrollPos = Vector2.zero;			//scroll position variable for the scrollbar
	
	/// <summary>
	/// All five section flags start false, so every section is collapsed the first time the panel
	/// opens; nothing resets them on close, so sections reopen as they were left.
	/// </summary>
	private bool minerHelp = false;						//used if this section is opened/closed
	private bool mineralHelp = false;					//used if this section is opened/closed
	private bool blacksmithHelp = false;				//used if this section is opened/closed
	private bool randomeventsHelp = false;				//used if this section is opened/closed
	private bool userinterfaceHelp = false;				//used if this section is opened/closed

	void Start () {
		// Uses GetComponent on this object rather than a scene search, so the lookup depends only
		// on what is attached here.
		classGeneralUI = gameObject.GetComponent<GeneralUI> ();
	}
	
	void OnGUI() {
		// OnGUI can run several times per frame for layout and repaint events; testing the flag on
		// each pass makes opening and closing take effect right away.
		if(classGeneralUI.toggleHelpFile){
			
			// Applies the skin GeneralUI holds so that the custom style names used below, such as
			// button_Close, helpfile_Header and helpfile_Body, resolve against it.
			GUI.skin = classGeneralUI.skinMain;
			// Inset 8 pixels on every side; on a 1280x720 screen the box spans 1264x704.
			GUI.Box (new Rect (8, 8, Screen.width - 16, Screen.height - 16), "");			//gui window which contains the help file
			// A 47-pixel square in the top-right corner. Clearing the flag only stops drawing from
			// the next pass; the rest of this pass still draws the panel.
			if (GUI.Button (new Rect (Screen.width-47, 0, 47, 47), "", "button_Close")){	//close button
				classGeneralUI.toggleHelpFile = false;
			}
			
			// Starts at y=52 to clear the close button and ends at Screen.height-16, which is 8
			// pixels inside the bottom of the box; horizontally it sits 4 pixels inside the box on
			// each side.
			GUILayout.BeginArea (new Rect (12, 52, Screen.width-24, Screen.height-68));							//view which contains the scrollbar
			
			// Everything laid out until EndScrollView is scrollable when it grows taller than the
			// area.
			scrollPos = GUILayout.BeginScrollView (scrollPos);														//begin scrollbar
			
			// The assignment inside the condition stores the toggle's new state in the field and
			// tests it in one step; the section's labels are drawn only while it is true. Sections
			// appear on screen in the order of these blocks.
			if (userinterfaceHelp = GUILayout.Toggle(userinterfaceHelp, "Common Questions", "button", GUILayout.ExpandWidth(true), GUILayout.Height(64))){			//toggle
				// The negative space pulls the first header up 14 pixels so it overlaps the bottom
				// of the 64-pixel toggle button.
				GUILayout.Space(-14);																			//puts background above the label which shows what section is opened
				GUILayout.Label("DMG (Damage) and DPS (Damage Per Second)", "helpfile_Header");
				GUILayout.Label("Damage is the damage your pickaxe does to a mineral. Damage per second is the collective damage done to a mineral by your miners.", "helpfile_Body");
				GUILayout.Label("Mine Days", "helpfile_Header");
				GUILayout.Label("Mine Days last 20 minutes, after every day Workforce Satefy rises.", "helpfile_Body");
				GUILayout.Label("Workforce Safety", "helpfile_Header");
				GUILayout.Label("Workforce Safety is how safe your mine is for your miners. A lower workforce safety causes the price of new miners to rise drastically. Workforce safety is decreased when a random event occurs, -5% for a gas leak and -15% for a cave-in. Workforce safety gradually increases each 'Mine Day'. The increase per 'Mine Day' is also affected by how many miners are currently on break.", "helpfile_Body");
				GUILayout.Label("Researching", "helpfile_Header");
				GUILayout.Label("Researching is done through the 'Profile' and takes time. Employee Aid Manual increases the chance of a miner surviving a random event. New Cave and Structural Techniques increases how fast the mine can restabalize.", "helpfile_Body");
				GUILayout.Label("Idle-ing/Leaving the Game", "helpfile_Header");
				GUILayout.Label("When you close the game your miners still continue mining and you still continue to get your mineral reward and crafting materials. Although when your away the miners will take some of what you would have gotten. You can lower the amount of what they steal from you by raising your 'Leadership' level in the 'Player Shop'.\n\nNOTE: While away your debuffs do not go away, the debuff timer only decreases while watching your miners. Although Workforce Safetly and Mine Stability increase while away.", "helpfile_Body");
			}
			// Same pattern as the section above: a full-width toggle 64 pixels high, then labels
			// only while the field is true.
			if (minerHelp = GUILayout.Toggle(minerHelp, "Miners", "button", GUILayout.ExpandWidth(true), GUILayout.Height(64))){					//toggle
				GUILayout.Space(-14);
				GUILayout.Label("Miners Health", "helpfile_Header");
				GUILayout.Label("Miner Health is a stat which affects how likely they are to survive a gas leak.", "helpfile_Body");
				GUILayout.Label("Miner Strength", "helpfile_Header");
				GUILayout.Label("Miner Strength is a stat which affects how hard they can hit a mineral.", "helpfile_Body");
				GUILayout.Label("Miner Endurance", "helpfile_Header");
				GUILayout.Label("Miner Endurance is a stat which affect how fast they can swing their pickaxe, as well as increases their survivability during cave-ins.", "helpfile_Body");
				GUILayout.Label("Upgrading Miners", "helpfile_Header");
				GUILayout.Label("Upgrading miners requires you to first purchases classes from the 'Miner Shop'. After you've bought classes you are able to go to your miners in the Miner Window and purchase the upgrades for that specific miner.", "helpfile_Body");
				GUILayout.Label("Buffs and Debuffs", "helpfile_Header");
				GUILayout.Label("Buffs and Debuffs are defined by a green or red circle above the miner. A miner can have one of two debuffs (Decresed Speed or Decreased Damage) that last 5 minutes which is a result of a random event. You can decrease the debuff timer by researching 'Employee Aid Manual' (at max level debuff timers are only 100 seconds then to a total of 50 seconds if on break). If the miner happens to be unaffected by a random event they are given a buff of Adrenaline for 10 seconds increasing both their speed and damage.", "helpfile_Body");
				GUILayout.Label("Putting Your Miners on Break", "helpfile_Header");
				GUILayout.Label("Putting your miners on break is usally a good idea when your Mine Stability is too low. Putting miners on break also decreases thier debuff timers as well as increases how much Workforce Safety is regained after each day.", "helpfile_Body");
			}
			// Same expand pattern; these labels are fixed text and read no live mineral values.
			if (mineralHelp = GUILayout.Toggle(mineralHelp, "Minerals", "button", GUILayout.ExpandWidth(true), GUILayout.Height(64))){			//toggle
				GUILayout.Space(-14);
				GUILayout.Label("Mineral Health", "helpfile_Header");
				GUILayout.Label("Mineral Health is shown on the mineral frame under the red bar. Once it hits zero you get your reward.", "helpfile_Body");
				GUILayout.Label("Mineral Hardness", "helpfile_Header");
				GUILayout.Label("Mineral Hardness is shown on the mineral frame under the blue bar. You and your miners damage must be above that to be able to mine the mineral due to your damage being subtracted by the hardness.", "helpfile_Body");
				GUILayout.Label("Mineral Reward", "helpfile_Header");
				GUILayout.Label("Mineral Reward is shown on the mineral frame under the green bar. Once you've successfully mine the mineral you get rewarded.", "helpfile_Body");
			}
			// Same expand pattern as the other sections.
			if (blacksmithHelp = GUILayout.Toggle(blacksmithHelp, "Blacksmith", "button", GUILayout.ExpandWidth(true), GUILayout.Height(64))){	//toggle
				GUILayout.Space(-14);
				GUILayout.Label("Importance of Blacksmithing", "helpfile_Header");
				GUILayout.Label("Blacksmithing is how you will upgrade your own pickaxe damage through the use of crafting materials.", "helpfile_Body");
				GUILayout.Label("Using the Blacksmith", "helpfile_Header");
				GUILayout.Label("To use the blacksmith you must have atleast 3 crafting materials of either Noobarium, Anthonium, Expulsion, Royalite or Elegarite. The crafting material required is determined by your 'Forge and Anvil' level. The success chance of the blacksmith producing something useful is based upon your 'Blacksmith' level.", "helpfile_Body");
			}
			// Last section, so it sits at the bottom of the scroll view.
			if (randomeventsHelp = GUILayout.Toggle(randomeventsHelp, "Random Events", "button", GUILayout.ExpandWidth(true), GUILayout.Height(64))){		//toggle
				GUILayout.Space(-14);
				GUILayout.Label("Gas Leaks", "helpfile_Header");
				GUILayout.Label("Gas leaks can occur when the mine has become unstable, although it cannot kill a miner it can decrease it's speed when mining for 5 minutes. Miners with higher Health are less likely to be affected.", "helpfile_Body");
				GUILayout.Label("Cave-Ins", "helpfile_Header");
				GUILayout.Label("Caves-Ins can occure when the mine has become unstable, while less common than gas leaks it can kill a miner or decrease their damage for 5 minutes. Miners with higher Endurance are less likely to be affected or killed.", "helpfile_Body");
				GUILayout.Label("Mine Stability", "helpfile_Header");
				GUILayout.Label("Mine Stability can suffer when you start mining rocks at a rapid pace. Rocks falling in the background is a sign the mine is becoming increasing unstable. There are three stages of falling rocks before an event will occur.", "helpfile_Body");
				GUILayout.Label("Increasing Mine Stability", "helpfile_Header");
				GUILayout.Label("Mine Stability can be increased by reasearching 'New Cave and Structual Techniques' or by putting some miners on break for a while to relieve stress on the mine.", "helpfile_Body");
			}
			
			// Each End call must pair with its Begin in reverse order; keeping both inside the
			// same if block keeps them matched on every pass.
			GUILayout.EndScrollView();																												//end scrollbar
			// Closes the area opened by BeginArea above, after the scroll view has been ended.
			GUILayout.EndArea();																													//end scroll view
		}
	}
}
