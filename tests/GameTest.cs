using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes frame by frame, as the host does, from a fresh start of the game.
/// </summary>
public abstract class GameTest
{
	protected MetalControlls hunter;
	protected Character player;
	protected List<Character> chickens;

	protected GameTest()
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Character.OnCharacterDie = null;
		CameraShake.OnCulmination = null;
		Spawner.isReady = true;
	}

	protected static void Run(int frames, params string[] tokens)
	{
		for (int n = 0; n < frames; n++)
		{
			Host.Frame(tokens);
		}
	}

	/// <summary>
	/// Holds a button for a frame and lets it go in the next.
	/// </summary>
	protected static void Press(string button)
	{
		Run(1, button);
		Run(1);
	}

	protected static List<T> All<T>()
	{
		return Engine.Roots().SelectMany(g => g.GetComponentsInChildren<T>()).ToList();
	}

	protected static T Find<T>()
	{
		return All<T>().FirstOrDefault();
	}

	protected static GameObject Spawn(GameObject prefab, float x, float y)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector2(x, y), Quaternion.identity);
	}

	protected static void Place(Component c, float x, float y)
	{
		c.transform.position = new Vector2(x, y);
	}

	protected static bool InPlayfield(Component c)
	{
		return SceneManager.sceneCollider.OverlapPoint(c.transform.position);
	}

	protected static string Clip(Component c)
	{
		return c.GetComponentInChildren<Animator>().clip;
	}

	/// <summary>
	/// Opens game_scene and runs its first frame, which builds round 1; the computer's chickens are
	/// moved to the left edge, out of the way.
	/// </summary>
	protected void StartGame()
	{
		Engine.Load("game_scene");
		Run(1);
		hunter = Find<MetalControlls>();
		player = All<Character>().Single(c => c.isPlayer);
		chickens = All<Character>().Where(c => !c.isPlayer).ToList();
		for (int n = 0; n < chickens.Count; n++)
		{
			Place(chickens[n], -3.5f, -2.5f + n * 0.7f);
		}
	}

	protected Cage LandedCage(float x, float y)
	{
		CageSpawner spawner = Find<CageSpawner>();
		Cage cage = Spawn(spawner.cagePrefab, x, y).GetComponent<Cage>();
		cage.chickenParent = spawner.cageChickenParent;
		return cage;
	}

	protected Food Food(float x, float y)
	{
		return Spawn(Find<FoodSpawner>().foodPrefab, x, y).GetComponent<Food>();
	}
}
