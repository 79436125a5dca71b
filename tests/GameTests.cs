/*
 * The tests share static state: the engine's scene, PlayerPrefs.path and Console.Out. For that
 * reason the assembly attribute runs them one at a time. Each instance sends console output to a
 * StringWriter, which Count searches, and Dispose puts the console back and deletes the prefs
 * file. LoseRound, Play and InterstitialsAfterRounds drive whole rounds through Scene. The asserts
 * treat gameState -1 as before the first tap, 1 as in a round and 2 as after a loss.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene in an empty world, with its own PlayerPrefs file, runs it by
/// the stand-in's steps and reads what the stand-ins print. The first step starts the game.
/// </summary>
public class GameTests : IDisposable
{
	private readonly TextWriter console = Console.Out;

	private readonly StringWriter output = new StringWriter();

	private GameManager manager;

	public GameTests()
	{
		// GetTempFileName creates an empty file, so GetInt finds no key and the high score starts
		// at 0.
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(this.output);
		this.Build();
	}

	public void Dispose()
	{
		Console.SetOut(this.console);
		File.Delete(PlayerPrefs.path);
	}

	private void Build()
	{
		// The GameObject constructor adds to the static scene. Without the reset, objects from an
		// earlier Build would keep running.
		Engine.Reset();
		this.manager = Scene.Build();
	}

	private int Count(string text)
	{
		// Splitting gives one more piece than there are matches. For example, "a x b x" split on
		// "x" gives 3 pieces, so 2 matches.
		return this.output.ToString().Split(text).Length - 1;
	}

	private static T[] Live<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType<T>();
	}

	private Color LaneColor(int lane)
	{
		return this.manager.existingLanes[lane].GetComponent<Renderer>().material.GetColor("_Color");
	}

	/// <summary>
	/// Starts in lane 1 under the first pattern, then leaves it before its second triangle is shot.
	/// </summary>
	private void LoseRound()
	{
		Scene.Tap(this.manager, 1);
		Scene.Wait(1.5f);
		Scene.Tap(this.manager, 2);
		Scene.Wait(4f);
		Assert.Equal(2, this.manager.gameState);
	}

	/// <summary>
	/// Keeps the player in the lane of the lowest triangle until the round has run that long.
	/// </summary>
	private void Play(float until)
	{
		// Each Tap runs one step itself, so time moves on in both branches and the loop ends.
		while (this.manager.gameState == 1 && this.manager.currentGameTime < until)
		{
			BadTriangle lowest = Live<BadTriangle>().OrderBy(t => t.transform.position.y).FirstOrDefault();
			if (lowest != null && lowest.laneIndex != this.manager.lanePlayerIsCurrentlyOn)
			{
				Scene.Tap(this.manager, lowest.laneIndex + 1);
			}
			else
			{
				Engine.Step();
			}
		}
		Assert.Equal(1, this.manager.gameState);
	}

	[Fact]
	public void StartShowsTwoLanesColouredByTheirInstrumentsAndLoadsTheHighScore()
	{
		// The key is set before the first step, and the manager is expected to have loaded it by
		// the end of that step.
		PlayerPrefs.SetInt("HighScore", 7);
		Engine.Step();
		Assert.Equal(2, this.manager.existingLanes.Count);
		for (int i = 0; i < 2; i++)
		{
			// Base 5 digits: red counts ones, green fives and blue twenty-fives.
			int instrument = this.manager.listOfSelectedInstrumentIndexes[i];
			Color color = this.LaneColor(i);
			// For example, instrument 37 gives digits 2, 2 and 1, so red and green each lie in
			// 0.4..0.6 and blue in 0.2..0.4.
			Assert.Equal(new[] { instrument % 5, instrument / 5 % 5, instrument / 25 }, new[] { (int)(color.r / 0.2f), (int)(color.g / 0.2f), (int)(color.b / 0.2f) });
			Assert.Equal("instrument " + instrument, this.manager.listOfInstrumentSounds[i].name);
		}
		Assert.Equal(this.manager.existingLanes[0].transform.position.x, this.manager.thePlayer.transform.position.x);
		Assert.Contains("Label: Tap a lane to begin", GUI.drawn);
		Assert.Equal(7, this.manager.highScore);

		// A group drawn twice would leave a lane's sound in the pool for a lane that slides in later.
		for (int round = 0; round < 200; round++)
		{
			this.manager.ResetGame();
			// ResetGame draws at random, so the check runs 200 times to expose a duplicate between
			// the pool and the chosen sounds.
			List<int> sounds = this.manager.listOfAllAllowedInstrumentSounds.Concat(this.manager.listOfSelectedInstrumentIndexes).ToList();
			Assert.Equal(sounds.Distinct(), sounds);
		}
	}

	[Fact]
	public void LaneTapMovesThePlayerAndTheFirstTapStartsTheFirstPattern()
	{
		Engine.Step();
		// Under the stub camera, screen x 0 is world x -3. The test expects that touch to miss
		// every lane.
		Scene.Touch(0f, 400f);
		Assert.Equal(-1, this.manager.gameState);
		Assert.Equal(0, this.Count("lane change"));

		Scene.Tap(this.manager, 2);
		Assert.Equal(this.manager.existingLanes[1].transform.position.x, this.manager.thePlayer.transform.position.x);
		Assert.Equal(1, this.Count("sound: " + this.manager.selectedLaneChangeSound.name + " at volume " + this.manager.volumeOfSelectedLaneChangeSound));
		Assert.Equal(1, this.manager.gameState);
		Scene.Wait(1.1f);
		Assert.Equal(new List<int> { 1, 1 }, this.manager.theTriangleGenerator.currentSequence);
		Scene.Wait(1f);
		Assert.Equal(new[] { 1 }, Live<BadTriangle>().Select(t => t.laneIndex));
	}

	[Fact]
	public void ThePlayerShootsOnEveryBeatFromItsLaneWithTheBaseBeat()
	{
		Engine.Step();
		Scene.Tap(this.manager, 1);
		Scene.Wait(3.1f);
		// At 60 beats a minute, 3.1 s holds three beats.
		Assert.Equal(3, this.Count("sound: " + this.manager.selectedBaseBeat.name + " at volume " + this.manager.volumeOfSelectedBaseBeat));
		Assert.NotEmpty(Live<CircleScript>());
		Assert.All(Live<CircleScript>(), c => Assert.Equal(this.manager.thePlayer.transform.position.x, c.transform.position.x));
	}

	[Fact]
	public void AShotThatMeetsATriangleScoresPlaysTheLaneNoteAndLeavesAnEffect()
	{
		Engine.Step();
		Scene.Tap(this.manager, 1);
		Scene.Wait(2.45f);
		string note = "sound: " + this.manager.listOfInstrumentSounds[0].name + " at volume " + this.manager.volumeOfSelectedInstrumentSounds[0];
		Assert.Equal(1, this.manager.score);
		Assert.Equal(1, this.Count(note));
		// The hit starts a colour change, so the lane no longer shows its stored colour.
		Assert.NotEqual(this.manager.laneColors[0], this.LaneColor(0));
		Assert.Empty(Live<BadTriangle>());
		TriangleSeparationEffectProprieties effect = Assert.Single(Live<TriangleSeparationEffectProprieties>());
		Scene.Wait(1f);
		Assert.Equal(2, this.manager.score);
		Assert.Equal(2, this.Count(note));
		Scene.Wait(3f);
		Assert.DoesNotContain(effect, Live<TriangleSeparationEffectProprieties>());
	}

	[Fact]
	public void ATriangleThatGetsPastEndsTheRoundAndSavesAHigherScore()
	{
		Engine.Step();
		this.LoseRound();
		Assert.True(this.manager.score > 0);
		Assert.Contains("Label: Score : " + this.manager.score, GUI.drawn);
		Assert.Contains("Label: HighScore : " + this.manager.score, GUI.drawn);
		Assert.Equal(this.manager.score, PlayerPrefs.GetInt("HighScore"));
		Assert.Empty(Live<PlayerProprieties>());
	}

	[Fact]
	public void ThePanelButtonStartsANewRound()
	{
		Engine.Step();
		this.LoseRound();
		List<GameObject> oldLanes = this.manager.existingLanes;
		// GUI rectangles measure y from the top, so this touch lands at 800 - 348 = 452 from the
		// top, in the middle of the 480-wide screen, where the panel button is expected.
		Scene.Touch(240f, 348f);
		Assert.Equal(-1, this.manager.gameState);
		Assert.Equal(2, this.manager.existingLanes.Count);
		Assert.Equal(0, this.manager.score);
		Assert.Equal(60f, this.manager.beatsPerMinute);
		// Only the new lanes still have live colliders, so the old lanes have left the scene.
		Assert.Equal(this.manager.existingLanes, Live<BoxCollider2D>().Select(b => b.gameObject));
		Assert.Single(Live<PlayerProprieties>());
	}

	[Fact]
	public void TempoRisesTo120AndLanesSlideInUpToFive()
	{
		Engine.Step();
		Scene.Tap(this.manager, 1);
		for (int lanes = 3; lanes <= 5; lanes++)
		{
			this.Play(this.manager.laneIncreaseTimes[lanes - 3] + 1.5f);
			Assert.Equal(lanes, this.manager.existingLanes.Count);
			for (int i = 0; i < lanes; i++)
			{
				// The world half-width is 5*480/800 = 3. With 3 lanes, lane 0 is centred at (-5 +
				// 0.5/3*10)*0.6 = -2.0 and is 9.5*0.6/3 = 1.9 wide.
				Assert.Equal((-5f + (i + 0.5f) / lanes * 10f) * 480f / 800f, this.manager.existingLanes[i].transform.position.x, 3);
				Assert.Equal(9.5f * 480f / 800f / lanes, this.manager.existingLanes[i].transform.localScale.x, 3);
			}
		}
		this.Play(65f);
		// The tempo may overshoot 120 by a little float rounding.
		Assert.InRange(this.manager.beatsPerMinute, 120f, 120.02f);
		Assert.Equal(5, this.manager.existingLanes.Count);
	}

	[Fact]
	public void BannerShowsUntilTheFirstTapAndInterstitialsFollowTheRoundsThatAdTimerPicks()
	{
		Engine.Step();
		Assert.Equal(1, this.Count("ad: banner shown at Bottom"));
		Scene.Tap(this.manager, 1);
		Assert.Equal(1, this.Count("ad: banner hidden"));
		// The counts are cumulative. [1, 1] means an interstitial after the first round and none
		// after the second.
		Assert.Equal(new[] { 1, 1 }, this.InterstitialsAfterRounds(2));

		// A start after a finished game counts rounds down from the first.
		this.Build();
		Engine.Step();
		// Here interstitials come after rounds 1 and 4 only.
		Assert.Equal(new[] { 1, 1, 1, 2, 2 }, this.InterstitialsAfterRounds(5));
	}

	private int[] InterstitialsAfterRounds(int rounds)
	{
		int[] shown = new int[rounds];
		int before = this.Count("interstitial shown");
		for (int i = 0; i < rounds; i++)
		{
			this.LoseRound();
			Scene.Wait(0.3f);
			shown[i] = this.Count("interstitial shown") - before;
			Scene.Touch(240f, 348f);
		}
		return shown;
	}

	[Fact]
	public void MoreLanesDrawPatternsFromALargerPool()
	{
		// With firstSequence off, ChangeSequence draws from the pool. currentLaneIndex 0..3 stands
		// for 2..5 lanes, so with currentLaneIndex 1 the 200 draws should cover lanes 0, 1 and 2.
		this.manager.theTriangleGenerator.firstSequence = false;
		for (int laneIndex = 0; laneIndex <= 3; laneIndex++)
		{
			this.manager.currentLaneIndex = laneIndex;
			HashSet<int> lanes = new HashSet<int>();
			for (int i = 0; i < 200; i++)
			{
				this.manager.theTriangleGenerator.ChangeSequence();
				lanes.UnionWith(this.manager.theTriangleGenerator.currentSequence);
			}
			Assert.Equal(Enumerable.Range(0, laneIndex + 2), lanes.OrderBy(l => l));
		}
	}

	[Fact]
	public void ATapFlashRisesAndFallsBackToTheLaneColour()
	{
		Engine.Step();
		Color laneColor = this.LaneColor(0);
		Scene.Tap(this.manager, 1);
		Scene.Wait(0.2f);
		Assert.True(this.LaneColor(0).g > laneColor.g);
		Scene.Wait(0.4f);
		// 0.6 s after the tap, the flash has fully returned to the stored colour.
		Assert.Equal(laneColor, this.LaneColor(0));
	}
}
