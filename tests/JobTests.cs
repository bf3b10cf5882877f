/*
 * Drives each scene of the game through Host.Frame one frame at a time and checks what a player
 * would see: scene names, PlayerPrefs keys, animation clips, HUD texts, positions and which
 * objects are still alive. Frame counts assume 30 frames a second, as the cage test's fallSpeed /
 * 30 step shows, so Run(30) is one second of game time. A button token with a leading minus drives
 * that axis the other way, and click: tokens press UI buttons by name. Destroyed objects are
 * checked with == null or the bool conversion, which treat an object marked destroyed as null.
 */
using System;
using System.IO;
using System.Linq;
using Animations;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each of the game's jobs, from its start.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void Menu_ResetsTheScoreOpensTheIntroOnPlayOrByItselfAndExitQuits()
	{
		// A stored 3 must read 0 after the menu's first frame, so opening the menu clears
		// metal1Score.
		PlayerPrefs.SetInt("metal1Score", 3);
		Engine.Load("menu");
		Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("metal1Score"));
		Run(1, "click:Play");
		Assert.Equal("cut_scene", Engine.scene);

		Engine.Load("menu");
		Run(1, "click:Exit");
		Assert.True(Engine.quit);

		// Left alone, the menu stays for 295 frames and opens the intro within 10 more, about ten
		// seconds.
		Engine.Load("menu");
		Run(295);
		Assert.Equal("menu", Engine.scene);
		Run(10);
		Assert.Equal("cut_scene", Engine.scene);
	}

	[Fact]
	public void Intro_IgnitesAfterItsDelayCulminatesAndOpensTheGame()
	{
		Engine.Load("cut_scene");
		CutSceneManager intro = Find<CutSceneManager>();
		// The fires are still off at frame 85 and all three play by frame 95, a delay of about
		// three seconds.
		Run(85);
		Assert.False(intro.p1.isPlaying);
		Run(10);
		Assert.True(intro.p1.isPlaying && intro.p2.isPlaying && intro.p3.isPlaying);
		Assert.True(intro.scarryPeople.All(s => s.enabled) && intro.normalPeople.All(s => !s.enabled));
		Run(30);
		Assert.NotEqual(0, Camera.main.transform.position.x);

		// By frame 215 the intro has culminated: chickens on, scary people off and the camera back
		// at the origin.
		Run(90);
		CameraShake shake = intro.CameraShake.GetComponent<CameraShake>();
		Assert.True(shake.chicken.All(c => c.enabled) && shake.scarryPeople.All(s => !s.enabled));
		Assert.Equal(new Vector2(0, 0), (Vector2)Camera.main.transform.position);
		Run(180);
		Assert.Equal("game_scene", Engine.scene);
	}

	[Fact]
	public void RoundSetup_PlacesChickensThePlayerAndTheHunterInThePlayfield()
	{
		Engine.Load("game_scene");
		Run(1);
		hunter = Find<MetalControlls>();
		ChickenControlls controls = Find<ChickenControlls>();
		// Every chicken plus the player is a Character and the hunter is not, hence chickenCount +
		// 1.
		Assert.Equal(Find<SceneManager>().chickenCount + 1, All<Character>().Count);
		Assert.Single(All<Character>(), c => c.isPlayer);
		Assert.All(All<Character>(), c => Assert.True(InPlayfield(c)));
		Assert.True(InPlayfield(hunter));
		Assert.Equal("Horizontal_Chicken", controls.controllData.MoveHorizontal);
		Assert.Equal("Horizontal_Metal", hunter.controllData.MoveHorizontal);
		Assert.Same(controls.chickenFire, hunter.GetComponentInChildren<MetalView>().metal.chickenFire);
	}

	[Fact]
	public void Movement_AxesMoveTurnAndAnimateThePlayers()
	{
		StartGame();
		Place(player, 0, 0);
		Place(hunter, 2, -1);
		// In 15 frames the player moves 1 right and the hunter, on the negated axis, 1.5 left;
		// both end with a negative x scale.
		Run(15, "Horizontal_Chicken", "-Horizontal_Metal");
		Assert.Equal(1f, player.transform.position.x, 2);
		Assert.Equal(0.5f, hunter.transform.position.x, 2);
		Assert.True(player.transform.localScale.x < 0);
		Assert.True(hunter.transform.localScale.x < 0);
		Assert.Equal("WALK", Clip(player));
		Assert.Equal("WALK", Clip(hunter));
		Assert.Equal(1.2f, hunter.GetComponentInChildren<Animator>().speed, 3);
		Run(1);
		Assert.Equal("IDLE", Clip(player));
		Assert.Equal("IDLE", Clip(hunter));
	}

	[Fact]
	public void Attack_HitsWhatIsInTheHitboxWithThePlayerLastAndBlocksInput()
	{
		StartGame();
		Place(hunter, 2, 0);
		Place(chickens[0], 2.7f, 0.2f);
		Place(chickens[1], 2.7f, -0.2f);
		Place(player, 2.6f, 0);
		Run(1);
		Run(1, "Attack_Metal");
		// The hunter stays at x 2 during the attack even though its axis is held.
		Run(3, "-Horizontal_Metal");
		Assert.Equal(2f, hunter.transform.position.x);
		Run(5);
		// Both chickens and the player at x 2.7 die while the far chickens live; RuleTests gives
		// the bonus as 10 for one chicken and 36 for three.
		Assert.False(chickens[0].isAlive || chickens[1].isAlive || player.isAlive);
		Assert.True(chickens.Skip(2).All(c => c.isAlive));
		Assert.Equal(22f, hunter.power, 3);
	}

	[Fact]
	public void Power_AtHundredCostsHundredAndPlaysPowerWithBothFires()
	{
		StartGame();
		ParticleSystem fire = hunter.GetComponentInChildren<ParticleSystem>();
		ParticleSystem chickenFire = player.GetComponent<ChickenControlls>().chickenFire;
		hunter.power = 99;
		// At 99 power the button does nothing; at 120 the move takes 100 and leaves 20.
		Press("Action_Metal");
		Assert.Equal(99f, hunter.power);
		Assert.Equal("IDLE", Clip(hunter));

		hunter.power = 120;
		Press("Action_Metal");
		Assert.Equal(20f, hunter.power, 3);
		Assert.Equal("POWER", Clip(hunter));
		// Both fires play 7 frames in; the player's stops by frame 47 and the hunter's by 67, when
		// the clip is IDLE again.
		Run(7);
		Assert.True(fire.isPlaying && chickenFire.isPlaying);
		Run(40);
		Assert.False(chickenFire.isPlaying);
		Run(20);
		Assert.False(fire.isPlaying);
		Assert.Equal("IDLE", Clip(hunter));
	}

	[Fact]
	public void ChickenAction_OpensLandedCagesAndPecksFoodAlongItsRay()
	{
		StartGame();
		Place(player, 0, 0);
		// Food at -0.6 and a landed cage at -1.2 lie on one line left of the player, so one press
		// reaches both.
		Food food = Food(-0.6f, 0);
		Cage cage = LandedCage(-1.2f, 0);
		Run(1);
		Press("Action_Chicken");
		Assert.True(cage == null);
		Assert.Equal(chickens.Count + 5, All<ChickenAI>().Count);
		// The food takes three pecks: its count reads 2 after the first and it is gone after the
		// third.
		Assert.Equal("2", food.countText.text);
		Assert.True(food.countText.gameObject.activeSelf);
		Assert.Equal("EAT", Clip(player));
		Press("Action_Chicken");
		Assert.True(food);
		Press("Action_Chicken");
		Assert.True(food == null);

		// Walking right for 3 frames turns the player, so the ray now reaches food placed 0.6 to
		// the right.
		Run(3, "Horizontal_Chicken");
		Food right = Food(player.transform.position.x + 0.6f, 0);
		Run(1);
		Press("Action_Chicken");
		Assert.Equal("2", right.countText.text);
	}

	[Fact]
	public void ChickenAI_WalksInThePlayfieldGoesToFoodAndStopsWhenKilled()
	{
		StartGame();
		ChickenAI walker = chickens[0].GetComponent<ChickenAI>();
		ChickenAI eater = chickens[1].GetComponent<ChickenAI>();
		chickens.ForEach(c => c.GetComponent<ChickenAI>().foodEatChance = 0);
		eater.foodEatChance = 1;
		// Only the eater may go for food; a ttl of 3 seconds ends it within the 100 frames, so
		// Eating must end too.
		Food(-2.5f, -1.8f).ttl = 3;
		Vector2 start = walker.transform.position;
		Run(60);
		Assert.NotEqual(start, (Vector2)walker.transform.position);
		Assert.True(InPlayfield(walker));
		Assert.Equal(ChickenAI.States.Eating, eater.state);
		Assert.Equal("EAT", Clip(eater));
		Run(40);
		Assert.NotEqual(ChickenAI.States.Eating, eater.state);

		chickens[0].OnAttack();
		Assert.True(walker.dieSound.isPlaying);
		Assert.False(walker.enabled);
	}

	[Fact]
	public void Death_ShowsTheDeathSpriteAndIsReportedOnceWithWhetherItWasThePlayer()
	{
		StartGame();
		System.Collections.Generic.List<bool> reports = new System.Collections.Generic.List<bool>();
		Character.OnCharacterDie += reports.Add;
		// A second attack on a dead chicken reports nothing; the bool tells whether the dead one
		// was the player.
		chickens[0].OnAttack();
		chickens[0].OnAttack();
		player.OnAttack();
		Assert.Equal(new[] { false, true }, reports);
		Assert.Equal(new[] { "Death" }, chickens[0].GetComponentsInChildren<SpriteRenderer>().Select(s => s.gameObject.name));
	}

	[Fact]
	public void Cages_FallOntoThePlayfieldSoundOnLandingAndGoAfterToFree()
	{
		StartGame();
		// With food off, no cage exists after 290 frames and one appears above y 3.5 within 15
		// more.
		Find<FoodSpawner>().enabled = false;
		Run(290);
		Assert.Null(Find<Cage>());
		Run(15);
		Cage cage = Find<Cage>();
		Assert.True(cage.transform.position.y > 3.5f);
		Assert.False(cage.GetComponent<AudioSource>().isPlaying);
		Run(45);
		Assert.True(cage.GetComponent<AudioSource>().isPlaying);
		Vector3 oneFrameFall = new Vector3(0, cage.fallSpeed / 30);
		// The landed cage may sit one frame's fall, fallSpeed / 30, past the playfield edge.
		Assert.True(InPlayfield(cage) || SceneManager.sceneCollider.OverlapPoint(cage.transform.position - oneFrameFall));
		Run(420);
		Assert.True(cage == null);
	}

	[Fact]
	public void Food_SpawnsAfterItsTimeAndExpiresAfterTtlTellingItsListeners()
	{
		StartGame();
		// With cages off, food appears between frames 141 and 161 and expires within 300 more.
		Find<CageSpawner>().enabled = false;
		Run(140);
		Assert.Null(Find<Food>());
		Run(20);
		Food food = Find<Food>();
		Assert.True(InPlayfield(food));
		bool told = false;
		food.OnFoodDestroy += () => told = true;
		Run(300);
		Assert.True(food == null);
		Assert.True(told);
	}

	[Fact]
	public void RoundFlow_TheHudShowsTimeAndPowerAndThePlayersDeathEndsTheRound()
	{
		StartGame();
		SceneManager manager = Find<SceneManager>();
		// The player, placed higher, gets a lower sorting index than the hunter; a dead chicken's
		// index is -1.
		Place(player, 3, 1.5f);
		Place(hunter, 3, -2);
		chickens[0].OnAttack();
		hunter.power = 36;
		// StartGame ran one frame, so 29 more make 30 frames, shown as 1.00.
		Run(29);
		Assert.Equal("1.00", manager.timeText.GetComponent<Text>().text);
		Assert.Equal("36", manager.powerText.GetComponent<Text>().text);
		Assert.Equal(-1, chickens[0].GetComponentInChildren<CharacterView>().SortingIndex);
		Assert.True(player.GetComponentInChildren<CharacterView>().SortingIndex < hunter.GetComponentInChildren<CharacterView>().SortingIndex);

		// The player's death pauses the game within 5 frames and stores a round time near 1 in
		// metalTime1.
		player.OnAttack();
		Run(5);
		Assert.Equal(0, Time.timeScale);
		Assert.True(manager.roundEndText.activeSelf);
		Assert.Equal(1f, PlayerPrefs.GetFloat("metalTime1"), 1);
		// Attack_Chicken resumes play with a fresh round in which every character lives again.
		Run(1, "Attack_Chicken");
		Run(1);
		Assert.False(manager.roundEndText.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Find<SceneManager>().chickenCount + 1, All<Character>().Count(c => c.isAlive));

		// The second round's player death goes to EndScene and stores about 0.5 seconds in
		// metalTime2.
		Run(14);
		All<Character>().Single(c => c.isPlayer).OnAttack();
		Run(1);
		Assert.Equal("EndScene", Engine.scene);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("metalTime2"), 1);
	}

	[Fact]
	public void ScoreScreen_ShowsBothTimesAwardsTheFasterAndStartsTheGameAfterASecond()
	{
		// metalTime2 is the faster time, so metal2Score rises from 2 to 3 and the score reads 1:3.
		PlayerPrefs.SetFloat("metalTime1", 12.5f);
		PlayerPrefs.SetFloat("metalTime2", 8);
		PlayerPrefs.SetInt("metal1Score", 1);
		PlayerPrefs.SetInt("metal2Score", 2);
		Engine.Load("EndScene");
		Run(1);
		Menu_Score menu = Find<Menu_Score>();
		Assert.Equal("12.50", menu.metal1Time.text);
		Assert.Equal("8.00", menu.metal2Time.text);
		Assert.Equal("1:3", menu.score.text);
		Assert.Equal(3, PlayerPrefs.GetInt("metal2Score"));
		Assert.True(menu.nextImage.enabled && !menu.replayImage.enabled);
		// A press in the first frame is ignored; one after 30 frames starts the game.
		Run(1, "Attack_Metal");
		Run(29);
		Assert.Equal("EndScene", Engine.scene);
		Run(1, "Attack_Metal");
		Assert.Equal("game_scene", Engine.scene);
	}

	[Fact]
	public void MatchScore_IsShownOnTheHudAtTheStartAndAtEachChickenDeath()
	{
		PlayerPrefs.SetInt("metal1Score", 2);
		PlayerPrefs.SetInt("metal2Score", 3);
		StartGame();
		UI_Score hud = Find<UI_Score>();
		Assert.Equal("2", hud.chickenScore.text);
		Assert.Equal("3", hud.metalScore.text);
		// Raising the stored score and killing a chicken shows the HUD rereads PlayerPrefs on each
		// chicken death.
		PlayerPrefs.SetInt("metal1Score", 4);
		chickens[0].OnAttack();
		Assert.Equal("4", hud.chickenScore.text);
	}

	[Fact]
	public void SortingLayer_KeepsTheFoodCountOnItsLayerAndOrder()
	{
		StartGame();
		Food food = Food(0, 0);
		food.OnAction();
		Run(1);
		MeshRenderer mesh = food.countText.GetComponent<MeshRenderer>();
		Assert.Equal("Front", mesh.sortingLayerName);
		Assert.Equal(1, mesh.sortingOrder);
	}

	[Fact]
	public void AnimationPanel_SetsTheHuntersAnimationAndLogsTheEndsOfAttackAndPower()
	{
		// Console output is captured to find the end lines the animation panel writes.
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Engine.Load("anim_test");
		Run(1, "click:WALK");
		Assert.Equal("WALK", Find<MetalView>().metal.GetComponent<Animator>().clip);
		// 20 frames let the attack end and 65 the power move.
		Run(1, "click:ATTACK");
		Run(20);
		Run(1, "click:POWER");
		Run(65);
		Console.SetOut(stdout);
		Assert.Contains("ATTACK END", log.ToString());
		Assert.Contains("POWER END", log.ToString());
	}
}
