/*
 * Saves game state to PlayerPrefs and turns time spent away into in-game progress. When the app
 * pauses or quits, LookupObjects collects components from the scene and Save writes their fields
 * under prefixed keys. LookupObjects must have run before Load, because only LookupObjects assigns
 * classGame and the other references that Load writes into. Load reads the values back with
 * defaults, spawns the saved miners through staggered coroutines, then calls Startup. Startup
 * converts the time since the saved pause into days, damage, minerals and money, and shows the
 * result in a popup; Resume does the same after a pause within one session.
 */
using UnityEngine;
using System.Collections;

public class GameFile : MonoBehaviour {

    public GUISkin guiSkin;

    /// <summary>
    /// Set on every pause and quit and stored as a string; Startup and OnApplicationPause measure
    /// elapsed time from it.
    /// </summary>
    private System.DateTime timePause;
    private System.DateTime timeResume;
    /// <summary>
    /// Seconds spent away; Resume uses the value OnApplicationPause computed, while Startup
    /// computes its own.
    /// </summary>
    private double timeDifference;

    /// <summary>
    /// While true, OnGUI draws the reward window; the window's Close button clears it.
    /// </summary>
    private bool hasPopup = false;
    private bool hasQuit = false;
    private bool hasPaused = false;
    /// <summary>
    /// False on a first launch; Startup then only sets it, and offline rewards apply from the next
    /// launch onward.
    /// </summary>
    private bool hasRun = false;
    public bool hasRated = false;
    public bool hasRatedWarning = false;
    public bool minersLoaded = false;

    public int totalMF = 0;

    /// <summary>
    /// Cleared by Reset and Prestige so that OnApplicationQuit does not write the state back after
    /// PlayerPrefs.DeleteAll.
    /// </summary>
    private bool isSaving = true;
    public bool isLoading = true;
    /// <summary>
    /// Offline results: totalDoT is damage dealt, totalMoT is whole minerals broken, totalCoT is
    /// money credited, and totalDLO is damage left over for the current mineral.
    /// </summary>
    private float totalDoT = 1.0f;
    private float totalMoT = 1.0f;
    private float totalCoT = 1.0f;
    private float totalDLO = 1.0f;

    /// <summary>
    /// Values read by Load; Startup uses them in place of the live mineral and DPS.
    /// </summary>
    private float SavedMineralHealth = 1.0f;
    private float SavedMineralReward = 1.0f;
    private float SavedDamagePerSecond = 1.0f;

    private Game classGame;
    private Player classPlayer;
    private ProfileUI classProfileUI;
    private OptionsUI classOptionsUI;
    private AchievementController classAC;
    private Mineral classMineral;
    private GameObject[] objMiners_R;
    public GameObject objMiner;
    /// <summary>
    /// Rebuilt by LookupObjects; a miner's position in this list becomes the index in its m_ keys.
    /// </summary>
    private System.Collections.Generic.List<Miner> listMiners = new System.Collections.Generic.List<Miner>();

    /// <summary>
    /// Marks the save as a quit and stamps the time, but only while saving has not been switched
    /// off.
    /// </summary>
    void OnApplicationQuit() {
        if (isSaving) {
            timePause = System.DateTime.Now;
            hasQuit = true;
            LookupObjects();
            Save();
        }
    }

    /// <summary>
    /// Saving on pause happens before hasPaused is set, so the stored gf_hasPaused is the value
    /// from before this pause. On resume, Resume runs only if a pause was seen in this session.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus) {
            timePause = System.DateTime.Now;
            LookupObjects();
            Save();
            hasPaused = pauseStatus;
        } else {
            timeResume = System.DateTime.Now;
            timeDifference = (timeResume - timePause).TotalSeconds;
            if(hasPaused) {
                Resume();
            }
        }
    }

    void OnGUI() {
        GUI.skin = guiSkin;
        if(hasPopup) {
            // Centered 250-pixel-wide window; on a 1080-pixel-wide screen x is 540 - 125 = 415.
            // The 10-pixel height is grown by GUILayout to fit the labels.
            GUILayout.Window(0, new Rect(Screen.width / 2 - 125, Screen.height / 2 - 100, 250.0f, 10.0f), RewardWindow, "While you were gone...");
        }
    }

    void RewardWindow(int windowID) {
        GUILayout.Label("\nYou've Done " + SpecialFunctions.ShortValue(totalDoT) + " Damage", "label_Pickaxe");
        GUILayout.Label("\nYou've Mined " + SpecialFunctions.ShortValue(totalMoT) + " Minerals", "label_Pickaxe");
        GUILayout.Label("\nYou've Found " + totalMF + " Crafting Minerals", "label_Pickaxe");
        // The missing amount is the full value of the minerals minus what was paid. For example,
        // 100 minerals at reward 5 are worth 500; at leadership 1 the paid share is 0.05, so 25 is
        // paid and 475 is missing.
        GUILayout.Label("\nYou've Earned $" + SpecialFunctions.ShortValue(totalCoT) + ", $" + SpecialFunctions.ShortValue(totalMoT * SavedMineralReward - totalCoT) + " Missing\n", "label_Pickaxe");
        if(GUILayout.Button("Close", GUILayout.Height(64.0f), GUILayout.ExpandWidth(true))) {
            hasPopup = false;
        }
    }

    /// <summary>
    /// Camera, Player and Mineral are looked up by name or tag. A GetComponent call on a missing
    /// camera or player object throws.
    /// </summary>
    public void LookupObjects() {
        GameObject objGM = GameObject.Find("Main Camera");
        GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
        GameObject objMineral = GameObject.FindGameObjectWithTag("Mineral");
        objMiners_R = GameObject.FindGameObjectsWithTag("Miner");
        classGame = objGM.GetComponent<Game>();
        classPlayer = objPlayer.GetComponent<Player>();
        classProfileUI = objGM.GetComponent<ProfileUI>();
        classOptionsUI = objGM.GetComponent<OptionsUI>();
        classAC = gameObject.GetComponent<AchievementController>();
        // The mineral is optional here; if none is found, classMineral keeps whatever it held
        // before, which Save then reads.
        if(objMineral) {
            classMineral = objMineral.GetComponent<Mineral>();
        }

        // Clearing first makes the list match the current scene exactly, in FindGameObjectsWithTag
        // order.
        listMiners.Clear();

        for(int i = 0; i < objMiners_R.Length; i++) {
            listMiners.Add(objMiners_R[i].GetComponent<Miner>());
        }
    }

    /// <summary>
    /// Booleans are stored as 0 or 1 ints. Keys carry a prefix for each owner: gf_ for this
    /// component, g_ for Game, pUI_ for the profile UI, p_ for Player, o_ for options, a_ for
    /// achievements and m_ for miners.
    /// </summary>
    public void Save() {
        PlayerPrefs.SetInt("gf_hasRun", System.Convert.ToInt32(hasRun));
        PlayerPrefs.SetFloat("gf_SavedMineralHealth", classMineral.mineralHealth);
        PlayerPrefs.SetFloat("gf_SavedMineralReward", classMineral.mineralReward);
        PlayerPrefs.SetInt("gf_hasQuit", System.Convert.ToInt32(hasQuit));
        PlayerPrefs.SetInt("gf_hasPaused", System.Convert.ToInt32(hasPaused));
        // The time is stored with DateTime.ToString and read back with DateTime.Parse, both in the
        // invariant culture, so a change of the device's language or region does not break loading.
        PlayerPrefs.SetString("gf_timePause", timePause.ToString(System.Globalization.CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("gf_HasRated", System.Convert.ToInt32(hasRated));
        PlayerPrefs.SetInt("gf_HasRatedWarning", System.Convert.ToInt32(hasRatedWarning));
        PlayerPrefs.SetFloat("g_GameTime", classGame.gameTime);
        PlayerPrefs.SetFloat("g_StatWorkforce", classGame.statWorkforce);
        PlayerPrefs.SetFloat("g_StatMineStability", classGame.statMineStability);
        PlayerPrefs.SetInt("g_StatMineSupportsLvl", classGame.statMineSupportsLvl);
        PlayerPrefs.SetInt("g_StatMineProtectionLvl", classGame.statMineProtectionLvl);
        PlayerPrefs.SetInt("g_DaysSinceStart", classGame.daysSinceStart);
        PlayerPrefs.SetInt("g_DaysSinceAOTJ", classGame.daysSinceAoTJ);
        PlayerPrefs.SetInt("g_DaysSinceDOTJ", classGame.daysSinceDoTJ);
        PlayerPrefs.SetInt("g_MinersHired", classGame.minersHired);
        PlayerPrefs.SetInt("g_MinersFired", classGame.minersFired);
        PlayerPrefs.SetInt("g_MinersDead", classGame.minersDead);
        PlayerPrefs.SetInt("g_EAMLevel", classGame.EAMLevel);
        PlayerPrefs.SetInt("g_NCSTLevel", classGame.NCSTLevel);
        PlayerPrefs.SetInt("pUI_EAMTraining", System.Convert.ToInt32(classProfileUI.trainingEAM));
        PlayerPrefs.SetInt("pUI_NCSTTraining", System.Convert.ToInt32(classProfileUI.trainingNCST));
        // Timers are stored as invariant-culture strings and parsed back with the same culture in
        // Load.
        PlayerPrefs.SetString("g_EAMTimer", classGame.EAMTimer.ToString(System.Globalization.CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("g_NCSTTimer", classGame.NCSTTimer.ToString(System.Globalization.CultureInfo.InvariantCulture));
        PlayerPrefs.SetFloat("g_MineralsMined", classGame.mineralsMined);
        PlayerPrefs.SetFloat("g_MineralsFound", classGame.mineralsFound);
        PlayerPrefs.SetInt("g_PrestigeLevel", classGame.prestigeLevel);
        PlayerPrefs.SetInt("g_PrestigeEnabled", classGame.prestigeEnabled);
        PlayerPrefs.SetInt("p_PlayerMineral", classPlayer.playerMineral);
        PlayerPrefs.SetInt("p_PlayerMaxMineral", classPlayer.playerMaxMineral);
        PlayerPrefs.SetFloat("p_PlayerCurrency", classPlayer.playerCurrency);
        PlayerPrefs.SetInt("p_PlayerBaseDamage", classPlayer.playerBaseDamage);
        PlayerPrefs.SetInt("p_PlayerPickDamage", classPlayer.playerPickDamage);
        PlayerPrefs.SetInt("p_PlayerPickILevel", classPlayer.playerPickILevel);
        PlayerPrefs.SetString("p_PlayerPickName", classPlayer.playerPickName);
        PlayerPrefs.SetInt("p_PlayerLevelLeadership", classPlayer.playerLevelLeadership);
        PlayerPrefs.SetInt("p_PlayerLevelProspect", classPlayer.playerLevelProspect);
        PlayerPrefs.SetInt("p_PlayerLevelBlacksmith", classPlayer.playerLevelBlacksmith);
        PlayerPrefs.SetInt("p_PlayerLevelBlacksmithSkill", classPlayer.playerLevelBlacksmithSkill);
        PlayerPrefs.SetInt("p_PlayerMinerCount", classPlayer.playerMinerCount);
        PlayerPrefs.SetInt("p_MinerLevelDamageMax", classPlayer.minerLevelDamageMax);
        PlayerPrefs.SetInt("p_MinerLevelSpeedMax", classPlayer.minerLevelSpeedMax);
        PlayerPrefs.SetInt("p_InvTeir1Craft", classPlayer.invTeir1Craft);
        PlayerPrefs.SetInt("p_InvTeir2Craft", classPlayer.invTeir2Craft);
        PlayerPrefs.SetInt("p_InvTeir3Craft", classPlayer.invTeir3Craft);
        PlayerPrefs.SetInt("p_InvTeir4Craft", classPlayer.invTeir4Craft);
        PlayerPrefs.SetInt("p_InvTeir5Craft", classPlayer.invTeir5Craft);
        PlayerPrefs.SetInt("o_SndMutePickaxe", System.Convert.ToInt32(classOptionsUI.sndMutePickaxe));
        PlayerPrefs.SetInt("o_SndMuteMinersPickaxe", System.Convert.ToInt32(classOptionsUI.sndMuteMiners));
        PlayerPrefs.SetInt("o_SndMuteRandomEvents", System.Convert.ToInt32(classOptionsUI.sndMuteRandomEvents));
        PlayerPrefs.SetInt("o_SndMuteAllSounds", System.Convert.ToInt32(classOptionsUI.sndMuteAllSounds));

        foreach(Achievement tempAchievement in classAC.listAchievements) {
            // Each achievement is keyed by its ID, so the order of the list does not matter.
            PlayerPrefs.SetInt("a_" + tempAchievement.achieveID, System.Convert.ToInt32(tempAchievement.achieveComplete));
        }

        // minersLoaded stays false until 3 seconds after Startup. During that window LoadMiners
        // may still be spawning miners, so the gate stops a save from writing miner entries out of
        // a partly filled list.
        if(minersLoaded) {
            foreach(Miner miner in listMiners) {
                // IndexOf gives the miner's list position, the same index i that LoadMiners reads
                // back.
                PlayerPrefs.SetString("m_FName(" + listMiners.IndexOf(miner) + ")", miner.FName);
                PlayerPrefs.SetString("m_LName(" + listMiners.IndexOf(miner) + ")", miner.LName);
                PlayerPrefs.SetInt("m_MinerLevelDamage(" + listMiners.IndexOf(miner) + ")", miner.minerLevelDamage);
                PlayerPrefs.SetInt("m_MinerLevelSpeed(" + listMiners.IndexOf(miner) + ")", miner.minerLevelSpeed);
                PlayerPrefs.SetInt("m_MinerDebuffID(" + listMiners.IndexOf(miner) + ")", miner.debuffID);
                PlayerPrefs.SetFloat("m_MinerDebuffTick(" + listMiners.IndexOf(miner) + ")", miner.debuffTick);
                PlayerPrefs.SetInt("m_MinerDebuffActive(" + listMiners.IndexOf(miner) + ")", System.Convert.ToInt32(miner.debuffActive));
                PlayerPrefs.SetInt("m_MinerOnBreak(" + listMiners.IndexOf(miner) + ")", System.Convert.ToInt32(miner.onBreak));
            }
            // Written only together with the miners; Startup uses it as the DPS for time spent
            // away.
            PlayerPrefs.SetFloat("gf_SavedDamagePerSecond", classGame.GetRealDPS());
        }
    }

    /// <summary>
    /// Keys read without a default come back as 0, 0.0 or an empty string; otherwise the defaults
    /// give a fresh game, such as 100 workforce, base damage 5, pick damage 3 and skill levels of
    /// 1.
    /// </summary>
    public void Load() {
        hasRun = System.Convert.ToBoolean(PlayerPrefs.GetInt("gf_hasRun", 0));
        SavedMineralHealth = PlayerPrefs.GetFloat("gf_SavedMineralHealth");
        SavedMineralReward = PlayerPrefs.GetFloat("gf_SavedMineralReward");
        SavedDamagePerSecond = PlayerPrefs.GetFloat("gf_SavedDamagePerSecond");
        hasQuit = System.Convert.ToBoolean(PlayerPrefs.GetInt("gf_hasQuit"));
        hasPaused = System.Convert.ToBoolean(PlayerPrefs.GetInt("gf_hasPaused"));
        // With no saved time, the default is now, so Startup finds almost zero seconds away.
        timePause = System.DateTime.Parse(PlayerPrefs.GetString("gf_timePause", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
        hasRated = System.Convert.ToBoolean(PlayerPrefs.GetInt("gf_HasRated"));
        hasRatedWarning = System.Convert.ToBoolean(PlayerPrefs.GetInt("gf_HasRatedWarning"));
        classGame.gameTime = PlayerPrefs.GetFloat("g_GameTime", 0.0f);
        classGame.statWorkforce = PlayerPrefs.GetFloat("g_StatWorkforce", 100.0f);
        classGame.statMineStability = PlayerPrefs.GetFloat("g_StatMineStability", 0.0f);
        classGame.statMineSupportsLvl = PlayerPrefs.GetInt("g_StatMineSupportsLvl", 0);
        classGame.statMineProtectionLvl = PlayerPrefs.GetInt("g_StatMineProtectionLvl", 0);
        classGame.daysSinceStart = PlayerPrefs.GetInt("g_DaysSinceStart", 0);
        classGame.daysSinceAoTJ = PlayerPrefs.GetInt("g_DaysSinceAOTJ", 0);
        classGame.daysSinceDoTJ = PlayerPrefs.GetInt("g_DaysSinceDOTJ", 0);
        classGame.minersHired = PlayerPrefs.GetInt("g_MinersHired", 0);
        classGame.minersFired = PlayerPrefs.GetInt("g_MinersFired", 0);
        classGame.minersDead = PlayerPrefs.GetInt("g_MinersDead", 0);
        classGame.EAMLevel = PlayerPrefs.GetInt("g_EAMLevel", 0);
        classGame.NCSTLevel = PlayerPrefs.GetInt("g_NCSTLevel", 0);
        classProfileUI.trainingEAM = System.Convert.ToBoolean(PlayerPrefs.GetInt("pUI_EAMTraining"));
        classProfileUI.trainingNCST = System.Convert.ToBoolean(PlayerPrefs.GetInt("pUI_NCSTTraining"));
        classGame.EAMTimer = System.DateTime.Parse(PlayerPrefs.GetString("g_EAMTimer", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
        classGame.NCSTTimer = System.DateTime.Parse(PlayerPrefs.GetString("g_NCSTTimer", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
        classGame.mineralsMined = PlayerPrefs.GetFloat("g_MineralsMined", 0.0f);
        classGame.mineralsFound = PlayerPrefs.GetFloat("g_MineralsFound", 0.0f);
        classGame.prestigeLevel = PlayerPrefs.GetInt("g_PrestigeLevel", 0);
        classGame.prestigeEnabled = PlayerPrefs.GetInt("g_PrestigeEnabled", 0);
        classPlayer.playerMineral = PlayerPrefs.GetInt("p_PlayerMineral", 0);
        classPlayer.playerMaxMineral = PlayerPrefs.GetInt("p_PlayerMaxMineral", 0);
        classPlayer.playerCurrency = PlayerPrefs.GetFloat("p_PlayerCurrency", 0.0f);
        classPlayer.playerBaseDamage = PlayerPrefs.GetInt("p_PlayerBaseDamage", 5);
        classPlayer.playerPickDamage = PlayerPrefs.GetInt("p_PlayerPickDamage", 3);
        classPlayer.playerPickILevel = PlayerPrefs.GetInt("p_PlayerPickILevel", 0);
        classPlayer.playerPickName = PlayerPrefs.GetString("p_PlayerPickName", "Training Pick");
        classPlayer.playerLevelLeadership = PlayerPrefs.GetInt("p_PlayerLevelLeadership", 1);
        classPlayer.playerLevelProspect = PlayerPrefs.GetInt("p_PlayerLevelProspect", 1);
        classPlayer.playerLevelBlacksmith = PlayerPrefs.GetInt("p_PlayerLevelBlacksmith", 1);
        classPlayer.playerLevelBlacksmithSkill = PlayerPrefs.GetInt("p_PlayerLevelBlacksmithSkill", 1);
        classPlayer.playerMinerCount = PlayerPrefs.GetInt("p_PlayerMinerCount", 0);
        classPlayer.minerLevelDamageMax = PlayerPrefs.GetInt("p_MinerLevelDamageMax", 1);
        classPlayer.minerLevelSpeedMax = PlayerPrefs.GetInt("p_MinerLevelSpeedMax", 1);
        classPlayer.invTeir1Craft = PlayerPrefs.GetInt("p_InvTeir1Craft", 0);
        classPlayer.invTeir2Craft = PlayerPrefs.GetInt("p_InvTeir2Craft", 0);
        classPlayer.invTeir3Craft = PlayerPrefs.GetInt("p_InvTeir3Craft", 0);
        classPlayer.invTeir4Craft = PlayerPrefs.GetInt("p_InvTeir4Craft", 0);
        classPlayer.invTeir5Craft = PlayerPrefs.GetInt("p_InvTeir5Craft", 0);
        classOptionsUI.sndMutePickaxe = System.Convert.ToBoolean(PlayerPrefs.GetInt("o_SndMutePickaxe", 0));
        classOptionsUI.sndMuteMiners = System.Convert.ToBoolean(PlayerPrefs.GetInt("o_SndMuteMinersPickaxe", 0));
        classOptionsUI.sndMuteRandomEvents = System.Convert.ToBoolean(PlayerPrefs.GetInt("o_SndMuteRandomEvents", 0));
        classOptionsUI.sndMuteAllSounds = System.Convert.ToBoolean(PlayerPrefs.GetInt("o_SndMuteAllSounds", 0));

        foreach(Achievement tempAchievement in classAC.listAchievements) {
            tempAchievement.achieveComplete = System.Convert.ToBoolean(PlayerPrefs.GetInt("a_" + tempAchievement.achieveID, 0));
        }

        // Miners appear only after their coroutine delays, so Startup below runs before any of
        // them exist.
        for(int i = 0; i < classPlayer.playerMinerCount; i++) {
            StartCoroutine(LoadMiners(i));
        }

        Startup();
    }

    public void Reset() {
        // Switched off before the quit so OnApplicationQuit does not save again into the emptied
        // prefs.
        isSaving = false;
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    /// <summary>
    /// Wipes all prefs but writes back the raised prestige level, the sound options and the
    /// achievements, then reloads scene 0.
    /// </summary>
    public void Prestige() {
        isSaving = false;
        classGame.prestigeLevel += 1;
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("g_PrestigeLevel", classGame.prestigeLevel);
        PlayerPrefs.SetInt("o_SndMutePickaxe", System.Convert.ToInt32(classOptionsUI.sndMutePickaxe));
        PlayerPrefs.SetInt("o_SndMuteMinersPickaxe", System.Convert.ToInt32(classOptionsUI.sndMuteMiners));
        PlayerPrefs.SetInt("o_SndMuteRandomEvents", System.Convert.ToInt32(classOptionsUI.sndMuteRandomEvents));
        PlayerPrefs.SetInt("o_SndMuteAllSounds", System.Convert.ToInt32(classOptionsUI.sndMuteAllSounds));

        foreach(Achievement tempAchievement in classAC.listAchievements) {
            PlayerPrefs.SetInt("a_" + tempAchievement.achieveID, System.Convert.ToInt32(tempAchievement.achieveComplete));
        }

        Application.LoadLevel(0);
    }

    public void Startup() {
        // Startup only credits time away when an earlier session saved hasRun as true.
        if(hasRun) {
            timeDifference = (System.DateTime.Now - timePause).TotalSeconds;
            // Truncated to whole seconds and made positive, so a clock set backwards still counts
            // as time passed.
            timeDifference = Mathf.Abs((int)timeDifference);
            if(timeDifference > 1200) { // If more than 20 Minutes has passed, 20 Minutes = 1 Day in game
                // Every 1200 seconds counts as one day. For example, 3000 s gives 3000 / 1200 = 2
                // days (integer division) with 600 s left over, so the day counters and workforce
                // each rise by 2 and gameTime rises by 600.
                float daysPassed = Mathf.Floor((int)timeDifference / 1200);
                float remainderTime = (float)timeDifference - (daysPassed * 1200);
                classGame.daysSinceStart += (int)daysPassed;
                classGame.daysSinceAoTJ += (int)daysPassed;
                classGame.daysSinceDoTJ += (int)daysPassed;
                classGame.statWorkforce += (int)daysPassed;
                classGame.gameTime += remainderTime;
            } else {
                classGame.gameTime += (int)timeDifference;
            }

            // Example: DPS 10 over 3000 s gives 30000 damage. At health 700 that is floor(42.86) =
            // 42 minerals; at reward 5 and leadership 1 it pays floor(210) × 0.05 = 10.5; the
            // leftover damage is 30000 - 29400 = 600.
            totalDoT = (SavedDamagePerSecond) * (int)timeDifference;
            totalMoT = Mathf.Floor(totalDoT / SavedMineralHealth);
            totalCoT = Mathf.Floor(totalMoT * SavedMineralReward) * (0.04f + (0.01f * classPlayer.playerLevelLeadership));
            totalDLO = totalDoT - totalMoT * SavedMineralHealth;
            // If the leftover comes out negative, the whole damage is used as the leftover
            // instead.
            if(totalDLO < 0) { totalDLO = totalDoT; }
            // StartCoroutine runs the coroutine up to its first yield, so isLoading is already
            // true here; the leftover damage is applied 0.1 s later.
            StartCoroutine(WaitForMineral());
            classGame.mineralsMined += totalMoT;
            classPlayer.playerCurrency += totalCoT;
            hasPopup = true;
            hasQuit = false;
            hasPaused = false;
        } else {
            // A first launch gets no reward; the flag is saved so later launches get one.
            hasRun = true;
            isLoading = false;
        }
        // Runs on both branches, so minersLoaded becomes true 3 seconds after every Startup.
        StartCoroutine(WaitForLoad());
    }

    /// <summary>
    /// Uses the same formula as Startup, but with the live DPS and the live mineral instead of
    /// saved values; the local classMineral hides the field and does not update it.
    /// </summary>
    public void Resume() {
        GameObject objMineral = GameObject.FindGameObjectWithTag("Mineral");
        Mineral classMineral = objMineral.GetComponent<Mineral>();
        if(timeDifference > 1200) { // If more than 20 Minutes has passed, 20 Minutes = 1 Day in game
            float daysPassed = Mathf.Floor((int)timeDifference / 1200);
            float remainderTime = (float)timeDifference - (daysPassed * 1200);
            classGame.daysSinceStart += (int)daysPassed;
            classGame.daysSinceAoTJ += (int)daysPassed;
            classGame.daysSinceDoTJ += (int)daysPassed;
            classGame.statWorkforce += (int)daysPassed;
            classGame.gameTime += remainderTime;
        } else {
            // Unlike Startup, this branch adds the fractional seconds, and the elapsed time is not
            // made positive first.
            classGame.gameTime += (float)timeDifference;
        }

        totalDoT = (classGame.GetDamagePerSecond()) * (int)timeDifference;
        totalMoT = Mathf.Floor(totalDoT / classMineral.mineralHealth);
        totalCoT = Mathf.Floor(totalMoT * classMineral.mineralReward) * (0.04f + (0.01f * classPlayer.playerLevelLeadership));
        totalDLO = totalDoT - totalMoT * classMineral.mineralHealth;
        if(totalDLO < 0) { totalDLO = totalDoT; }
        StartCoroutine(WaitForMineral());
        classGame.mineralsMined += totalMoT;
        classPlayer.playerCurrency += totalCoT;
        hasPopup = true;
        hasPaused = false;
    }

    /// <summary>
    /// The random 0.1 to 2.9 second delay spreads the spawns out. The circle point's x and y become
    /// the ground-plane x and z, offset 2 toward the center, and each miner is turned to face that
    /// center.
    /// </summary>
    public IEnumerator LoadMiners(int i) {
        yield return new WaitForSeconds(Random.Range(0.1f, 2.9f));
        Vector3 posMiner = classPlayer.SpawnInCircle(new Vector3(0.0f, 0.0f, 2.0f), 0.6f);
        GameObject objMiner_R = Instantiate(objMiner, new Vector3(posMiner.x, 0, posMiner.y + 2.0f), Quaternion.identity) as GameObject;
        objMiner_R.transform.LookAt(new Vector3(0.0f, 0.0f, 2.0f));
        Miner classMiner = objMiner_R.GetComponent<Miner>();

        // Missing keys leave the miner with empty names and zero levels and debuff values.
        classMiner.FName = PlayerPrefs.GetString("m_FName(" + i + ")");
        classMiner.LName = PlayerPrefs.GetString("m_LName(" + i + ")");
        classMiner.minerLevelDamage = PlayerPrefs.GetInt("m_MinerLevelDamage(" + i + ")");
        classMiner.minerLevelSpeed = PlayerPrefs.GetInt("m_MinerLevelSpeed(" + i + ")");
        classMiner.debuffID = PlayerPrefs.GetInt("m_MinerDebuffID(" + i + ")");
        classMiner.debuffTick = PlayerPrefs.GetFloat("m_MinerDebuffTick(" + i + ")");
        classMiner.debuffActive = System.Convert.ToBoolean(PlayerPrefs.GetInt("m_MinerDebuffActive(" + i + ")"));
        classMiner.onBreak = System.Convert.ToBoolean(PlayerPrefs.GetInt("m_MinerOnBreak(" + i + ")"));
    }

    /// <summary>
    /// totalMF is reset here, before any prospect rolls, and the reward window displays it. The 0.1
    /// s wait comes before the lookup, then the current mineral is found again and the leftover
    /// damage is taken off its health.
    /// </summary>
    public IEnumerator WaitForMineral() {
        totalMF = 0;
        isLoading = true;
        yield return new WaitForSeconds(0.1f);
        LookupObjects();
        classMineral.curMineralHealth -= totalDLO;
        // Prospect rolls are round(minerals × (0.24 + 0.01 × leadership)), with minerals capped at
        // 1000. At leadership 1, 42 minerals give round(10.5) = 10 rolls, because Mathf.Round
        // picks the even integer, and 5000 minerals give 250.
        if(totalMoT > 1000) {
            for(int i = 0; i < Mathf.Round(1000 * (0.24f + (0.01f * classPlayer.playerLevelLeadership))); i++) {
                classMineral.prospectMineral();
            }
        } else {
            for(int i = 0; i < Mathf.Round(totalMoT * (0.24f + (0.01f * classPlayer.playerLevelLeadership))); i++) {
                classMineral.prospectMineral();
            }
        }
        isLoading = false;
    }

    /// <summary>
    /// Three seconds is longer than the longest 2.9-second delay in LoadMiners, so miner saving
    /// turns on only after that delay has passed for each miner.
    /// </summary>
    public IEnumerator WaitForLoad() {
        yield return new WaitForSeconds(3.0f);
        minersLoaded = true;
    }
}
