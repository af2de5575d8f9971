/*
 * Holds the player's pick, miner, skill and crafting-tier stats and currency, and spends currency
 * to raise them. Start has the GameFile on the Main Camera look up objects and load saved values,
 * then spawns either the plain mineral or the nanocrystal and its case, depending on the loaded
 * playerMineral. Update re-fetches Game and the tagged Mineral every frame and clamps currency and
 * pick level. ApplyDamage uses the Mineral found by Update. Each Buy method subtracts the cost
 * from its matching Get...Cost method, then raises one level or count.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public int playerBaseDamage = 5;
	public int playerPickDamage = 3;
	public int playerPickILevel = 0;
	public string playerPickName = "Training Pick";

	public int playerMinerCount = 0;
	public GameObject objMiner;

	public int playerMineral = 0;
	public int playerMaxMineral = 0;

	public float playerCurrency = 0.000f;

	public GameObject objMineral;
	public GameObject objNanocrystalline;
	public GameObject objNanoCase;

	public int playerLevelLeadership = 1;
	public int playerLevelProspect = 1;
	public int playerLevelBlacksmith = 1;
	public int playerLevelBlacksmithSkill = 1;

    public int invTeir1Craft = 0;
    public int invTeir2Craft = 0;
    public int invTeir3Craft = 0;
    public int invTeir4Craft = 0;
    public int invTeir5Craft = 0;

    public int minerLevelDamageMax = 1;
	public int minerLevelSpeedMax = 1;

	Game classGame;
	GameFile classGameFile;
	Mineral classMineral;

	void Start(){
		GameObject objMain = GameObject.Find("Main Camera");
		classGameFile = objMain.GetComponent<GameFile>();
		classGameFile.LookupObjects();
		// Load must come before the spawn check, because playerMineral only holds the saved value
		// after loading; with the default of 0 the plain mineral is spawned.
		classGameFile.Load();

		// Uses the same 55 threshold as RenderMineral, so the spawned object matches the icon it
		// shows.
		if (playerMineral <= 55){
			Instantiate(objMineral, new Vector3(0f, 0f, 2f), Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0f)));
		}
		else {
			Instantiate(objNanocrystalline, new Vector3(0f, 0.4f, 2f), Quaternion.identity);
			Instantiate(objNanoCase, new Vector3(0f, 0f, 2f), Quaternion.Euler(new Vector3(0f, 270f, 0f)));
		}
    }

	void Update(){
		GameObject objMain = GameObject.Find("Main Camera");
		classGame = objMain.GetComponent<Game>();

		// If no object tagged Mineral exists this frame, classMineral keeps the last one found.
		GameObject objMineral = GameObject.FindGameObjectWithTag("Mineral");
		if(objMineral){
			classMineral = objMineral.GetComponent<Mineral>();
		}

        // Capping at 10^38 keeps the float below its maximum of about 3.4×10^38.
        if (playerCurrency > Mathf.Pow(10f, 38f))
        {
            playerCurrency = Mathf.Pow(10f, 38f);
        }

        if (playerPickILevel > 265)
        {
            playerPickILevel = 265;
        }
    }

	public Vector3 SpawnInCircle (Vector3 circleCenter, float circleRadius)
	{
		// Random.value lies in [0,1], so the angle runs from 111° (value 0) down to -109° (value
		// 1). Angle 0 gives (center.x, center.y + radius).
		float randomAngle = Random.value * -220f + 111f;
		
		Vector3 pos;
		pos.x = circleCenter.x + circleRadius * Mathf.Sin(randomAngle * Mathf.Deg2Rad);
		pos.y = circleCenter.y + circleRadius * Mathf.Cos(randomAngle * Mathf.Deg2Rad);
		pos.z = circleCenter.z;
		return pos;
	}

	public void ApplyDamage(){
		float playerDamage = GetDamage();

		// Resist is subtracted flat, and any damage at or below it becomes 0. For example, damage
		// 10 with resist 4 deals 6, and damage 3 with resist 4 deals 0.
		if (playerDamage > classMineral.mineralResist){
			playerDamage = playerDamage - classMineral.mineralResist;
		}
		else{
			playerDamage = 0;
		}

		classMineral.curMineralHealth = classMineral.curMineralHealth - playerDamage;
	}

	public float GetDamage(){
		// Pick level picks a growth factor from four bands, each with its own added offset. A
		// negative level matches no band and returns 0.
		if (playerPickILevel >= 0 && playerPickILevel <= 5){
			return SpecialFunctions.CalculateGrow(playerPickDamage, playerPickILevel, 1.8f);
		}
		else if (playerPickILevel > 5 && playerPickILevel <= 10){
			return SpecialFunctions.CalculateGrow(playerPickDamage, playerPickILevel, 1.6f) + 206;
		}
		else if (playerPickILevel > 10 && playerPickILevel <= 15){
			return SpecialFunctions.CalculateGrow(playerPickDamage, playerPickILevel, 1.4f) + 1663;
		}
		else if (playerPickILevel > 15){
			return SpecialFunctions.CalculateGrow(playerPickDamage, playerPickILevel, 1.3f) + 4372;
		}

		return 0f;
	}

	public void BuyLeadership(){
		playerCurrency = playerCurrency - GetLeadershipCost();
		playerLevelLeadership = playerLevelLeadership + 1;
	}

	public void BuyProspect(){
		playerCurrency = playerCurrency - GetProspectCost();
		playerLevelProspect = playerLevelProspect + 1;
	}
		
	public void BuyBlacksmithLevel(){
		playerCurrency = playerCurrency - GetBlacksmithLevelCost();
		playerLevelBlacksmith = playerLevelBlacksmith + 1;
	}
	
	public void BuyBlacksmithSkill(){
		playerCurrency = playerCurrency - GetBlacksmithSkillCost();
		playerLevelBlacksmithSkill = playerLevelBlacksmithSkill + 1;
	}

	public void BuyPrestige(){
		classGameFile.Prestige();
	}

	public void BuyMiner(){
		playerCurrency = playerCurrency - GetMinerCost();
		playerMinerCount = playerMinerCount + 1;
		// Also counts toward the hired-miner statistic shown on the profile screen.
		classGame.minersHired = classGame.minersHired + 1;
		
		Vector3 minerPos = SpawnInCircle (new Vector3(0f, 0f, 2f), 0.6f);
		
		// SpawnInCircle works in x/y, so its y is used here as a z offset around the mineral at
		// (0,0,2). The miner is then turned to face that point.
		GameObject objMinerTemp =  Instantiate(objMiner, new Vector3(minerPos.x, 0, minerPos.y + 2f), Quaternion.identity) as GameObject;
		objMinerTemp.transform.LookAt(new Vector3(0, 0, 2));
	}

	public void BuyMinerDamageSchool(){
		playerCurrency = playerCurrency - GetMinerDamageSchoolCost();
		minerLevelDamageMax = minerLevelDamageMax + 1;
	}

	public void BuyMinerSpeedSchool(){
		playerCurrency = playerCurrency - GetMinerSpeedSchoolCost();
		minerLevelSpeedMax = minerLevelSpeedMax + 1;
	}
	
	public float GetLeadershipCost(){
		return SpecialFunctions.CalculateGrow(12, playerLevelLeadership, 1.5f);
	}
	
	public float GetProspectCost(){
		return SpecialFunctions.CalculateGrow(10, playerLevelProspect, 1.5f);
	}
	
	public float GetBlacksmithLevelCost(){
		return SpecialFunctions.CalculateGrow(12, playerLevelBlacksmith, 2f);
	}
	
	public float GetBlacksmithSkillCost(){
		return SpecialFunctions.CalculateGrow(10, playerLevelBlacksmithSkill, 1.8f);
	}
	
	public float GetMinerCost(){
		// Floored base × (1 + (100 − statWorkforce) × 0.1). Workforce 100 leaves the base
		// unchanged; workforce 90 doubles it.
		return Mathf.Floor(SpecialFunctions.CalculateGrow(5, playerMinerCount, 4f) + SpecialFunctions.CalculateGrow(5, playerMinerCount, 4f) * (100f - classGame.statWorkforce) * 0.1f);
	}

	public float GetMinerDamageSchoolCost(){
		// The damage school uses CalculateFixed, unlike every other cost here.
		return SpecialFunctions.CalculateFixed(2, minerLevelDamageMax, 1.8f);
	}

	public float GetMinerSpeedSchoolCost(){
		return SpecialFunctions.CalculateGrow(10, minerLevelSpeedMax, 2f);
	}
}
