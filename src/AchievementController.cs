/*
 * Tracks 22 fixed achievements, checks roughly once a second whether each locked one is now
 * earned, and draws them in a scrolling panel. Start builds the list and caches the Game, Player,
 * GeneralUI and OptionsUI components. Update runs the timed pass, calling CheckAchievment only for
 * entries not yet complete. CheckAchievment compares Player and Game values with a fixed threshold
 * per ID, marks the entry complete and, unless the option turns popups off, spawns a notification.
 * OnGUI reads the same list to draw locked and unlocked entries while GeneralUI's
 * toggleAchievements is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementController : MonoBehaviour
{
	
	// Notification 
	public GameObject objNotification;
	
	// GUI Scroll
	private Vector2 scrollPos;
	
	// Values
	private Game classGame;
	private Player classPlayer;
	private GeneralUI classGeneralUI;
	private OptionsUI classOptionsUI;
	
	/// <summary>
	/// Each entry's list index must equal its achieveID, because CheckAchievment indexes this list
	/// by ID.
	/// </summary>
	public List<Achievement> listAchievements = new List<Achievement>();
	
	/// <summary>
	/// Seconds left until the next check pass; starting at 1 puts the first pass about a second
	/// after the scene loads.
	/// </summary>
	private float achCheckTick = 1f;
	
	// Use this for initialization
	void Start ()
	{
		// Needs a GameObject tagged Player that holds a Player component; if there is none,
		// objPlayer is null and the GetComponent call on it throws.
		GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
		// Game, GeneralUI and OptionsUI are looked up on this same GameObject, so all three must
		// sit beside this component.
		classGame = gameObject.GetComponent<Game>();
		classPlayer = objPlayer.GetComponent<Player>();
		classGeneralUI = gameObject.GetComponent<GeneralUI>();
		classOptionsUI = gameObject.GetComponent<OptionsUI>();
		
		// Savings
		listAchievements.Add(new Achievement(0, "Payday!", "Save $100"));
		listAchievements.Add(new Achievement(1, "Saving Up!", "Save $,1000"));
		listAchievements.Add(new Achievement(2, "Millions On The Way To Billions...", "Save $1,000,000"));
		listAchievements.Add(new Achievement(3, "Billions On The Way To Trillions...", "Save 1,000,000,000"));
		listAchievements.Add(new Achievement(4, "The Richer Get Richer", "Save 1,000,000,000,000"));
		listAchievements.Add(new Achievement(5, "Is That Really A Number?", "Save 1,000,000,000,000,000"));
		listAchievements.Add(new Achievement(6, "Rollin' In These Comma's", "Save 1,000,000,000,000,000,000"));
		listAchievements.Add(new Achievement(7, "It's Only 21 Zeros", "Save 1,000,000,000,000,000,000,000"));
		listAchievements.Add(new Achievement(8, "Drownin' In These Comma's", "Save 1,000,000,000,000,000,000,000,000"));
		listAchievements.Add(new Achievement(9, "Non Non Non!", "Save 1,000,000,000,000,000,000,000,000,000"));
		listAchievements.Add(new Achievement(10, "Why Am I Still Mining? Retire!", "Save 1,000,000,000,000,000,000,000,000,000,000"));
		
		// Minerals
		listAchievements.Add(new Achievement(11, "On The Road To Crafting", "Recover some Noobarium"));
		listAchievements.Add(new Achievement(12, "We Got Ants!", "Revocer some Anthonium"));
		listAchievements.Add(new Achievement(13, "Explosive Expulsium", "Recover some Expulsium"));
		listAchievements.Add(new Achievement(14, "Your Holding Royalty", "Recover some Royalite"));
		listAchievements.Add(new Achievement(15, "Can't Beat Elegance", "Recover some Elegarite"));
		
		// Prestiges
		listAchievements.Add(new Achievement(16, "There's More?", "Reach Nanocrystalline."));
		listAchievements.Add(new Achievement(17, "Harder Minerals Can't Stop Me", "Reach Nanocrystalline on 1st Prestige."));
		listAchievements.Add(new Achievement(18, "Density Is Nothing", "Reach Nanocrystalline on 2nd Prestige."));
		listAchievements.Add(new Achievement(19, "Recession? Still Moving Forward", "Reach Nanocrystalline on 3rd Prestige."));
		listAchievements.Add(new Achievement(20, "Almost Had Me", "Reach Nanocrystalline on 4th Prestige."));
		listAchievements.Add(new Achievement(21, "Exhausted Mine", "Reach Nanocrystalline Mk. 120 on 4th Prestige."));
	}
	
	void Update ()
	{
		// Counts down by real frame time; at 60 fps each frame removes about 0.0167, so the pass
		// runs roughly every 60 frames.
		achCheckTick -= Time.deltaTime * 1f;
		
		if (achCheckTick < 0f)
		{
			// Entries already complete are skipped, so once achieveComplete is true its
			// notification is not spawned again.
			foreach (Achievement objAch in listAchievements)
			{
				if (!objAch.achieveComplete)
				{	
					CheckAchievment(objAch.achieveID);
				}
			}	
			
			// Reset to 1 rather than adding 1, so any overshoot below zero is dropped and passes
			// are never less than a second apart.
			achCheckTick = 1f;
		}
	}
	
	void OnGUI ()
	{	
		// Set on every OnGUI call; the custom style names used below must exist in this skin.
		GUI.skin = classGeneralUI.skinMain;
		
		if (classGeneralUI.toggleAchievements)
		{
			// Backdrop covering the screen with an 8 px margin on each side.
			GUI.Box(new Rect(8, 8, Screen.width - 16, Screen.height - 16), string.Empty);
			
			// Close button in the top-right corner; clearing the toggle hides the panel from the
			// next OnGUI call.
			if (GUI.Button(new Rect(Screen.width - 47, 0, 47, 47), string.Empty, "button_Close"))
			{
				classGeneralUI.toggleAchievements = false;
			}
			
			// Starts at y 52, just below the 47 px close button, and its height ends the area 16
			// px above the bottom edge.
			GUILayout.BeginArea(new Rect(12, 52, Screen.width - 24, Screen.height - 68));

				scrollPos = GUILayout.BeginScrollView(scrollPos);
			
					foreach (Achievement objAch in listAchievements)
					{
						// Entries draw with the locked style unless marked complete.
						string strColour = "box_AchLocked";
						
						if (objAch.achieveComplete)
						{
							strColour = "box_AchUnlocked";
						}
					
						GUILayout.Box(objAch.achieveName, strColour, GUILayout.Height(64));
					
						// The negative space pulls the 32 px description label up over the lower
						// half of the 64 px name box, so each entry takes about 64 px plus layout
						// spacing.
						GUILayout.Space(-32);
					
						GUILayout.Label(objAch.achieveDesc, "label_Ach", GUILayout.Height(32), GUILayout.ExpandWidth(true));
					}	
				
				// Must close in reverse order of the Begin calls above: first the scroll view,
				// then the area.
				GUILayout.EndScrollView();
				
			GUILayout.EndArea();
		}
	}
	
	/// <summary>
	/// Each call tests only the branch for its ID; when the condition fails nothing changes and the
	/// ID is tried again on the next pass, and an ID outside 0 to 21 matches no branch. Every
	/// branch marks its entry complete before the optional popup.
	/// </summary>
	void CheckAchievment (int ID)
	{
		// Thresholds rise with ID; with playerCurrency at 1500, IDs 0 and 1 both unlock in the
		// same pass through separate calls, while ID 2 stays locked.
		if (ID == 0 && classPlayer.playerCurrency >= 100)
		{
			listAchievements[0].achieveComplete = true;
			
			// With notTurnOffAchievements true the popup is skipped, but the entry is still marked
			// complete, so it will not show later.
			if (!classOptionsUI.notTurnOffAchievements)
			{
				// Spawned at the world origin with no rotation; the clone must have a Notification
				// component or the next lines throw.
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				// Every achievement popup here uses notType 1 and passes the entry's display name.
				classNot.notType = 1;
				classNot.notName = listAchievements[0].achieveName;
			}
		}
		else if (ID == 1 && classPlayer.playerCurrency >= 1000)
		{
			listAchievements[1].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[1].achieveName;
			}
		}
		else if (ID == 2 && classPlayer.playerCurrency >= 1000000)
		{
			listAchievements[2].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[2].achieveName;
			}
		}
		else if (ID == 3 && classPlayer.playerCurrency >= 1000000000)
		{
			listAchievements[3].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();
				classNot.notType = 1;
				classNot.notName = listAchievements[3].achieveName;
			}
		}
		else if (ID == 4 && classPlayer.playerCurrency >= 1000000000000)
		{
			listAchievements[4].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[4].achieveName;
			}
		}
		else if (ID == 5 && classPlayer.playerCurrency >= 1000000000000000f)
		{
			listAchievements[5].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[5].achieveName;
			}
		}
		else if (ID == 6 && classPlayer.playerCurrency >= 1000000000000000000f)
		{
			listAchievements[6].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[6].achieveName;
			}
		}
		else if (ID == 7 && classPlayer.playerCurrency >= Mathf.Pow(10f, 21f))
		{
			listAchievements[7].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[7].achieveName;
			}
		}
		else if (ID == 8 && classPlayer.playerCurrency >= Mathf.Pow(10f, 24f))
		{
			listAchievements[8].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[8].achieveName;
			}
		}
		else if (ID == 9 && classPlayer.playerCurrency >= Mathf.Pow(10f, 27f))
		{
			listAchievements[9].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[9].achieveName;
			}
		}
		else if (ID == 10 && classPlayer.playerCurrency >= Mathf.Pow(10f, 30f))
		{
			listAchievements[10].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[10].achieveName;
			}
		}
		
		
		//-----
		
		
		else if (ID == 11 && classPlayer.invTeir1Craft >= 1)
		{
			listAchievements[11].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[11].achieveName;
			}
		}
		else if (ID == 12 && classPlayer.invTeir2Craft >= 1)
		{
			listAchievements[12].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[12].achieveName;
			}
		}
		else if (ID == 13 && classPlayer.invTeir3Craft >= 1)
		{
			listAchievements[13].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[13].achieveName;
			}
		}
		else if (ID == 14 && classPlayer.invTeir4Craft >= 1)
		{
			listAchievements[14].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[14].achieveName;
			}
		}
		else if (ID == 15 && classPlayer.invTeir5Craft >= 1)
		{
			listAchievements[15].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[15].achieveName;
			}
		}
		
		else if (ID == 16 && classPlayer.playerMineral >= 56)
		{
			listAchievements[16].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[16].achieveName;
			}
		}
		else if (ID == 17 && classPlayer.playerMineral >= 56 && classGame.prestigeLevel == 1)
		{
			listAchievements[17].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[17].achieveName;
			}
		}
		else if (ID == 18 && classPlayer.playerMineral >= 56 && classGame.prestigeLevel == 2)
		{
			listAchievements[18].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[18].achieveName;
			}
		}
		else if (ID == 19 && classPlayer.playerMineral >= 56 && classGame.prestigeLevel == 3)
		{
			listAchievements[19].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[19].achieveName;
			}
		}
		else if (ID == 20 && classPlayer.playerMineral >= 56 && classGame.prestigeLevel == 4)
		{
			listAchievements[20].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[20].achieveName;
			}
		}
		else if (ID == 21 && classPlayer.playerMineral >= 175 && classGame.prestigeLevel == 4)
		{
			listAchievements[21].achieveComplete = true;
			
			if (!classOptionsUI.notTurnOffAchievements)
			{
				GameObject objNot = Instantiate(objNotification, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				Notification classNot = objNot.GetComponent<Notification>();	
				classNot.notType = 1;
				classNot.notName = listAchievements[21].achieveName;
			}
		}
	}
}
