// The engine's host part, for this machine: the game's scenes and prefabs built in code from the
// project's own classes, as the engine would load them. No art; values are placeholders.
using System.Reflection;
using Animations;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.layers[8] = "Player";
		Engine.scenes["menu"] = Menu;
		Engine.scenes["cut_scene"] = CutScene;
		Engine.scenes["game_scene"] = Game;
		Engine.scenes["EndScene"] = End;
		Engine.scenes["anim_test"] = AnimTestPanel;
	}

	private static void Menu()
	{
		Make("GameStateCleaner").AddComponent<GameStateCleaner>();
		LevelSwitcher switcher = Make("LevelSwitcher").AddComponent<LevelSwitcher>();
		switcher.sceneName = "cut_scene";
		switcher.IsAutoLoad = true;
		switcher.time = 10;
		Label("Play", switcher.gameObject, "Play").gameObject.AddComponent<UIButton>().onClick = switcher.ChangeScene;
		Label("Exit", switcher.gameObject, "Exit").gameObject.AddComponent<UIButton>().onClick = switcher.ExitApplication;
	}

	private static void CutScene()
	{
		GameObject camera = Make("Camera");
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		CutSceneManager manager = Make("CutSceneManager").AddComponent<CutSceneManager>();
		manager.p1 = Particles("Fire1", manager.gameObject, -2);
		manager.p2 = Particles("Fire2", manager.gameObject, 0);
		manager.p3 = Particles("Fire3", manager.gameObject, 2);
		GameObject shake = Make("CameraShake", manager.gameObject);
		CameraShake shakeScript = shake.AddComponent<CameraShake>();
		for (int n = 0; n < 2; n++)
		{
			manager.normalPeople.Add(Sprite("People" + n, manager.gameObject, n * 2 - 1, -1));
			SpriteRenderer scary = Sprite("ScaryPeople" + n, shake, n * 2 - 1, -1);
			scary.enabled = false;
			manager.scarryPeople.Add(scary);
			shakeScript.scarryPeople.Add(scary);
			shakeScript.chicken.Add(Sprite("Chicken" + n, shake, n * 2 - 1, -1));
			shakeScript.chicken[n].enabled = false;
		}
		shake.SetActive(false);
		manager.CameraShake = shake;
		Sprite("Fader", null, 0, 0).gameObject.AddComponent<SpriteFader>();
	}

	private static void Game()
	{
		GameObject root = Make("SceneManager");
		root.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-4, -3), new Vector2(4, -3), new Vector2(4, 2), new Vector2(-4, 2) };
		SceneManager manager = root.AddComponent<SceneManager>();
		manager.chickenCount = 6;
		manager.chickenParent = Make("Chickens", root).transform;
		manager.roundEndText = Label("RoundEnd", root, "ROUND END: press a button").gameObject;
		manager.roundEndText.SetActive(false);
		manager.timeText = Label("Time", root, "").gameObject;
		manager.powerText = Label("Power", root, "").gameObject;
		manager.chickenPrefab = Chicken("Chicken", false);
		manager.playerChickenPrefab = Chicken("PlayerChicken", true);
		manager.playerMetalPrefab = Metal();

		CageSpawner cages = Make("CageSpawner").AddComponent<CageSpawner>();
		cages.cagePrefab = Engine.Prefab(Make("Cage"));
		cages.cagePrefab.AddComponent<BoxCollider2D>();
		cages.cagePrefab.AddComponent<SpriteRenderer>();
		cages.cagePrefab.AddComponent<AudioSource>();
		cages.cagePrefab.AddComponent<Cage>().chickenPrefab = manager.chickenPrefab;
		cages.cageChickenParent = manager.chickenParent.gameObject;
		cages.minSpawnTime = 10;
		cages.maxSpawnTime = 20;

		FoodSpawner food = Make("FoodSpawner").AddComponent<FoodSpawner>();
		food.foodPrefab = Make("Food");
		food.foodPrefab.tag = "Food";
		food.foodPrefab.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		food.foodPrefab.AddComponent<SpriteRenderer>();
		GameObject count = Make("Count", food.foodPrefab, 0, 0.5f);
		count.AddComponent<MeshRenderer>();
		count.AddComponent<LayerProperties>().sortingLayerName = "Front";
		food.foodPrefab.AddComponent<Food>().countText = count.AddComponent<TextMesh>();
		count.SetActive(false);
		Engine.Prefab(food.foodPrefab);
		food.minSpawnTime = 5;
		food.maxSpawnTime = 15;

		GameObject score = Make("Score");
		score.AddComponent<Score>();
		UI_Score display = score.AddComponent<UI_Score>();
		display.metalScore = Label("MetalScore", score, "");
		display.chickenScore = Label("ChickenScore", score, "");
	}

	private static void End()
	{
		Menu_Score menu = Make("Menu_Score").AddComponent<Menu_Score>();
		GameObject g = menu.gameObject;
		menu.msgLabel = Label("Message", g, "ROUND OVER");
		menu.score = Label("Score", g, "");
		menu.metal1Time = Label("Metal1Time", g, "");
		menu.metal2Time = Label("Metal2Time", g, "");
		menu.replayImage = Make("Replay", g).AddComponent<Image>();
		menu.nextImage = Make("Next", g).AddComponent<Image>();
		menu.nextText = Label("NextText", g, "press a button for the next round");
	}

	private static void AnimTestPanel()
	{
		AnimTest panel = Make("AnimTest").AddComponent<AnimTest>();
		SetPrivate(panel, "chicken", BuildChickenView(Make("Chicken", null, -2)));
		SetPrivate(panel, "metal", BuildMetalView(Make("Metal", null, 2)));
	}

	private static GameObject Chicken(string name, bool isPlayer)
	{
		GameObject root = Make(name);
		root.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		root.AddComponent<Character>().isPlayer = isPlayer;
		ChickenView view = BuildChickenView(root);
		if (isPlayer)
		{
			root.layer = LayerMask.NameToLayer("Player");
			ChickenControlls controls = root.AddComponent<ChickenControlls>();
			controls.controllData = Controls("Chicken");
			controls.movementSpeed = 2;
			controls.feetPoint = Make("Feet", root, 0, -0.25f).transform;
			controls.hitRange = 1.5f;
			controls.hitMask = 1;
			controls.chickenFire = Particles("ChickenFire", view.gameObject, 0);
		}
		else
		{
			ChickenAI ai = root.AddComponent<ChickenAI>();
			ai.dieSound = root.AddComponent<AudioSource>();
			ai.kfcPrefab = Engine.Prefab(Sprite("KFC", null, 0, 0).gameObject);
		}
		return Engine.Prefab(root);
	}

	private static GameObject Metal()
	{
		GameObject root = Make("Metal");
		root.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1);
		root.AddComponent<AudioSource>();
		MetalControlls controls = root.AddComponent<MetalControlls>();
		controls.controllData = Controls("Metal");
		controls.movementSpeed = 3;
		controls.feetPoint = Make("Feet", root, 0, -0.5f).transform;
		controls.attackSound = new AudioClip { name = "attack" };
		controls.powerupSound = new AudioClip { name = "powerup" };
		BuildMetalView(root);
		GameObject hitbox = Make("WeaponHitbox", root, 0.7f, 0);
		hitbox.AddComponent<WeaponHitbox>();
		hitbox.AddComponent<BoxCollider2D>().isTrigger = true;
		return Engine.Prefab(root);
	}

	private static ChickenView BuildChickenView(GameObject parent)
	{
		ChickenView view = Make("View", parent).AddComponent<ChickenView>();
		GameObject body = Sprite("Body", view.gameObject, 0, 0).gameObject;
		Animator animator = body.AddComponent<Animator>();
		animator.AddClip("IDLE", 0);
		animator.AddClip("WALK", 0);
		animator.AddClip("EAT", 0);
		SetPrivate(view, "chicken", body);
		SetPrivate(view, "death", Sprite("Death", view.gameObject, 0, 0).gameObject);
		return view;
	}

	private static MetalView BuildMetalView(GameObject parent)
	{
		MetalView view = Make("View", parent).AddComponent<MetalView>();
		GameObject body = Sprite("Body", view.gameObject, 0, 0).gameObject;
		view.metal = body.AddComponent<MetalAnimation>();
		view.metal.audioSource = body.AddComponent<AudioSource>();
		SetPrivate(view.metal, "fire", Particles("Fire", view.gameObject, 0.6f));
		Animator animator = body.AddComponent<Animator>();
		animator.AddClip("IDLE", 0);
		animator.AddClip("WALK", 0);
		animator.AddClip("ATTACK", 0.5f, ("OnAttackStart", 0.2f), ("OnAttackEnd", 0.5f));
		animator.AddClip("POWER", 2, ("StartFire", 0.2f), ("StopChickenFire", 1.5f), ("OnPowerEnd", 2));
		return view;
	}

	private static ControllData Controls(string player)
	{
		return new ControllData
		{
			MoveHorizontal = "Horizontal_" + player,
			MoveVertical = "Vertical_" + player,
			Attack = "Attack_" + player,
			Action = "Action_" + player
		};
	}

	private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	private static SpriteRenderer Sprite(string name, GameObject parent, float x, float y)
	{
		return Make(name, parent, x, y).AddComponent<SpriteRenderer>();
	}

	private static ParticleSystem Particles(string name, GameObject parent, float x)
	{
		GameObject g = Make(name, parent, x);
		g.AddComponent<Renderer>();
		return g.AddComponent<ParticleSystem>();
	}

	private static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Sets a private serialized field, as the engine does when it loads a scene.
	/// </summary>
	private static void SetPrivate(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
