// Does Unity's part for the game: builds the objects of its scene, runs the stand-in's steps and
// passes on the player's touches, read from standard input one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Builds the scene's objects and prefabs, joined as the game's scripts expect, and returns its
	/// GameManager. Clips are named placeholders with no sound.
	/// </summary>
	public static GameManager Build()
	{
		// Prefabs stay out of the scene until Instantiate copies them. A lane needs a Renderer,
		// whose colour Look prints, and a BoxCollider2D, which Physics2D.Raycast needs to find it
		// under a touch.
		GameObject lanePrefab = Engine.Prefab("lane");
		lanePrefab.AddComponent<Renderer>();
		lanePrefab.AddComponent<BoxCollider2D>();
		GameObject effectPrefab = Engine.Prefab("effect");
		effectPrefab.AddComponent<ParticleSystem>();
		effectPrefab.AddComponent<TriangleSeparationEffectProprieties>();
		GameObject circlePrefab = Engine.Prefab("circle");
		circlePrefab.AddComponent<CircleScript>();
		GameObject trianglePrefab = Engine.Prefab("triangle");
		// The triangle's separation effect and the player's death effect are the same effect
		// prefab.
		trianglePrefab.AddComponent<BadTriangle>().separationParticleEffect = effectPrefab;
		GameObject playerPrefab = Engine.Prefab("player");
		PlayerProprieties player = playerPrefab.AddComponent<PlayerProprieties>();
		player.circlePrefab = circlePrefab;
		player.deathParticleEffect = effectPrefab;

		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		// Clip names end in their index, from "instrument 0" to "instrument 124". The tests read
		// an index back as three base-5 digits, which 125 clips fill exactly.
		manager.listOfAllPossibleInstrumentSounds = Clips("instrument", 125);
		manager.volumeOfInstrumentSounds = Volumes(125, 0.8f);
		manager.listOfPossibleBaseBeats = Clips("beat", 10);
		manager.volumeOfPossibleBaseBeats = Volumes(10, 0.6f);
		manager.listOfLaneChangeSounds = Clips("lane change", 10);
		manager.volumeOfLaneChangeSounds = Volumes(10, 0.4f);
		// There are five slots, one for each lane. The lane count starts at 2 and rises at each of
		// the three laneIncreaseTimes, up to 5.
		manager.listOfInstrumentSounds = new AudioClip[5];
		manager.volumeOfSelectedInstrumentSounds = new float[5];
		manager.laneIncreaseTimes = new float[] { 15f, 30f, 45f };
		manager.beatsPerMinute = 60f;
		manager.scoreStyle = new GUIStyle();
		manager.playButtonStyle = new GUIStyle();
		manager.playButtonTexture = new Texture2D(64, 64);
		manager.lanePrefab = lanePrefab;
		manager.playerPrefab = playerPrefab;

		TriangleGenerator generator = new GameObject("TriangleGenerator").AddComponent<TriangleGenerator>();
		generator.theGameManager = manager;
		generator.badTrianglePrefab = trianglePrefab;
		generator.firstSequence = true;
		// Lanes from 1 at the left: the first 5 patterns use two lanes, the next 5 three, the next 10
		// four and the last 15 five.
		generator.listOfPossibleSequences = new string[]
		{
			"12", "21", "1122", "2211", "1212",
			"123", "321", "1323", "2131", "3312",
			"1234", "4321", "1424", "3142", "2413", "4411", "1342", "2244", "4132", "3421",
			"12345", "54321", "1525", "5151", "2435", "3545", "4152", "5324", "1453", "2541", "3512", "4253", "5432", "1355", "2514"
		};
		manager.theTriangleGenerator = generator;

		// ScoreProprieties grows the score text between sizes 1 and 1.5 when a hit sets its
		// increaseSize.
		GameObject scoreText = new GameObject("Score");
		manager.theScore = scoreText.AddComponent<TextMesh>();
		ScoreProprieties scoreSize = scoreText.AddComponent<ScoreProprieties>();
		scoreSize.theGameManager = manager;
		scoreSize.minimumSize = 1f;
		scoreSize.currentSize = 1f;
		scoreSize.maximumSize = 1.5f;
		scoreSize.increaseSizeSpeed = 5f;
		return manager;
	}

	/// <summary>
	/// A touch at the centre of lane number (from 1 at the left), and the step it begins in.
	/// </summary>
	public static void Tap(GameManager manager, int number)
	{
		// A number outside 1..existingLanes.Count throws. Main checks the range before it calls
		// Tap. Only the lane's x is used. Under the stub camera, world x -1.5 becomes screen x
		// (-1.5*800/480/5+1)/2*480 = 120.
		Vector3 point = Camera.main.WorldToScreenPoint(manager.existingLanes[number - 1].transform.position);
		Touch(point.x, Screen.height / 2f);
	}

	public static void Touch(float x, float y)
	{
		// The touch is queued and one step runs at once. The step sees the touch in Input, then
		// clears it at its end, so the touch lasts exactly that step.
		Engine.Touch(x, y);
		Engine.Step();
	}

	public static void Wait(float seconds)
	{
		// Seconds are rounded to whole steps. For example, 1.5 s gives 75 steps. 0.01 s gives 0.5,
		// which Math.Round takes to even, so 0 steps. A negative or NaN time runs no steps.
		for (int i = 0; i < Math.Round(seconds / Engine.step); i++)
		{
			Engine.Step();
		}
	}

	private static AudioClip[] Clips(string name, int count)
	{
		// Each clip is one sample at 44100 Hz. Only its name matters, because the stub speaker
		// prints the name when the clip plays.
		return Enumerable.Range(0, count).Select(i => AudioClip.Create(name + " " + i, 1, 1, 44100, false)).ToArray();
	}

	private static float[] Volumes(int count, float volume)
	{
		return Enumerable.Repeat(volume, count).ToArray();
	}
}

public static class Program
{
	public static void Main()
	{
		GameManager manager = Scene.Build();
		// The first step runs every Start, so the lanes exist before any command reads
		// existingLanes.
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A word that is not a number becomes NaN. Any NaN blanks the command, so the help
			// line is printed.
			float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
			// The command word with the count of numbers after it, such as "tap1".
			string command = words.Length > 0 && !numbers.Any(float.IsNaN) ? words[0] + numbers.Length : "";
			// "tap 3" with two lanes fails the range check and prints help. "tap 1.7" passes the
			// check and is truncated to lane 1.
			if (command == "tap1" && numbers[0] >= 1 && numbers[0] <= manager.existingLanes.Count)
			{
				Scene.Tap(manager, (int)numbers[0]);
			}
			else if (command == "touch2")
			{
				Scene.Touch(numbers[0], numbers[1]);
			}
			else if (command == "wait1")
			{
				Scene.Wait(numbers[0]);
			}
			else if (command == "look0")
			{
				Look(manager);
			}
			else
			{
				Console.WriteLine("commands: tap N (lane N from 1 at the left), touch X Y (screen point from the bottom left of " + Screen.width + " x " + Screen.height + "), wait S (seconds), look");
			}
		}
	}

	private static void Look(GameManager manager)
	{
		// The score text counts as hidden when its colour's alpha is 0.
		Console.WriteLine("[" + Time.time.ToString("0.00") + "] state " + manager.gameState + ", tempo " + manager.beatsPerMinute.ToString("0.0") + ", score text \"" + manager.theScore.text + "\" " + (manager.theScore.color.a > 0f ? "shown" : "hidden"));
		foreach (string drawn in GUI.drawn)
		{
			Console.WriteLine("  GUI " + drawn);
		}
		// The player is shown only while a PlayerProprieties is live. After the player is
		// destroyed, lanePlayerIsCurrentlyOn may still hold the old lane.
		bool playerLives = UnityEngine.Object.FindObjectsOfType<PlayerProprieties>().Length > 0;
		for (int i = 0; i < manager.existingLanes.Count; i++)
		{
			// A lane whose "_Color" was never set reads as 0 0 0, since the stub material returns
			// a default Color.
			Color color = manager.existingLanes[i].GetComponent<Renderer>().material.GetColor("_Color");
			string things = playerLives && manager.lanePlayerIsCurrentlyOn == i ? " player" : "";
			// Triangles and shots are listed under the lane of their laneIndex, each with its
			// height to one decimal.
			things += string.Concat(UnityEngine.Object.FindObjectsOfType<BadTriangle>().Where(t => t.laneIndex == i).Select(t => " triangle " + t.transform.position.y.ToString("0.0")));
			things += string.Concat(UnityEngine.Object.FindObjectsOfType<CircleScript>().Where(c => c.laneIndex == i).Select(c => " shot " + c.transform.position.y.ToString("0.0")));
			Console.WriteLine("  lane " + (i + 1) + " colour " + color.r.ToString("0.00") + " " + color.g.ToString("0.00") + " " + color.b.ToString("0.00") + ":" + things);
		}
	}
}
