using System.Reflection;
using UnityEngine;

/// <summary>
/// Level 0, built in code as the Unity scene would hold it: the main camera with the game's
/// scripts, the break debris, a digging figure in the background, and the prefabs they make.
/// Art and sounds are blank named placeholders.
/// </summary>
public static class Scene
{
	public static void Build()
	{
		GUISkin skin = new GUISkin("skinMain");

		// Prefabs
		GameObject notification = Engine.Prefab("Notification");
		notification.AddComponent<Notification>();

		GameObject mineral = MineralPrefab("Mineral", notification, skin);
		GameObject nanocrystalline = MineralPrefab("Nanocrystalline", notification, skin);
		GameObject nanoCase = Engine.Prefab("NanoCase", "Mineral");
		nanoCase.AddComponent<Renderer>();

		GameObject miner = Engine.Prefab("Miner", "Miner");
		AnimationClip swing = Clip(miner, "Miner", 1f, true);
		swing.AddEvent(new AnimationEvent { time = 0.5f, functionName = "ApplyDamage" });
		miner.AddComponent<AudioSource>().clip = new AudioClip("minerPickaxe");
		Miner classMiner = miner.AddComponent<Miner>();
		classMiner.guiSkin = skin;
		classMiner.debuffSpeed = new Texture2D("debuffSpeed");
		classMiner.debuffDamage = new Texture2D("debuffDamage");
		classMiner.buffAdrenaline = new Texture2D("buffAdrenaline");

		GameObject player = Engine.Prefab("Player", "Player");
		Player classPlayer = player.AddComponent<Player>();
		classPlayer.objMiner = miner;
		classPlayer.objMineral = mineral;
		classPlayer.objNanocrystalline = nanocrystalline;
		classPlayer.objNanoCase = nanoCase;

		GameObject cursor = Engine.Prefab("Cursor", "Cursor");
		Clip(cursor, "Mining", 0.5f, false);
		cursor.animation.playAutomatically = false;

		GameObject mineralCamera = Engine.Prefab("MineralCamera");
		Camera cameraUI = mineralCamera.AddComponent<Camera>();
		// Each icon shares the material of its rock's prefab, so it shows the rock on screen.
		foreach (GameObject rock in new[] { mineral, nanocrystalline })
		{
			GameObject child = Engine.Prefab(rock == mineral ? "Mineral" : "NanoCrystal");
			child.transform.parent = mineralCamera.transform;
			child.AddComponent<Renderer>().sharedMaterial = rock.renderer.sharedMaterial;
			child.AddComponent<RenderMineral>().CameraUI = cameraUI;
		}

		GameObject collapse = EventPrefab("CollapseParticles", "caveIn");
		GameObject rockDust = EventPrefab("RockDustParticles", "gasLeak");
		GameObject warning = EventPrefab("CollapseParticlesWarning", "rocksFalling");
		warning.AddComponent<TimedObjectDestructor>().timeOut = 3f;

		// Scene
		GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
		main.AddComponent<Camera>();
		main.AddComponent<AudioListener>();
		main.AddComponent<AudioSource>();
		Clip(main, "CameraSpazz", 5f, true);
		main.animation.playAutomatically = false;

		Game game = main.AddComponent<Game>();
		game.objPlayer = player;
		game.objMineral = mineral;
		game.objMineralCamera = mineralCamera;
		game.NanoCase = nanoCase;
		game.Nanocrystalline = nanocrystalline;
		game.objCursor = cursor;
		game.CollapseParticles = collapse;
		game.RockDustParticles = rockDust;
		game.CollapseParticlesWarning = warning;
		game.hitPickaxe = new[] { new AudioClip("pickaxeHit") };
		game.failPickaxe = new AudioClip("pickaxeFail");

		GameFile gameFile = main.AddComponent<GameFile>();
		gameFile.guiSkin = skin;
		gameFile.objMiner = miner;

		GeneralUI generalUI = main.AddComponent<GeneralUI>();
		generalUI.skinMain = skin;
		generalUI.fieldMining = new Texture2D("fieldMining");

		main.AddComponent<OptionsUI>();

		MinerOnBreak minerOnBreak = main.AddComponent<MinerOnBreak>();
		minerOnBreak.minerSittingOnGround = Figure("minerSittingOnGround");
		minerOnBreak.minerSittingOnBox = Figure("minerSittingOnBox");
		minerOnBreak.minerLayingBack = Figure("minerLayingBack");
		minerOnBreak.minerHoldingTorch = Figure("minerHoldingTorch");

		main.AddComponent<MinerUI>();
		main.AddComponent<ShopUI>();

		BlacksmithUI blacksmithUI = main.AddComponent<BlacksmithUI>();
		blacksmithUI.Teir1Craft = new Texture2D("Teir1Craft");
		blacksmithUI.Teir2Craft = new Texture2D("Teir2Craft");
		blacksmithUI.Teir3Craft = new Texture2D("Teir3Craft");
		blacksmithUI.Teir4Craft = new Texture2D("Teir4Craft");
		blacksmithUI.Teir5Craft = new Texture2D("Teir5Craft");

		main.AddComponent<ProfileUI>();
		main.AddComponent<HelpFile>();
		main.AddComponent<AchievementController>().objNotification = notification;
		main.AddComponent<AdController>();

		GameObject mineralBreak = new GameObject("objMineralBreak");
		mineralBreak.AddComponent<ParticleSystem>();
		mineralBreak.AddComponent<Renderer>();
		mineralBreak.AddComponent<MineralBreak>();

		GameObject nanocrystallineBreak = new GameObject("objNanocrystallineBreak");
		nanocrystallineBreak.AddComponent<ParticleSystem>();
		nanocrystallineBreak.AddComponent<Renderer>();

		GameObject digger = new GameObject("Digger");
		Clip(digger, "dig", 1f, true);
		digger.AddComponent<AnimationSpeed>();
	}

	static AnimationClip Clip(GameObject obj, string name, float length, bool loop)
	{
		Animation animation = obj.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip(name) { length = length, loop = loop };
		animation.AddClip(clip, name);
		animation.clip = clip;
		return clip;
	}

	static GameObject MineralPrefab(string name, GameObject notification, GUISkin skin)
	{
		GameObject prefab = Engine.Prefab(name, "Mineral");
		prefab.AddComponent<Renderer>();
		Mineral mineral = prefab.AddComponent<Mineral>();
		mineral.Notification = notification;
		mineral.mainSkin = skin;
		foreach (FieldInfo field in typeof(Mineral).GetFields())
		{
			if (field.FieldType == typeof(Texture)) { field.SetValue(mineral, new Texture(field.Name)); }
		}
		return prefab;
	}

	static GameObject EventPrefab(string name, string sound)
	{
		GameObject prefab = Engine.Prefab(name, "RandomEvent");
		prefab.AddComponent<ParticleSystem>();
		AudioSource audio = prefab.AddComponent<AudioSource>();
		audio.clip = new AudioClip(sound);
		audio.playOnAwake = true;
		return prefab;
	}

	static GameObject Figure(string name)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.AddComponent<Renderer>();
		return prefab;
	}
}
