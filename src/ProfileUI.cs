/*
 * Draws the profile screen while GeneralUI.toggleProfile is set. It shows a rating button that
 * grants a one-time crafting bonus, Reset (behind a confirmation window) and Save buttons,
 * workplace statistics read from Game, and two timed trainings. Pressing Read or Study sets a flag
 * and stores a finish time in Game. On later OnGUI passes, once that time has passed, TrainEAM or
 * TrainNCST adds one level and clears the flag. Game, GameFile and GeneralUI are taken from this
 * same GameObject; Player is found by tag.
 */
using UnityEngine;
using System;

public class ProfileUI : MonoBehaviour {
	Vector2 scrollPos;
	Rect rectWorkplaceStats;

	string stringEAM = "Employee Aid Manual";
	string stringNCST = "New Cave and Structural Techniques";
	string stringRating = "Rate Game for Bonus Materials!";

	public bool trainingEAM;
	public bool trainingNCST;

	public bool resetMsg;

	Game classGame;
	Player classPlayer;
	GameFile classGameFile;
	GeneralUI classGeneralUI;
	
	void Start(){
		GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
		
		classGame = gameObject.GetComponent<Game>();
		classPlayer = objPlayer.GetComponent<Player>();
		classGameFile = gameObject.GetComponent<GameFile>();
		classGeneralUI = gameObject.GetComponent<GeneralUI>();
	}
	
	void OnGUI(){
		// Everything below, including completing trainings, only runs while the profile is open. A
		// finished training is granted the next time this screen is drawn.
		if (classGeneralUI.toggleProfile){
			GUI.skin = classGeneralUI.skinMain;

			GUI.Box (new Rect(8f, 8f, Screen.width - 16, Screen.height - 16), string.Empty);
			if (GUI.Button(new Rect(Screen.width - 47, 0f, 47f, 47f), string.Empty, "button_Close")){
				classGeneralUI.toggleProfile = false;
			}

			GUILayout.BeginArea(new Rect(12f, 52f, Screen.width - 24, Screen.height - 68));
			scrollPos = GUILayout.BeginScrollView (scrollPos); {
				GUILayout.BeginHorizontal(); {
					GUILayout.Box("Mining Company Profile", GUILayout.Height(64f));
					if (!classGameFile.hasRated){
						stringRating = "Rate Game for Bonus Materials!";
					}
					else{
						stringRating = "Thank You!";
						// Disables the rating button once rated; GUI.enabled is restored right
						// after it, so later controls stay active.
						GUI.enabled = false;
					}

					// Placed with fixed screen-relative coordinates instead of the layout flow.
					if (GUI.Button(new Rect(4f, Screen.height - 132, 448f, 64f), stringRating)){
						Application.OpenURL ("market://details?id=com.Jaltelio.IdleMineEX");
						
	                    if (!classGameFile.hasRated)
	                    {
	                        // The bonus tier follows blacksmith level in bands of ten. For
	                        // example, level 23 adds 50 tier-3 items, and level 40 or above adds
	                        // tier-5 items. A negative level gets nothing.
	                        if (classPlayer.playerLevelBlacksmith >= 0 && classPlayer.playerLevelBlacksmith < 10)
	                        {
	                            classPlayer.invTeir1Craft = classPlayer.invTeir1Craft + 50;
	                        }
	                        if (classPlayer.playerLevelBlacksmith >= 10 && classPlayer.playerLevelBlacksmith < 20)
	                        {
	                            classPlayer.invTeir2Craft = classPlayer.invTeir2Craft + 50;
	                        }
	                        if (classPlayer.playerLevelBlacksmith >= 20 && classPlayer.playerLevelBlacksmith < 30)
	                        {
	                            classPlayer.invTeir3Craft = classPlayer.invTeir3Craft + 50;
	                        }
	                        if (classPlayer.playerLevelBlacksmith >= 30 && classPlayer.playerLevelBlacksmith < 40)
	                        {
	                            classPlayer.invTeir4Craft = classPlayer.invTeir4Craft + 50;
	                        }
	                        if (classPlayer.playerLevelBlacksmith >= 40)
	                        {
	                            classPlayer.invTeir5Craft = classPlayer.invTeir5Craft + 50;
	                        }

	                        // Setting hasRated here keeps the bonus to a single grant, even though
	                        // the store link opens on each press.
	                        classGameFile.hasRated = true;
							classGameFile.hasRatedWarning = true;
	                    }
					}
					GUI.enabled = true;

					if (GUI.Button(new Rect(Screen.width - 288, Screen.height - 132, 128f, 64f), "Reset")){
						resetMsg = true;
					}

					if (GUI.Button(new Rect(Screen.width - 156, Screen.height - 132, 128f, 64f), "Save")){
						// Same order as Player.Start uses before Load: look up objects first, then
						// save.
						classGameFile.LookupObjects();
						classGameFile.Save();
					}
				} GUILayout.EndHorizontal();
				// The negative space pulls the statistics row up, so it overlaps the header row.
				GUILayout.Space (-36);

				GUILayout.BeginHorizontal(); {
					GUILayout.Box(classGame.statWorkforce + "%", "field_Safety", GUILayout.Width(155f), GUILayout.Height(80f));
					// Pulls the statistics box back over the workforce box, so the two overlap by
					// 75 pixels.
					GUILayout.Space (-75f);
					GUILayout.Box("Workplace Statistics", GUILayout.Height(80f));

					// The labels are laid out inside the statistics box in three columns, at 0,
					// 33% and 66% of its width. Rows sit 26, 42 and 58 pixels below its top.
					rectWorkplaceStats = GUILayoutUtility.GetLastRect();
					GUI.Label(new Rect(rectWorkplaceStats.x + 8, rectWorkplaceStats.y + 10 + 16, 256, 32), "Days Since Launch: " + classGame.daysSinceStart, "label_Pickaxe");
					GUI.Label(new Rect(rectWorkplaceStats.x + 8, rectWorkplaceStats.y + 10 + 32, 256, 32), "Days Since Last AoTJ: " + classGame.daysSinceAoTJ, "label_Pickaxe");
					GUI.Label(new Rect(rectWorkplaceStats.x + 8, rectWorkplaceStats.y + 10 + 48, 256, 32), "Days Since Last DoTJ: " + classGame.daysSinceDoTJ, "label_Pickaxe");

					GUI.Label(new Rect(rectWorkplaceStats.x + 8 + rectWorkplaceStats.width * 0.33f, rectWorkplaceStats.y + 10 + 16, 256, 32), "Miners Hired: " + classGame.minersHired, "label_Pickaxe");
					GUI.Label(new Rect(rectWorkplaceStats.x + 8 + rectWorkplaceStats.width * 0.33f, rectWorkplaceStats.y + 10 + 32, 256, 32), "Miners Fired: " + classGame.minersFired, "label_Pickaxe");
					GUI.Label(new Rect(rectWorkplaceStats.x + 8 + rectWorkplaceStats.width * 0.33f, rectWorkplaceStats.y + 10 + 48, 256, 32), "Miners Killed: " + classGame.minersDead, "label_Pickaxe");

					GUI.Label(new Rect(rectWorkplaceStats.x + 8 + rectWorkplaceStats.width * 0.66f, rectWorkplaceStats.y + 10 + 16, 256, 32), "Minerals Mined: " + SpecialFunctions.ShortValue(classGame.mineralsMined), "label_Pickaxe");
					GUI.Label(new Rect(rectWorkplaceStats.x + 8 + rectWorkplaceStats.width * 0.66f, rectWorkplaceStats.y + 10 + 32, 256, 32), "Crafting Minerals Found: " + SpecialFunctions.ShortValue(classGame.mineralsFound), "label_Pickaxe");
				} GUILayout.EndHorizontal();

				GUILayout.BeginHorizontal(); {
					GUILayout.Box(stringEAM, "toggle_ShopTab", GUILayout.Height(64f));
                    // While the finish time is in the future, the whole row, including the button,
                    // is disabled and the remaining time is shown. TimeSpan.Hours leaves out whole
                    // days.
                    if (classGame.EAMTimer > DateTime.Now){
                        GUI.enabled = false;
                        TimeSpan time = classGame.EAMTimer - DateTime.Now;
                        stringEAM = "Employee Aid Manual " + classGame.EAMLevel + "/25\n" + "Time Left: " + time.Hours + ":" + time.Minutes + ":" + time.Seconds;
                    }
                    else{
                        stringEAM = "Employee Aid Manual " + classGame.EAMLevel + "/25";
                        // Runs on every OnGUI pass after the timer ends, but adds a level only if
                        // a Read was started, so one press gives one level.
                        TrainEAM();
                    }
                    if (GUILayout.Button("Read", GUILayout.Width(128f), GUILayout.Height(64f))){
                        trainingEAM = true;
                        // The duration depends on the current level. For example, EAMLevel 3 gives
                        // 30 + 360 = 390 s, shown as 0:6:30.
                        classGame.EAMTimer = DateTime.Now + GetEAMTimeToLevel();
                    }
					GUI.enabled = true;
				} GUILayout.EndHorizontal();

				GUILayout.BeginHorizontal(); {
					GUILayout.Box(stringNCST, "toggle_ShopTab", GUILayout.Height(64f));
                    if (classGame.NCSTTimer > DateTime.Now){
                        GUI.enabled = false;
                        TimeSpan time = classGame.NCSTTimer - DateTime.Now;
                        stringNCST = "New Cave and Structural Techniques " + classGame.NCSTLevel + "/10\n" + "Time Left: " + time.Hours + ":" + time.Minutes + ":" + time.Seconds;
                    }
                    else{
                        stringNCST = "New Cave and Structural Techniques " + classGame.NCSTLevel + "/10";
                        TrainNCST();
                    }
                    if (GUILayout.Button("Study", GUILayout.Width(128f), GUILayout.Height(64f))){
                        trainingNCST = true;
                        classGame.NCSTTimer = DateTime.Now + GetNCSTTimeToLevel();
                    }
					GUI.enabled = true;
				} GUILayout.EndHorizontal();
			} GUILayout.EndScrollView();
			GUILayout.EndArea();

			if (resetMsg){
				// The small height lets GUILayout grow the window to fit its contents.
				GUILayout.Window (1, new Rect(Screen.width / 2 - 200, Screen.height / 2 - 100, 400, 10), ResetWindow, "Reset");
			}
		}
	}

	private void ResetWindow(int windowID) {	
		GUILayout.Label("\nAre you sure you wish to reset your progress?\n", "label_MsgBox");
		
		GUILayout.BeginHorizontal();{
			if (GUILayout.Button("Yes, RESET!", GUILayout.Height(64), GUILayout.ExpandWidth(true))){
				// Closes the dialog after the reset, so it does not reappear on the next frame.
				classGameFile.Reset();
				resetMsg = false;
			}
			if (GUILayout.Button("Nah, nevermind", GUILayout.Height(64), GUILayout.ExpandWidth(true))){
				resetMsg = false;
			}
		}GUILayout.EndHorizontal();
	}

    private void TrainEAM()
    {
        if (trainingEAM)
        {
            classGame.EAMLevel++;
            trainingEAM = false;
        }
    }
    private void TrainNCST()
    {
        if (trainingNCST)
        {
            classGame.NCSTLevel++;
            trainingNCST = false;
        }
    }

    private TimeSpan GetEAMTimeToLevel()
    {
        // 30 seconds plus 120 per level: level 0 takes 30 s, and level 10 takes 1230 s (20:30).
        return new TimeSpan(0, 0, 30 + (classGame.EAMLevel * 120));
    }

    private TimeSpan GetNCSTTimeToLevel()
    {
        // 60 seconds plus 240 per level: level 2 takes 540 s (9:00).
        return new TimeSpan(0, 0, 60 + (classGame.NCSTLevel * 240));
    }
}
