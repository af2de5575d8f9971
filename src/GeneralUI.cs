using UnityEngine;

/// <summary>
/// Keeps seven panel flags. The main HUD and the panel buttons are drawn only while all are false,
/// and each button clears the others, so at most one panel is open.
/// </summary>
public class GeneralUI : MonoBehaviour {				//GUI for entire game
	
	public bool toggleShop;
	public bool toggleMiners;
	public bool toggleBlacksmith;
	public bool toggleProfile;
	public bool toggleOptions;
	public bool toggleAchievements;
	public bool toggleHelpFile;
	public GUISkin skinMain;
	public Texture2D fieldMining;
	private Game classGame;
	private Player classPlayer;
	private Mineral classMineral;
	private MinerUI classMinerUI;
	// Use this for initialization
	void Start () {
		// Both lookups return null if no object matches, and the GetComponent calls then throw.
		GameObject game = GameObject.Find("Main Camera");   //creates reference to classes (variables outside this class)
		GameObject player = GameObject.FindGameObjectWithTag("Player");   //creates reference to classes (variables outside this class)
		classGame = game.GetComponent<Game>();
		classPlayer = player.GetComponent<Player>();
		classMinerUI = gameObject.GetComponent<MinerUI>();
	}
	
	void Update () {
		// Looked up every frame because the mineral object is replaced. If none is found,
		// classMineral keeps the last reference.
		GameObject mineral = GameObject.FindGameObjectWithTag("Mineral");			//Update method for closing, for opening is done in GUI..., enters if escape or back buttons are clicked, closes the open panel, if it is this class's job to do so.
		if(mineral){
			classMineral = mineral.GetComponent<Mineral>();
		}
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(toggleShop == true || toggleMiners == true || toggleBlacksmith == true || toggleProfile == true || toggleOptions == true || toggleAchievements == true || toggleHelpFile == true){

				// toggleMiners is not cleared with the rest; it is handled below so Escape can
				// step back in two stages.
				toggleShop = false;
				toggleBlacksmith = false;
				toggleProfile = false;
				toggleOptions = false;
				toggleAchievements = false;
				toggleHelpFile = false;
				
				Debug.Log ("Closing Window");
				if(toggleMiners){
					// -1 means no miner is selected. The first Escape only clears the selection,
					// and a second one closes the miners panel.
					if(classMinerUI.selectedMiner != -1){       //closes "Window/Panel"/"Tab" if it is this classes job.
						classMinerUI.selectedMiner = -1;
						Debug.Log ("Closing Miner Window");
					}
					
					else{
						toggleMiners = false;
					}
				}
			}
		}
	}
	
	void OnGUI () {
		GUI.skin = skinMain;
		GUI.depth = 0;				//set depth to 0 this this classes gui is the furthest back
		if (toggleShop == false && toggleMiners == false && toggleBlacksmith == false && toggleProfile == false && toggleOptions == false && toggleAchievements == false && toggleHelpFile == false)
		{

			GUI.DrawTexture (new Rect (4, 4, 380, 128), fieldMining);		//mineral frame

			GUI.Label (new Rect (12, 6, 400, 32), classMineral.mineralName);													//mineral name
			
			GUI.Label (new Rect (140, 38, 300, 32), SpecialFunctions.ShortValue(classMineral.curMineralHealth)+"/"+SpecialFunctions.ShortValue(classMineral.mineralHealth));        //mineral Health
			GUI.Label (new Rect (140, 70, 300, 32), SpecialFunctions.ShortValue(classMineral.mineralResist));		//mineral Toughness
			GUI.Label (new Rect (140, 102, 300, 32), SpecialFunctions.ShortValue(classMineral.mineralReward));		//mineral Reward
			
			GUI.Box (new Rect (373, 4, Screen.width-380, 34), "$"+SpecialFunctions.ShortValue(classPlayer.playerCurrency)+"     DMG: "+SpecialFunctions.ShortValue(classPlayer.GetDamage())+"     DPS: "+SpecialFunctions.ShortValue(classGame.GetDamagePerSecond()), "Header");		//Tab which displays currency damage and damage per second
			// The back button is hidden while mineralID is 0, the first mineral.
			if (classMineral.mineralID > 0){								//displays back button if not the first mineral
				if (GUI.Button (new Rect (12, Screen.height / 2 - 30, 63, 67), "", "button_Back")){		//back mineral button
					// The index is changed before killMineral is called.
					classPlayer.playerMineral--;
					classMineral.killMineral();
				}
			}
			
			// Next stays enabled while playerMineral is at most playerMaxMineral, so the player
			// can step one past it. With playerMaxMineral 4, index 4 still allows Next to 5, where
			// it turns grey.
			if(classPlayer.playerMineral < classPlayer.playerMaxMineral+1){
				GUI.enabled = true;
			}
			else{
				GUI.enabled = false;
			}
			// Next is hidden from index 175 on, so stepping forward stops at 175.
			if (classPlayer.playerMineral < 175){							//displays next button, dissables button depending if you have unlocked enough or the mineral is the last mineral
				if (GUI.Button (new Rect (Screen.width - 75, Screen.height / 2 - 30, 63, 67), "", "button_Next")){		//next mineral button
					classPlayer.playerMineral++;
					classMineral.killMineral();
				}
			}
			// Reset so the pickaxe label and panel toggles below are not drawn disabled.
			GUI.enabled = true;
		}
		
		if (toggleShop == false && toggleMiners == false && toggleBlacksmith == false && toggleProfile == false && toggleOptions == false && toggleAchievements == false && toggleHelpFile == false)
		{
			GUI.Label (new Rect (4, 132, 256, 64), classPlayer.playerPickName+" Lvl-"+classPlayer.playerPickILevel, "label_Pickaxe");    //pickaxe label

			// The assignment stores the state GUI.Toggle returns, and the block runs only when it
			// comes back on.
			if (toggleShop = GUI.Toggle (new Rect (Screen.width - 240, 42, 74, 74), toggleShop, "", "toggle_Shop"))                    //shop toggle
			{				
				toggleShop = true;
				toggleMiners = false;
				toggleBlacksmith = false;
				toggleProfile = false;
				toggleOptions = false;
				toggleAchievements = false;
				toggleHelpFile = false;
			}

			if (toggleMiners = GUI.Toggle (new Rect (Screen.width - 400, 42, 74, 74), toggleMiners, "", "toggle_Miners"))				//miner toggle
			{
				toggleShop = false;
				toggleMiners = true;
				toggleBlacksmith = false;
				toggleProfile = false;
				toggleOptions = false;
				toggleAchievements = false;
				toggleHelpFile = false;
			}

			if (toggleBlacksmith = GUI.Toggle (new Rect (Screen.width - 320, 42, 74, 74), toggleBlacksmith, "", "toggle_Blacksmith"))		//blacksmith toggle
			{
				toggleShop = false;
				toggleMiners = false;
				toggleBlacksmith = true;
				toggleProfile = false;
				toggleOptions = false;
				toggleAchievements = false;
				toggleHelpFile = false;
			}
			
			if (toggleProfile = GUI.Toggle (new Rect (Screen.width - 480, 42, 74, 74), toggleProfile, "", "toggle_Profile"))					//profile toggle
			{
				toggleShop = false;
				toggleMiners = false;
				toggleBlacksmith = false;
				toggleProfile = true;
				toggleOptions = false;
				toggleAchievements = false;
				toggleHelpFile = false;
			}
			
			if (toggleOptions = GUI.Toggle (new Rect (Screen.width - 80, 42, 74, 74), toggleOptions, "", "toggle_Options"))					//options toggle
			{
				toggleShop = false;
				toggleMiners = false;
				toggleBlacksmith = false;
				toggleProfile = false;
				toggleOptions = true;
				toggleAchievements = false;
				toggleHelpFile = false;
			}
			
			if (toggleAchievements = GUI.Toggle (new Rect (Screen.width - 160, 42, 74, 74), toggleAchievements, "", "toggle_Achievement"))		//achievement toggle
			{
				toggleShop = false;
				toggleMiners = false;
				toggleBlacksmith = false;
				toggleProfile = false;
				toggleOptions = false;
				toggleAchievements = true;
				toggleHelpFile = false;
			}
			
			// Same x as the options toggle; 42+74+4 places it one button height plus 4 px below
			// it.
			if (toggleHelpFile = GUI.Toggle (new Rect (Screen.width - 80, 42+74+4, 74, 74), toggleHelpFile, "", "toggle_HelpFile"))		//help file toggle
			{
				toggleShop = false;
				toggleMiners = false;
				toggleBlacksmith = false;
				toggleProfile = false;
				toggleOptions = false;
				toggleAchievements = false;
				toggleHelpFile = true;
			}
		}
	}
}
