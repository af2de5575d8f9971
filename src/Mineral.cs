/*
 * Runs the clickable mineral. On start it reads the player's current mineral number and picks a
 * name and texture for it. It then sizes the mineral's health, resistance and reward from that
 * number and the game's prestige level. Clicks while the pointer is over it call the player's
 * ApplyDamage, and Update watches curMineralHealth. When that falls to zero or below, deadMineral
 * pays the reward, may award a crafting material and may start a random event, then refills health
 * so the same object stays in play. It also raises a one-time rating prompt once the mineral
 * number is 10.
 */
using UnityEngine;

public class Mineral : MonoBehaviour {
	
	/// <summary>
	/// Copied from Player.playerMineral in Start only, so later changes to the player's value do
	/// not reach this object. 0 is the training mineral, 1 to 55 are named minerals, and anything
	/// above 55 is a numbered nanocrystalline one.
	/// </summary>
	public int mineralID;
	public string mineralName;
	public float mineralHealth;
	/// <summary>
	/// Remaining health, filled to mineralHealth in Start and again after each break; Update treats
	/// zero or less as broken.
	/// </summary>
	public float curMineralHealth;
	
	public float mineralResist;
	public float mineralReward;
	
	/// <summary>
	/// While true, OnGUI draws the rating window on every GUI pass.
	/// </summary>
	public bool msgRating;
	
	public GameObject Notification;
	
	public GUISkin mainSkin;
	
	private Game classGame;
	private GameFile classGameFile;
	private OptionsUI classOptionsUI;
	private Player classPlayer;
	private Transform cursorPos;
	private Animation cursorAni;
	private ParticleSystem mineralBreakPar;
	private ParticleSystem nanocrystallineBreakPar;
	
	public Texture Caesium;
	public Texture Rubidium;
	public Texture Potassium;
	public Texture Sodium;
	public Texture Lithium;
	public Texture Indium;
	public Texture Barium;
	public Texture Thallium;
	public Texture Graphite;
	public Texture Calcium;
	public Texture Gallium;
	public Texture Strontium;
	public Texture Tin;
	public Texture Lead;
	public Texture Sulfur;
	public Texture Selenium;
	public Texture Cadmium;
	public Texture Tellurium;
	public Texture Magnesium;
	public Texture Zinc;
	public Texture Bismuth;
	public Texture Silver;
	public Texture Gold;
	public Texture Cerium;
	public Texture Lanthanum;
	public Texture Antimony;
	public Texture Aluminium;
	public Texture Thorium;
	public Texture Copper;
	public Texture Arsenic;
	public Texture Platinum;
	public Texture Iron;
	public Texture Nickel;
	public Texture Palladium;
	public Texture Zirconium;
	public Texture Cobalt;
	public Texture Molybdenum;
	public Texture Beryllium;
	public Texture Hafnium;
	public Texture Manganese;
	public Texture Germanium;
	public Texture Titanium;
	public Texture Rhodium;
	public Texture Niubium;
	public Texture Uranium;
	public Texture Silicon;
	public Texture Ruthenium;
	public Texture Tantalum;
	public Texture Iridium;
	public Texture Osmium;
	public Texture Vanadium;
	public Texture Tungsten;
	public Texture Chromium;
	public Texture Baron;
	public Texture Diamond;
	
	/// <summary>
	/// One texture shared by every ID above 55.
	/// </summary>
	public Texture Nanocrystalline;
	
	void Start () {
		
		// Find and the tag lookups return null when nothing matches, and every component fetch
		// below assumes these objects already exist when the mineral starts.
		GameObject objMainCamera = GameObject.Find("Main Camera");
		GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
		GameObject objCursor = GameObject.FindGameObjectWithTag("Cursor");
		GameObject objMineralBreak = GameObject.Find("objMineralBreak");
		GameObject objNanocrystallineBreak = GameObject.Find("objNanocrystallineBreak");
		
		mineralID = objPlayer.GetComponent<Player>().playerMineral;
		classGame = objMainCamera.GetComponent<Game>();
		classGameFile = objMainCamera.GetComponent<GameFile>();
		classOptionsUI = objMainCamera.GetComponent<OptionsUI>();
		classPlayer = objPlayer.GetComponent<Player>();
		cursorPos = objCursor.GetComponent<Transform>();
		cursorAni = objCursor.GetComponent<Animation>();
		mineralBreakPar = objMineralBreak.GetComponent<ParticleSystem>();
		nanocrystallineBreakPar = objNanocrystallineBreak.GetComponent<ParticleSystem>();
		
		// Writes go to sharedMaterial, so the texture change lands on the material asset itself
		// and on every renderer sharing it, not only this one.
		switch(mineralID){
			case 0:
				mineralName = "Training Mineral";
				this.renderer.sharedMaterial.mainTexture = null;
				break;
			case 1:
				mineralName = "Caesium";
				this.renderer.sharedMaterial.mainTexture = Caesium;
				break;
			case 2:
				mineralName = "Rubidium";
				this.renderer.sharedMaterial.mainTexture = Rubidium;
				break;
			case 3:
				mineralName = "Potassium";
				this.renderer.sharedMaterial.mainTexture = Potassium;
				break;
			case 4:
				mineralName = "Sodium";
				this.renderer.sharedMaterial.mainTexture = Sodium;
				break;
			case 5:
				mineralName = "Lithium";
				this.renderer.sharedMaterial.mainTexture = Lithium;
				break;
			case 6:
				mineralName = "Indium";
				this.renderer.sharedMaterial.mainTexture = Indium;
				break;
			case 7:
				mineralName = "Barium";
				this.renderer.sharedMaterial.mainTexture = Barium;
				break;
			case 8:
				mineralName = "Thallium";
				this.renderer.sharedMaterial.mainTexture = Thallium;
				break;
			case 9:
				mineralName = "Graphite";
				this.renderer.sharedMaterial.mainTexture = Graphite;
				break;
			case 10:
				mineralName = "Calcium";
				this.renderer.sharedMaterial.mainTexture = Calcium;
				break;
			case 11:
				mineralName = "Gallium";
				this.renderer.sharedMaterial.mainTexture = Gallium;
				break;
			case 12:
				mineralName = "Strontium";
				this.renderer.sharedMaterial.mainTexture = Strontium;
				break;
			case 13:
				mineralName = "Tin";
				this.renderer.sharedMaterial.mainTexture = Tin;
				break;
			case 14:
				mineralName = "Lead";
				this.renderer.sharedMaterial.mainTexture = Lead;
				break;
			case 15:
				mineralName = "Sulfur";
				this.renderer.sharedMaterial.mainTexture = Sulfur;
				break;
			case 16:
				mineralName = "Selenium";
				this.renderer.sharedMaterial.mainTexture = Selenium;
				break;
			case 17:
				mineralName = "Cadmium";
				this.renderer.sharedMaterial.mainTexture = Cadmium;
				break;
			case 18:
				mineralName = "Tellurium";
				this.renderer.sharedMaterial.mainTexture = Tellurium;
				break;
			case 19:
				mineralName = "Magnesium";
				this.renderer.sharedMaterial.mainTexture = Magnesium;
				break;
			case 20:
				mineralName = "Zinc";
				this.renderer.sharedMaterial.mainTexture = Zinc;
				break;
			case 21:
				mineralName = "Bismuth";
				this.renderer.sharedMaterial.mainTexture = Bismuth;
				break;
			case 22:
				mineralName = "Silver";
				this.renderer.sharedMaterial.mainTexture = Silver;
				break;
			case 23:
				mineralName = "Gold";
				this.renderer.sharedMaterial.mainTexture = Gold;
				break;
			case 24:
				mineralName = "Cerium";
				this.renderer.sharedMaterial.mainTexture = Cerium;
				break;
			case 25:
				mineralName = "Lanthanum";
				this.renderer.sharedMaterial.mainTexture = Lanthanum;
				break;
			case 26:
				mineralName = "Antimony";
				this.renderer.sharedMaterial.mainTexture = Antimony;
				break;
			case 27:
				mineralName = "Aluminium";
				this.renderer.sharedMaterial.mainTexture = Aluminium;
				break;
			case 28:
				mineralName = "Thorium";
				this.renderer.sharedMaterial.mainTexture = Thorium;
				break;
			case 29:
				mineralName = "Copper";
				this.renderer.sharedMaterial.mainTexture = Copper;
				break;
			case 30:
				mineralName = "Arsenic";
				this.renderer.sharedMaterial.mainTexture = Arsenic;
				break;
			case 31:
				mineralName = "Platinum";
				this.renderer.sharedMaterial.mainTexture = Platinum;
				break;
			case 32:
				mineralName = "Iron";
				this.renderer.sharedMaterial.mainTexture = Iron;
				break;
			case 33:
				mineralName = "Nickel";
				this.renderer.sharedMaterial.mainTexture = Nickel;
				break;
			case 34:
				mineralName = "Palladium";
				this.renderer.sharedMaterial.mainTexture = Palladium;
				break;
			case 35:
				mineralName = "Zirconium";
				this.renderer.sharedMaterial.mainTexture = Zirconium;
				break;
			case 36:
				mineralName = "Cobalt";
				this.renderer.sharedMaterial.mainTexture = Cobalt;
				break;
			case 37:
				mineralName = "Molybdenum";
				this.renderer.sharedMaterial.mainTexture = Molybdenum;
				break;
			case 38:
				mineralName = "Beryllium";
				this.renderer.sharedMaterial.mainTexture = Beryllium;
				break;
			case 39:
				mineralName = "Hafnium";
				this.renderer.sharedMaterial.mainTexture = Hafnium;
				break;
			case 40:
				mineralName = "Manganese";
				this.renderer.sharedMaterial.mainTexture = Manganese;
				break;
			case 41:
				mineralName = "Germanium";
				this.renderer.sharedMaterial.mainTexture = Germanium;
				break;
			case 42:
				mineralName = "Titanium";
				this.renderer.sharedMaterial.mainTexture = Titanium;
				break;
			case 43:
				mineralName = "Rhodium";
				this.renderer.sharedMaterial.mainTexture = Rhodium;
				break;
			case 44:
				mineralName = "Niubium";
				this.renderer.sharedMaterial.mainTexture = Niubium;
				break;
			case 45:
				mineralName = "Uranium";
				this.renderer.sharedMaterial.mainTexture = Uranium;
				break;
			case 46:
				mineralName = "Silicon";
				this.renderer.sharedMaterial.mainTexture = Silicon;
				break;
			case 47:
				mineralName = "Ruthenium";
				this.renderer.sharedMaterial.mainTexture = Ruthenium;
				break;
			case 48:
				mineralName = "Tantalum";
				this.renderer.sharedMaterial.mainTexture = Tantalum;
				break;
			case 49:
				mineralName = "Iridium";
				this.renderer.sharedMaterial.mainTexture = Iridium;
				break;
			case 50:
				mineralName = "Osmium";
				this.renderer.sharedMaterial.mainTexture = Osmium;
				break;
			case 51:
				mineralName = "Vanadium";
				this.renderer.sharedMaterial.mainTexture = Vanadium;
				break;
			case 52:
				mineralName = "Tungsten";
				this.renderer.sharedMaterial.mainTexture = Tungsten;
				break;
			case 53:
				mineralName = "Chromium";
				this.renderer.sharedMaterial.mainTexture = Chromium;
				break;
			case 54:
				mineralName = "Boron";
				this.renderer.sharedMaterial.mainTexture = Baron;
				break;
			case 55:
				mineralName = "Diamond";
				this.renderer.sharedMaterial.mainTexture = Diamond;
				break;
			default:
				// IDs past 55 are numbered from 1, so ID 56 shows as Nanocrystalline Mk.1 and ID
				// 60 as Mk.5.
				mineralName = "Nanocrystalline Mk."+(mineralID-55);
				this.renderer.sharedMaterial.mainTexture = Nanocrystalline;
				break;
		}
		
		// Every level uses the same three growth curves over mineralID. Level 1 doubles
		// resistance, level 2 doubles health, level 3 halves reward, and level 4 applies all
		// three. Any other level matches no case and leaves the three fields at whatever they
		// already held.
		switch(classGame.prestigeLevel){
			case 0:
				mineralHealth = SpecialFunctions.CalculateGrow(100f,mineralID,1.5f);
				mineralResist = SpecialFunctions.CalculateGrow(3f,mineralID,1.5f)-3f;
				mineralReward = SpecialFunctions.CalculateGrow(5f,mineralID,1.6f);
				break;
			case 1:
				mineralHealth = SpecialFunctions.CalculateGrow(100f,mineralID,1.5f);
				mineralResist = (SpecialFunctions.CalculateGrow(3f,mineralID,1.5f)-3f)*2;
				mineralReward = SpecialFunctions.CalculateGrow(5f,mineralID,1.6f);
				break;
			case 2:
				mineralHealth = SpecialFunctions.CalculateGrow(100f,mineralID,1.5f)*2;
				mineralResist = SpecialFunctions.CalculateGrow(3f,mineralID,1.5f)-3f;
				mineralReward = SpecialFunctions.CalculateGrow(5f,mineralID,1.6f);
				break;
			case 3:
				mineralHealth = SpecialFunctions.CalculateGrow(100f,mineralID,1.5f);
				mineralResist = SpecialFunctions.CalculateGrow(3f,mineralID,1.5f)-3f;
				mineralReward = SpecialFunctions.CalculateGrow(5f,mineralID,1.6f)/2;
				break;
			case 4:
				mineralHealth = SpecialFunctions.CalculateGrow(100f,mineralID,1.5f)*2;
				mineralResist = (SpecialFunctions.CalculateGrow(3f,mineralID,1.5f)-3f)*2;
				mineralReward = SpecialFunctions.CalculateGrow(5f,mineralID,1.6f)/2;
				break;
		}
		
		// Health can only be filled after the prestige switch has set mineralHealth.
		curMineralHealth = mineralHealth;
		
		// Each axis grows by 1% per ID, so ID 20 gives scale 1.2 and ID 55 gives 1.55.
		this.transform.localScale = new Vector3(1f+(0.01f*mineralID),1f+(0.01f*mineralID),1f+(0.01f*mineralID));
		
	}
	
	void Update () {
		// Checked every frame; deadMineral refills health, so each break runs it once.
		if(curMineralHealth <= 0){
			deadMineral();
		}
		
		// hasRatedWarning is set in the same step, so the prompt opens only once while that flag
		// stays set, however long ID 10 stays on screen.
		if(mineralID == 10 && !classGameFile.hasRatedWarning){
			msgRating = true;
			classGameFile.hasRatedWarning = true;
		}
	}
	
	void OnGUI () {
		
		GUI.skin = mainSkin;
		
		if(msgRating){
			// Window ID 1, 400 wide and centred horizontally. The height of 10 is only a starting
			// size that GUILayout.Window grows to fit the label and buttons.
			GUILayout.Window(1, new Rect(Screen.width/2-200,Screen.height/2-100,400,10),RateWindow,"Would You Like To Rate This App?");
		}
	}
	
	private void RateWindow (int windowID) {
		GUILayout.Label("\nRating this app also give you bonus crafting materials. (The type is for your level)\n", "label_MsgBox");
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button ("Sure!",GUILayout.Height(64),GUILayout.ExpandWidth(true))) {
			Application.OpenURL("market://details?id=com.Jaltelio.IdleMineEX");
			
			// The reward and the closing of the prompt happen only while hasRated is unset, which
			// keeps the bonus from being paid twice.
			if(!classGameFile.hasRated){
				// Each band of ten blacksmith levels picks one tier. For example, level 25 adds 50
				// to tier 3, and any level of 40 or above goes to tier 5. A negative level matches
				// no band, yet the flags below are still set.
				if(classPlayer.playerLevelBlacksmith >= 0 && classPlayer.playerLevelBlacksmith < 10){
					classPlayer.invTeir1Craft += 50;
				}
				if(classPlayer.playerLevelBlacksmith >= 10 && classPlayer.playerLevelBlacksmith < 20){
					classPlayer.invTeir2Craft += 50;
				}
				if(classPlayer.playerLevelBlacksmith >= 20 && classPlayer.playerLevelBlacksmith < 30){
					classPlayer.invTeir3Craft += 50;
				}
				if(classPlayer.playerLevelBlacksmith >= 30 && classPlayer.playerLevelBlacksmith < 40){
					classPlayer.invTeir4Craft += 50;
				}
				if(classPlayer.playerLevelBlacksmith >= 40){
					classPlayer.invTeir5Craft += 50;
				}

				classGameFile.hasRated = true;
				classGameFile.hasRatedWarning = true;
				msgRating = false;
			}
		}
		// Declining only hides the window and leaves hasRated unset.
		if (GUILayout.Button ("No Thanks",GUILayout.Height(64),GUILayout.ExpandWidth(true))) {
			msgRating = false;
		}
		GUILayout.EndHorizontal();
	}
	
	void OnMouseOver () {
		
		// Converts the pointer to a world point 1.5 units in front of the camera, 50 pixels below
		// the real pointer position.
		Vector3 mousePoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y-50,1.5f));
		
		if(cursorPos){
			cursorPos.transform.position = mousePoint;
		}
		
		// GetMouseButtonDown is true only on the frame the button goes down, so holding it counts
		// as one hit. Stop comes before Play because Play on a clip already running does not
		// rewind it; without Stop, rapid clicks would not restart the Mining clip.
		if(Input.GetMouseButtonDown(0)){
			cursorAni.animation.Stop();
			cursorAni.animation.Play("Mining");
			classPlayer.ApplyDamage();
			
			if(!classOptionsUI.sndMutePickaxe){
				// The sound runs as a coroutine named playSound on the Game component, so it lives
				// on that object rather than on this mineral.
				classGame.StartCoroutine("playSound");
			}
		}
	}
	
	void OnMouseExit () {
		// Parks the cursor at the fixed world position (10,10,10) once the pointer leaves the
		// mineral.
		cursorPos.transform.position = new Vector3(10f,10f,10f);
	}
	
	/// <summary>
	/// Pays the reward, counts the break, emits particles, records the highest ID, rolls for
	/// materials and events, and only then refills health. The refill must come last, since Update
	/// calls this whenever health is zero or below.
	/// </summary>
	void deadMineral () {
		classPlayer.playerCurrency += mineralReward;
		classGame.mineralsMined++;
		
		// The training and named minerals emit 3 ordinary particles. IDs above 55 emit 5
		// nanocrystalline ones and set prestigeEnabled to 1.
		if(mineralID <= 55){
			mineralBreakPar.Emit(3);
		} else {
			nanocrystallineBreakPar.Emit(5);
			classGame.prestigeEnabled = 1;
		}
		
		// playerMaxMineral only ever rises, so it keeps the highest ID broken so far.
		if(mineralID > classPlayer.playerMaxMineral){
			classPlayer.playerMaxMineral = mineralID;
		}
		
		prospectMineral();
		
		TestForEvent();
		
		curMineralHealth = mineralHealth;
	}
	
	public void prospectMineral () {
		// Integer Random.Range excludes its top, so the roll is 0 to 99, and a threshold of t lets
		// t of the 100 possible rolls pass.
		int prospRNG = Random.Range(0,100);
		
		// C# has no octal literals, so 000, 010 and the like are plain decimal. The ID bands do
		// not overlap, so at most one branch runs per break. For example, prospect level 20 gives
		// a threshold of 5+5=10 here, a 10% chance.
		if(mineralID >= 000 && mineralID < 010 && prospRNG < 5+(0.25f*classPlayer.playerLevelProspect)){
			classGame.mineralsFound++;
			classPlayer.invTeir1Craft++;
			
			// While the game file is loading or material notifications are turned off, the find is
			// added to totalMF instead of spawning a notification.
			if(!classGameFile.isLoading && !classOptionsUI.notTurnOffMaterials){
				GameObject notOBJ = Instantiate(Notification, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
				Notification notCL = notOBJ.GetComponent<Notification>();
				notCL.notType = 0;
				notCL.notName = "Noobarium";
			} else {
				classGameFile.totalMF += 1;
			}
		}
		if(mineralID >= 010 && mineralID < 020 && prospRNG < 0+(0.25f*classPlayer.playerLevelProspect)){
			classGame.mineralsFound++;
			classPlayer.invTeir2Craft++;
			
			if(!classGameFile.isLoading && !classOptionsUI.notTurnOffMaterials){
				GameObject notOBJ = Instantiate(Notification, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
				Notification notCL = notOBJ.GetComponent<Notification>();
				notCL.notType = 0;
				notCL.notName = "Anthonium";
			} else {
				classGameFile.totalMF += 1;
			}
		}
		// Each higher band lowers the base by 5, so a roll can only pass once 0.25 times the
		// prospect level beats that deficit. Tier 3 needs a level above 20, and tier 5 a level
		// above 60.
		if(mineralID >= 020 && mineralID < 030 && prospRNG < -5+(0.25f*classPlayer.playerLevelProspect)){
			classGame.mineralsFound++;
			classPlayer.invTeir3Craft++;
			
			if(!classGameFile.isLoading && !classOptionsUI.notTurnOffMaterials){
				GameObject notOBJ = Instantiate(Notification, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
				Notification notCL = notOBJ.GetComponent<Notification>();
				notCL.notType = 0;
				notCL.notName = "Expulsium";
			} else {
				classGameFile.totalMF += 1;
			}
		}
		if(mineralID >= 030 && mineralID < 040 && prospRNG < -10+(0.25f*classPlayer.playerLevelProspect)){
			classGame.mineralsFound++;
			classPlayer.invTeir4Craft++;
			
			if(!classGameFile.isLoading && !classOptionsUI.notTurnOffMaterials){
				GameObject notOBJ = Instantiate(Notification, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
				Notification notCL = notOBJ.GetComponent<Notification>();
				notCL.notType = 0;
				notCL.notName = "Royalite";
			} else {
				classGameFile.totalMF += 1;
			}
		}
		// This band has no upper bound: every ID from 40 up, nanocrystalline ones included, rolls
		// for tier 5.
		if(mineralID >= 040 && prospRNG < -15+(0.25f*classPlayer.playerLevelProspect)){
			classGame.mineralsFound++;
			classPlayer.invTeir5Craft++;
			
			if(!classGameFile.isLoading && !classOptionsUI.notTurnOffMaterials){
				GameObject notOBJ = Instantiate(Notification, new Vector3(0f,0f,0f), Quaternion.identity) as GameObject;
				Notification notCL = notOBJ.GetComponent<Notification>();
				notCL.notType = 0;
				notCL.notName = "Elegarite";
			} else {
				classGameFile.totalMF += 1;
			}
		}
	}
	
	public void TestForEvent () {
		// Only one random event can run at a time; nothing is rolled while any object tagged
		// RandomEvent exists.
		if(!GameObject.FindGameObjectWithTag("RandomEvent")){
			int eventRNG = Random.Range(0,100);
			// An event fires when stability minus 20 beats the 0 to 99 roll. Stability 50 gives 30
			// passing rolls, a 30% chance, and stability of 20 or less never fires.
			if((classGame.statMineStability-20f)>eventRNG){
				var typeRNG = Random.Range(0,100);
				// Rock dust is chosen with 40% plus 5% per NCSTLevel. Level 2 gives 50%, and level
				// 12 or more always picks rock dust.
				if(typeRNG < 40+(classGame.NCSTLevel*5)){
					classGame.Event_RockDust();
				} else {
					classGame.Event_MineCollapse();
				}
			} else {
				// Each break without an event adds 0.1 stability, which raises the chance of an
				// event on the next break.
				classGame.statMineStability += 0.1f;
			}
		}
	}
	
	public void killMineral () {
	    // Destroys every object tagged Mineral, including this one if it carries the tag; Unity
	    // carries out Destroy at the end of the frame.
	    GameObject[] mineralKill= GameObject.FindGameObjectsWithTag("Mineral");
	    foreach(GameObject target in mineralKill)
	    Destroy(target);
	}
}
