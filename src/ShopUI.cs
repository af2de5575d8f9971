/*
 * Draws the in-game shop with Unity's immediate-mode GUI while GeneralUI's toggleShop flag is on,
 * split into a player tab and a miner tab. In each tab every upgrade is a toggle row: selecting
 * one fills the shared info strings, clears its siblings and shows one Buy button at a fixed spot,
 * which calls the matching Player purchase method. Start must run first, because OnGUI reads the
 * Game, Player and GeneralUI references it caches. Prestige takes two steps: its Buy button only
 * raises prestigeMsg, and the confirmation window drawn from OnGUI makes the purchase.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour {
	
	/// <summary>
	/// Text for the info box, shared by every upgrade row in both tabs; it persists between OnGUI
	/// passes and is cleared whenever no row in the open tab is selected or the shop is closed.
	/// </summary>
	private string		infoUpgradeName = string.Empty;
	private string		infoUpgradeDesc = string.Empty;
	private string		infoUpgradeLevel = string.Empty;
	private string		iconString = string.Empty;
	
	//SHOPPING TOGGLES
	private bool		toggleMinerShop;
	/// <summary>
	/// Row selections for the two tabs; a selected row clears its siblings, and selections survive
	/// tab switches and closing the shop, so the same row is selected again on return.
	/// </summary>
	private bool		toggleShopLeadership;
	private bool		toggleShopProspect;
	private bool		toggleShopBlacksmith;
	private bool		toggleShopForgeAnvil;
	private bool		toggleShopPrestige;
	private bool		toggleShopHireMiner;
	private bool		toggleShopDamageSchool;
	private bool		toggleShopSpeedSchool;
	
	/// <summary>
	/// Keeps the prestige confirmation window on screen; set by the prestige Buy button and cleared
	/// by either button in that window.
	/// </summary>
	public bool 		prestigeMsg;
	
	/// <summary>
	/// Buy-button captions, rebuilt on each pass while their row is selected: "Buy" plus the
	/// short-form price, or "MAX" at the cap.
	/// </summary>
	private string		leadershipString = string.Empty;
	private string		prospectString = string.Empty;
	private string		blacksmithString = string.Empty;
	private string		forgeanvilString = string.Empty;
	private string		prestigeString = string.Empty;
	private string		minerString = string.Empty;
	private string		damageschoolString = string.Empty;
	private string		speedschoolString = string.Empty;
		
	//OTHER CLASSES
	private Game 		classGame;
	private Player 		classPlayer;
	private GeneralUI 	classGeneralUI;
	
	//PLAYER UPGRADES
	private bool 		togglePlayerShop = true;

	/// <summary>
	/// The Player comes from the object tagged "Player"; Game and GeneralUI are taken from this
	/// same GameObject.
	/// </summary>
	void Start () 
	{
		GameObject 		objPlayer = GameObject.FindGameObjectWithTag("Player");
		
		classGame = gameObject.GetComponent<Game>();
		classPlayer = objPlayer.GetComponent<Player>();
		classGeneralUI = gameObject.GetComponent<GeneralUI>();
	}
	
	/// <summary>
	/// Runs for every GUI event, so any state that must last between passes lives in fields; the
	/// shop body is drawn only while toggleShop is on, but the prestige window is drawn either way.
	/// </summary>
	void OnGUI()
	{	
		// The named styles used below, such as "label_Currency" and the shop toggle styles, are
		// looked up in this skin.
		GUI.skin =  classGeneralUI.skinMain;
		
		//SHOP - MAIN
		if(classGeneralUI.toggleShop)
		{
			//MAIN BOX
			GUI.Box(new Rect(8,8,Screen.width-16,Screen.height-16),string.Empty);
			
			//PLAYER MONEY
			GUI.Label(new Rect(Screen.width-306, 12, 256, 32), "$" + classPlayer.playerCurrency.ShortValue(), "label_Currency");
			
			//LEAVE
			if(GUI.Button(new Rect(Screen.width-47,0,47,47),string.Empty,"button_Close"))
			{
				// Closing only clears the flag; on the next pass the else branch at the end wipes
				// the info text.
				classGeneralUI.toggleShop = false;	
			}
			
			//TOGGLE BUTTONS
			if(GUI.Toggle( new Rect(24, 0, 192, 64), togglePlayerShop, "Player Shop","toggle_ShopTab"))
			{
				// A tab's branch runs only when its toggle reports on, so clicking the tab that is
				// already open (which reports off) changes nothing and exactly one tab stays open.
				togglePlayerShop = true;
				toggleMinerShop = false;
			}
			
			if(GUI.Toggle( new Rect(220, 0, 192, 64), toggleMinerShop, "Miner Shop","toggle_ShopTab"))
			{
				togglePlayerShop = false;
				toggleMinerShop = true;
			}
					
			//INNER BOX
			GUI.Box(new Rect(16,52,Screen.width-32,Screen.height-68), string.Empty);	
							
		//PLAYER SHOP
		if (togglePlayerShop)
		{		
			// With no player row selected, the info box is blanked rather than left showing the
			// last upgrade.
			if(!toggleShopLeadership && !toggleShopProspect && !toggleShopBlacksmith && !toggleShopForgeAnvil && !toggleShopPrestige)
			{
				infoUpgradeName = string.Empty;
				infoUpgradeLevel = string.Empty;
				infoUpgradeDesc = string.Empty;
			}
			
			// Drawn before the rows below update the info strings, so it shows the text set on the
			// previous pass; the layout is name, level, a blank line, then description.
			GUI.Box(new Rect(316,58,Screen.width-340,Screen.height-82), infoUpgradeName + "\n" + infoUpgradeLevel + "\n\n" + infoUpgradeDesc);
			
			//LEADERSHIP SKILL
			GUI.BeginGroup (new Rect (4, 40, Screen.width-8, Screen.height-44));
			
			// The toggle's new state is stored and tested in one step. Each row is its own group,
			// 78 pixels below the last (40, 118, 196, 274, 352), with the toggle at 18,18 inside
			// it.
			if(toggleShopLeadership = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopLeadership, string.Empty,"toggle_ShopLeadership"))
			{
				infoUpgradeName = "Leadership";
				infoUpgradeLevel = "Level: " + classPlayer.playerLevelLeadership;
				infoUpgradeDesc = "Decreases the amount of money and materials stolen from you when you're not looking.";
				
				toggleShopLeadership = true;
				toggleShopProspect = false;
				toggleShopBlacksmith = false;
				toggleShopForgeAnvil = false;
				toggleShopPrestige = false;
				
				// The group is ended before the Buy button so the button is placed in screen
				// coordinates; both branches end it, so every BeginGroup is matched.
				GUI.EndGroup ();
				
				// The button is enabled only when the player can afford the next level and is
				// below the level cap of 75.
				if(classPlayer.playerCurrency >= classPlayer.GetLeadershipCost() && classPlayer.playerLevelLeadership < 75)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.playerLevelLeadership < 75)
					leadershipString = "Buy\n$" + classPlayer.GetLeadershipCost().ShortValue();
				else
					leadershipString = "MAX";
				
				
				// Every row uses this button position; with integer division a 1280-pixel-wide
				// screen puts it at x = (1280+162)/2 = 721, 144 pixels above the bottom.
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),leadershipString))
				{
					classPlayer.BuyLeadership();
				}
				
				// Re-enabled so controls drawn later in this pass are not greyed out.
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
			
			//PROSPECT SKILL
			
			GUI.BeginGroup (new Rect (4, 118, Screen.width-8, Screen.height-44));
			
			if(toggleShopProspect = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopProspect, string.Empty,"toggle_ShopProspect"))
			{
				infoUpgradeName = "Prospect";
				infoUpgradeLevel = "Level: " + classPlayer.playerLevelProspect;
				infoUpgradeDesc = "Increases your chance of discovering a crafting mineral.";
				
				toggleShopLeadership = false;
				toggleShopProspect = true;
				toggleShopBlacksmith = false;
				toggleShopForgeAnvil = false;
				toggleShopPrestige = false;
				
				GUI.EndGroup ();
				
				if(classPlayer.playerCurrency >= classPlayer.GetProspectCost() && classPlayer.playerLevelProspect < 100)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.playerLevelProspect < 100)
					prospectString = "Buy\n$" + classPlayer.GetProspectCost().ShortValue();
				else
					prospectString = "MAX";
				
				
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),prospectString))
				{
					classPlayer.BuyProspect();
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
			
			//BLACKSMITH SKILL
			
			GUI.BeginGroup (new Rect (4, 196, Screen.width-8, Screen.height-44));
			
			// Blacksmith skill is capped at 100 and priced by GetBlacksmithSkillCost, apart from
			// the Forge and Anvil level below.
			if(toggleShopBlacksmith = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopBlacksmith, string.Empty,"toggle_ShopBlacksmith"))
			{
				infoUpgradeName = "Blacksmith";
				infoUpgradeLevel = "Level: " + classPlayer.playerLevelBlacksmithSkill;
				infoUpgradeDesc = "Increases the chances of your blacksmith actually producing something useful.";
				
				toggleShopLeadership = false;
				toggleShopProspect = false;
				toggleShopBlacksmith = true;
				toggleShopForgeAnvil = false;
				toggleShopPrestige = false;
				
				GUI.EndGroup ();
				
				if(classPlayer.playerCurrency >= classPlayer.GetBlacksmithSkillCost() && classPlayer.playerLevelBlacksmithSkill < 100)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.playerLevelBlacksmithSkill < 100)
					blacksmithString = "Buy\n$" + classPlayer.GetBlacksmithSkillCost().ShortValue();
				else
					blacksmithString = "MAX";
				
				
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),blacksmithString))
				{
					classPlayer.BuyBlacksmithSkill();
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
			
			//FORGE AND ANVIL LEVEL
			
			GUI.BeginGroup (new Rect (4, 274, Screen.width-8, Screen.height-44));
			
			// Forge and Anvil row, tracked by playerLevelBlacksmith and capped at 40.
			if(toggleShopForgeAnvil = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopForgeAnvil, string.Empty,"toggle_ShopForgeAnvil"))
			{
				infoUpgradeName = "Forge and Anvil";
				infoUpgradeLevel = "Level: " + classPlayer.playerLevelBlacksmith;
				infoUpgradeDesc = "Opens up the avaliability of tools that can work on higher grade crafting minerals." + "\n" + "\n" + "Level 1: Noobarium" + "\n" + "Level 10: Anthonium" + "\n" + "Level 20: Expulsium" + "\n" + "Level 30: Royalite" + "\n" + "Level 40: Elegarite";
				
				toggleShopLeadership = false;
				toggleShopProspect = false;
				toggleShopBlacksmith = false;
				toggleShopForgeAnvil = true;
				toggleShopPrestige = false;
				
				GUI.EndGroup ();
				
				if(classPlayer.playerCurrency >= classPlayer.GetBlacksmithLevelCost() && classPlayer.playerLevelBlacksmith < 40)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.playerLevelBlacksmith < 40)
					forgeanvilString = "Buy\n$" + classPlayer.GetBlacksmithLevelCost().ShortValue();
				else
					forgeanvilString = "MAX";
				
				// At levels 9, 19, 29 and 39, the step into the next listed mineral tier also
				// needs at least one of that tier's crafting items. These checks run after the
				// price test so they override it: level 9 with invTeir2Craft at 0 shows LOCKED and
				// stays disabled even when affordable.
				if(classPlayer.playerLevelBlacksmith == 9 && classPlayer.invTeir2Craft == 0)
				{
					forgeanvilString = "LOCKED";
					infoUpgradeDesc += "\n\n(Please find me some Anthonium first so we can work on improving our facilities)";
					GUI.enabled = false;
				}
				
				if(classPlayer.playerLevelBlacksmith == 19 && classPlayer.invTeir3Craft == 0)
				{
					forgeanvilString = "LOCKED";
					infoUpgradeDesc += "\n\n(Please find me some Expulsium first so we can work on improving our facilities)";
					GUI.enabled = false;
				}
				
				if(classPlayer.playerLevelBlacksmith == 29 && classPlayer.invTeir4Craft == 0)
				{
					forgeanvilString = "LOCKED";
					infoUpgradeDesc += "\n\n(Please find me some Royalite first so we can work on improving our facilities)";
					GUI.enabled = false;
				}
				
				if(classPlayer.playerLevelBlacksmith == 39 && classPlayer.invTeir5Craft == 0)
				{
					forgeanvilString = "LOCKED";
					infoUpgradeDesc += "\n\n(Please find me some Elegarite first so we can work on improving our facilities)";
					GUI.enabled = false;
				}
				
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),forgeanvilString))
				{
					classPlayer.BuyBlacksmithLevel();
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
			
			//PRESTIGE					
			GUI.BeginGroup (new Rect (4, 352, Screen.width-8, Screen.height-44));
			
			// The prestige row's icon style depends on whether Game reports prestige enabled
			// (value 1).
			if(classGame.prestigeEnabled == 1)
			{
				iconString = "toggle_ShopPrestigeTrue";
			}
			else
			{
				iconString = "toggle_ShopPrestigeFalse";
			}
			
			if(toggleShopPrestige = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopPrestige, string.Empty,iconString))
			{
				// Until prestige is enabled the row shows placeholder text instead of its name and
				// level.
				if(classGame.prestigeEnabled == 1)
				{
					infoUpgradeName = "Prestige";
					infoUpgradeLevel = "Level: " + classGame.prestigeLevel;
					infoUpgradeDesc = "Venture through a new mine, believed to hold similar minerals with a mutated internal structure.";
				}
				else
				{
					infoUpgradeName = "????????";
					infoUpgradeLevel = "?????";
					infoUpgradeDesc = "...Maybe I should continue my descent through this mine...";
				}
				
				toggleShopLeadership = false;
				toggleShopProspect = false;
				toggleShopBlacksmith = false;
				toggleShopForgeAnvil = false;
				toggleShopPrestige = true;
				
				GUI.EndGroup ();
				
				// Prestige has a fixed price of 10^21, which ShortValue shows as "1 Sx". The
				// button is enabled only when prestige is enabled, the level is below 4 and the
				// player can pay; otherwise it shows the price, MAX from level 4, or question
				// marks.
				if(classPlayer.playerCurrency >= Mathf.Pow(10,21) && classGame.prestigeEnabled == 1 && classGame.prestigeLevel < 4)
				{
					GUI.enabled = true;
					prestigeString = "$" + (Mathf.Pow(10,21)).ShortValue();
				}
				
				else if(classGame.prestigeEnabled == 1)
				{
					if(classGame.prestigeLevel < 4)
					{
						GUI.enabled = false;
						prestigeString = "$" + (Mathf.Pow(10,21)).ShortValue();
					}
					else
					{
						GUI.enabled = false;
						prestigeString = "MAX";
					}
				}
			
				else
				{
					GUI.enabled = false;
					prestigeString = "??????";
				}
				
				// This button buys nothing itself; it raises prestigeMsg so the confirmation
				// window appears.
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),"Buy" + "\n" + prestigeString))
				{
					prestigeMsg = true;
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
		}
		
		
		//MINER SHOP
		if(toggleMinerShop)
		{
			// The miner tab follows the same pattern: blank info when no row is selected, then one
			// shared info box and Buy button.
			if(!toggleShopHireMiner && !toggleShopDamageSchool && !toggleShopSpeedSchool)
			{
				infoUpgradeName = string.Empty;
				infoUpgradeLevel = string.Empty;
				infoUpgradeDesc = string.Empty;
			}
			
			GUI.Box(new Rect(316,58,Screen.width-340,Screen.height-82), infoUpgradeName + "\n" + infoUpgradeLevel + "\n\n" + infoUpgradeDesc);
			
			//HIRE MINER
			GUI.BeginGroup (new Rect (4, 40, Screen.width-8, Screen.height-44));
			
			if(toggleShopHireMiner = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopHireMiner, string.Empty,"toggle_ShopHireMiner"))
			{
				infoUpgradeName = "Hire Miner";
				infoUpgradeLevel = "Miners: " + classPlayer.playerMinerCount;
				infoUpgradeDesc = "Brings a new miner to join your workforce.";
				
				toggleShopHireMiner = true;
				toggleShopDamageSchool = false;
				toggleShopSpeedSchool = false;
				
				GUI.EndGroup ();
				
				// Hiring is capped at 10 miners.
				if(classPlayer.playerCurrency >= classPlayer.GetMinerCost() && classPlayer.playerMinerCount < 10)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.playerMinerCount < 10)
					minerString = "Buy\n$" + classPlayer.GetMinerCost().ShortValue();
				else
					minerString = "MAX";
				
				
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),minerString))
				{
					classPlayer.BuyMiner();
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
			
			//MINER DAMAGE SCHOOL
			
			GUI.BeginGroup (new Rect (4, 118, Screen.width-8, Screen.height-44));
			
			if(toggleShopDamageSchool = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopDamageSchool, string.Empty,"toggle_ShopDamageSchool"))
			{
				infoUpgradeName = "Damage School";
				infoUpgradeLevel = "Classes: " + classPlayer.minerLevelDamageMax;
				infoUpgradeDesc = "Provides higher level damage training to your miners.";
				
				toggleShopHireMiner = false;
				toggleShopDamageSchool = true;
				toggleShopSpeedSchool = false;
				
				GUI.EndGroup ();
				
				// Damage school is capped at 178 classes.
				if(classPlayer.playerCurrency >= classPlayer.GetMinerDamageSchoolCost() && classPlayer.minerLevelDamageMax < 178)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.minerLevelDamageMax < 178)
					damageschoolString = "Buy\n$" + classPlayer.GetMinerDamageSchoolCost().ShortValue();
				else
					damageschoolString = "MAX";
				
				
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),damageschoolString))
				{
					classPlayer.BuyMinerDamageSchool();
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
			
			//MINER SPEED SCHOOL
			
			GUI.BeginGroup (new Rect (4, 196, Screen.width-8, Screen.height-44));
			
			if(toggleShopSpeedSchool = GUI.Toggle( new Rect(18, 18, 290, 74), toggleShopSpeedSchool, string.Empty,"toggle_ShopSpeedSchool"))
			{
				infoUpgradeName = "Speed School";
				infoUpgradeLevel = "Classes: " + classPlayer.minerLevelSpeedMax;
				infoUpgradeDesc = "Provides higher level speed training to your miners.";
				
				toggleShopHireMiner = false;
				toggleShopDamageSchool = false;
				toggleShopSpeedSchool = true;
				
				GUI.EndGroup ();
				
				// Speed school is capped at 35 classes.
				if(classPlayer.playerCurrency >= classPlayer.GetMinerSpeedSchoolCost() && classPlayer.minerLevelSpeedMax < 35)
					GUI.enabled = true;
				else
					GUI.enabled = false;	
				
				if(classPlayer.minerLevelSpeedMax < 35)
					speedschoolString = "Buy\n$" + classPlayer.GetMinerSpeedSchoolCost().ShortValue();
				else
					speedschoolString = "MAX";
				
				
				if(GUI.Button(new Rect((Screen.width+162)/2,Screen.height-144,128,64),speedschoolString))
				{
					classPlayer.BuyMinerSpeedSchool();
				}
				
				GUI.enabled = true;
			}
			else 
			{
				GUI.EndGroup ();
			}
		}
		}
		else
		{
			// With the shop closed the info text is wiped, so nothing stale shows when it reopens;
			// row selections are kept.
			infoUpgradeName = string.Empty;
			infoUpgradeDesc = string.Empty;
			infoUpgradeLevel = string.Empty;
		}
				
		//MSG BOX
		if(prestigeMsg == true)
		{
			// Window ID 1 is centred on a 400-wide rect, so at 1280x720 its corner sits at (440,
			// 260); GUILayout grows the height of 10 to fit the content.
			GUILayout.Window(1, new Rect((Screen.width/2) - 200, (Screen.height/2) - 100, 400, 10), PrestigeWindow, "Prestige");
		}
	}
	
	private void PrestigeWindow(int windowID)
	{
		GUILayout.Label("\nAre you sure you wish to prestige?\n","label_MsgBox");
		GUILayout.Label("WARNING: This will reset your progress, and take you into a more difficult mine. There is no going back.\n","label_Pickaxe");
		
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("Prestige!",GUILayout.Height(64),GUILayout.ExpandWidth(true)))
		{
			classPlayer.BuyPrestige();
			prestigeMsg = false;
		}
		
		if (GUILayout.Button("I'll stay here",GUILayout.Height(64),GUILayout.ExpandWidth(true)))
		{
			prestigeMsg = false;
		}
		
		GUILayout.EndHorizontal();
	}
}
