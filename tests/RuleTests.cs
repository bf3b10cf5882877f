/*
 * Checks the single rules behind the jobs, each with little setup: the attack's power bonus, the
 * playfield edge, cage readiness, the intro's input delay, the match end at five points, spawner
 * waiting and the intro's event wiring. Frames count at 30 a second, as in JobTests.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// One living chicken gives 10 and three give 36; a chicken already dead in the hitbox adds
	/// nothing, so one living and one dead still give 10.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 10f)]
	[InlineData(3, 0, 36f)]
	[InlineData(1, 1, 10f)]
	public void Attack_PowerBonusGrowsWithKillsAndDeadChickensAddNone(int living, int dead, float power)
	{
		StartGame();
		Place(hunter, 2, 0);
		for (int n = 0; n < living + dead; n++)
		{
			// Chickens stand 0.2 apart at x 2.7, inside the hitbox of a hunter at x 2.
			Place(chickens[n], 2.7f, -0.3f + n * 0.2f);
			if (n >= living)
			{
				chickens[n].OnAttack();
			}
		}
		Run(1);
		Run(1, "Attack_Metal");
		Run(8);
		Assert.Equal(power, hunter.power, 3);
		Assert.All(chickens.GetRange(0, living), c => Assert.False(c.isAlive));
	}

	[Fact]
	public void Movement_StopsWhereTheFeetWouldLeaveThePlayfield()
	{
		StartGame();
		Place(hunter, 3.8f, -2.3f);
		Run(30, "Horizontal_Metal", "-Vertical_Metal");
		Vector2 stopped = hunter.transform.position;
		// Once stopped at the edge the hunter stays put for 5 frames, feet still in the playfield,
		// yet keeps the WALK clip.
		Run(5, "Horizontal_Metal", "-Vertical_Metal");
		Assert.Equal(stopped, (Vector2)hunter.transform.position);
		Assert.True(stopped.x > 3.8f && SceneManager.sceneCollider.OverlapPoint(hunter.feetPoint.position));
		Assert.Equal("WALK", Clip(hunter));
	}

	[Fact]
	public void Cage_OpensOnlyAfterLanding()
	{
		StartGame();
		Cage cage = LandedCage(0, 0);
		// A toReady of 0.5 is 15 frames: hits on frame 2 open nothing, while one after frame 17
		// frees five chickens.
		cage.toReady = 0.5f;
		Run(1);
		cage.OnAttack();
		cage.OnAction();
		Run(1);
		Assert.True(cage);
		Assert.Equal(chickens.Count, All<ChickenAI>().Count);
		Run(15);
		cage.OnAttack();
		Run(1);
		Assert.True(cage == null);
		Assert.Equal(chickens.Count + 5, All<ChickenAI>().Count);
	}

	[Fact]
	public void Intro_IgnoresButtonsForItsFirstTwoSeconds()
	{
		Engine.Load("cut_scene");
		Run(30);
		// Attack_Metal at frame 31 is ignored; Action_Chicken at frame 63, past two seconds, skips
		// to the game.
		Press("Attack_Metal");
		Assert.Equal("cut_scene", Engine.scene);
		Run(30);
		Run(1, "Action_Chicken");
		Assert.Equal("game_scene", Engine.scene);
	}

	/// <summary>
	/// Each case brings a score to five: equal times give the point to metal1, and metal2's 9 beats
	/// 10. The winner is named, both scores return to 0 and only replay shows.
	/// </summary>
	[Theory]
	[InlineData(4, 3, 10f, 10f, "Metal 1  WON!")]
	[InlineData(3, 4, 10f, 9f, "METAL 2  WON!")]
	public void ScoreScreen_AtFiveNamesTheWinnerResetsTheScoreAndShowsReplay(int metal1, int metal2, float time1, float time2, string message)
	{
		PlayerPrefs.SetInt("metal1Score", metal1);
		PlayerPrefs.SetInt("metal2Score", metal2);
		PlayerPrefs.SetFloat("metalTime1", time1);
		PlayerPrefs.SetFloat("metalTime2", time2);
		Engine.Load("EndScene");
		Run(1);
		Menu_Score menu = Find<Menu_Score>();
		Assert.Equal(message, menu.msgLabel.text);
		Assert.Equal(0, PlayerPrefs.GetInt("metal1Score") + PlayerPrefs.GetInt("metal2Score"));
		Assert.True(menu.replayImage.enabled);
		Assert.False(menu.nextImage.enabled || menu.nextText.enabled);
	}

	[Fact]
	public void Spawners_WaitWhileASpawnedCageIsThereAndStartAgainWithTheScene()
	{
		Engine.Load("game_scene");
		Find<CageSpawner>().minSpawnTime = 1;
		Find<FoodSpawner>().minSpawnTime = 2;
		// A cage is there by frame 40 and food, due after 2 seconds, stays away while it lives;
		// once the cage is hit, food comes within 40 frames, and a reloaded scene spawns again.
		Run(40);
		Cage cage = Find<Cage>();
		Run(150);
		Assert.Null(Find<Food>());
		cage.OnAttack();
		Run(40);
		Assert.NotNull(Find<Food>());

		Engine.Load("game_scene");
		Find<FoodSpawner>().minSpawnTime = 1;
		Run(40);
		Assert.NotNull(Find<Food>());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Food_HitOrEatenLetsSpawningGoOnAndSendsItsChickenBackToSleep(bool eaten)
	{
		Engine.Load("game_scene");
		Find<FoodSpawner>().minSpawnTime = 0;
		Run(1);
		Food food = Find<Food>();
		ChickenAI chicken = All<ChickenAI>()[0];
		chicken.foodEatChance = 1;
		Run(1);
		Assert.Equal(ChickenAI.States.FollowingFood, chicken.state);
		// While the food lives Spawner.isReady is false; one attack or three actions end it.
		Assert.False(Spawner.isReady);
		for (int n = 0; n < (eaten ? 3 : 1); n++)
		{
			if (eaten)
			{
				food.OnAction();
			}
			else
			{
				food.OnAttack();
			}
		}
		Run(1);
		Assert.True(food == null);
		Assert.True(Spawner.isReady);
		Assert.NotEqual(ChickenAI.States.FollowingFood, chicken.state);
	}

	[Fact]
	public void Intro_CulminatesOnceAndTheFaderFlashesThenFadesOut()
	{
		Engine.Load("cut_scene");
		int culminations = 0;
		CameraShake.OnCulmination += () => culminations++;
		SpriteRenderer fader = Find<SpriteFader>().GetComponent<SpriteRenderer>();
		// The fader is above half alpha at frame 200 and gone by 300; after leaving the scene no
		// SpriteFader stays subscribed to the static OnCulmination.
		Run(200);
		Assert.True(fader.color.a > 0.5f);
		Run(100);
		Assert.Equal(1, culminations);
		Assert.True(fader.color.a <= 0);
		Engine.Load("menu");
		Assert.DoesNotContain(CameraShake.OnCulmination.GetInvocationList(), d => d.Target is SpriteFader);
	}
}
