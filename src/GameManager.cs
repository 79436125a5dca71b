/*
 * Runs one round of a lane-switching rhythm game: it draws this round's sounds and beat, builds
 * colored lanes and the player, moves the player to a tapped lane, fades lane highlights and adds
 * lanes as the round goes on. Start fills the sound group table and reads saved values, then calls
 * StartGame; EndGame records the score and may queue an ad, and the game-over button calls
 * ResetGame, which clears the per-lane state and calls StartGame again. gameState is read by the
 * player, score and triangle scripts: -1 waits for the first tap, 1 is play and 2 is game over.
 * The per-lane lists stay aligned by lane index and grow together in StartGame and UpgradeLanes.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by the values in instrumentGroupIndexes, whose largest is 124, so it needs at least
	/// 125 clips; volumeOfInstrumentSounds is read with the same index.
	/// </summary>
	public AudioClip[] listOfAllPossibleInstrumentSounds;
	/// <summary>
	/// Holds each lane's sound at that lane's index; with up to five lanes it needs at least five
	/// slots, as does volumeOfSelectedInstrumentSounds.
	/// </summary>
	public AudioClip[] listOfInstrumentSounds;
	/// <summary>
	/// Drawn with Random.Range(0, 10), so both this and volumeOfLaneChangeSounds need ten entries
	/// paired by index.
	/// </summary>
	public AudioClip[] listOfLaneChangeSounds;
	/// <summary>
	/// Also drawn from indexes 0 to 9 and paired by index with volumeOfPossibleBaseBeats.
	/// </summary>
	public AudioClip[] listOfPossibleBaseBeats;
	public AudioClip selectedBaseBeat;

	public AudioClip selectedLaneChangeSound;

	/// <summary>
	/// True while FixedUpdate slides the lanes from the old layout to the new one after
	/// UpgradeLanes.
	/// </summary>
	public bool increasingLanes;

	/// <summary>
	/// Pool of sound indexes for the current round: whole groups are added in StartGame and each
	/// lane takes one out.
	/// </summary>
	public List<int> listOfAllAllowedInstrumentSounds = new List<int>();

	public List<int> listOfSelectedInstrumentIndexes = new List<int>();

	public GameObject lanePrefab;

	public GameObject playerPrefab;

	public List<GameObject> existingLanes = new List<GameObject>();

	/// <summary>
	/// Starts at 2 and gains one lane per passed laneIncreaseTimes entry, up to 5.
	/// </summary>
	public int numberOfLanes = 2;

	/// <summary>
	/// Round times in seconds at which a lane is added; only the first three entries are read.
	/// </summary>
	public float[] laneIncreaseTimes;

	/// <summary>
	/// Sets the pace: the player and triangle scripts spawn every 60/bpm seconds, circles and
	/// triangles get speed bpm/10, and lane highlights fade at bpm/15 per second.
	/// </summary>
	public float beatsPerMinute;

	public List<Color> laneColors = new List<Color>();

	public List<Color> laneTapedColors = new List<Color>();

	public List<Color> laneNotePlayedColors = new List<Color>();

	/// <summary>
	/// Lane color that Update adds the tap and note highlights to each frame.
	/// </summary>
	public List<Color> currentLaneColors = new List<Color>();

	/// <summary>
	/// When a flag is set, Update raises that lane's amount to 1, clears the flag and lets the
	/// amount fall back to 0.
	/// </summary>
	public List<bool> tapColorTransitions = new List<bool>();

	public List<bool> noteColorTransitions = new List<bool>();

	public List<float> tapTransitionAmounts = new List<float>();

	public List<float> noteTransitionAmounts = new List<float>();

	public float[] volumeOfPossibleBaseBeats;

	public float volumeOfSelectedBaseBeat;

	public float[] volumeOfLaneChangeSounds;

	public float volumeOfSelectedLaneChangeSound;

	public float[] volumeOfSelectedInstrumentSounds;

	public float[] volumeOfInstrumentSounds;

	public GameObject thePlayer;

	/// <summary>
	/// Player spot for each lane: the lane center moved 4.5 down and to z -2.
	/// </summary>
	public List<Vector3> existingPlayerPosition = new List<Vector3>();

	public float increasingLaneSpeed = 1f;

	public TriangleGenerator theTriangleGenerator;

	public int lanePlayerIsCurrentlyOn;

	public TextMesh theScore;

	public int score;

	public int highScore;

	public float currentGameTime;

	/// <summary>
	/// Number of lane upgrades done so far, 0 to 3; it also picks the sequence pool in
	/// TriangleGenerator.
	/// </summary>
	public int currentLaneIndex;

	public int scoreStyleFontSize;

	/// <summary>
	/// Screen height over width; lane x positions and widths are divided by it.
	/// </summary>
	public float aspectRatio;

	public float positionFactor;

	public float ScaleFactor;

	/// <summary>
	/// Before and after layouts captured by UpgradeLanes for the FixedUpdate blend.
	/// </summary>
	public List<Vector3> oldLanePositions = new List<Vector3>();

	public List<Vector3> oldLaneScales = new List<Vector3>();

	public List<Vector3> newLanePositions = new List<Vector3>();

	public List<Vector3> newLaneScales = new List<Vector3>();

	/// <summary>
	/// Blend parameter of the lane slide, running from 0 to just past 1.
	/// </summary>
	public float currentLaneIncrease;

	public GUIStyle scoreStyle;

	public GUIStyle playButtonStyle;

	public Texture2D playButtonTexture;

	public int numberOfInstrumentsThisGame;

	public int gameState;

	public int[][] instrumentGroupIndexes = new int[25][];

	/// <summary>
	/// Saved flag read in Start; 1 turns ads on.
	/// </summary>
	public int finishedFirstSession;

	public bool showAds;

	/// <summary>
	/// Counted down by StartGame while ads are on and checked by EndGame.
	/// </summary>
	public int adTimer;

	private void Start()
	{
		AdManager.GetInstance().ShowInternal();
		// Each group holds five indexes into listOfAllPossibleInstrumentSounds; StartGame adds a
		// whole group to the pool at a time.
		instrumentGroupIndexes[0] = new int[]
		{
			0,
			31,
			62,
			93,
			124
		};
		instrumentGroupIndexes[1] = new int[]
		{
			26,
			1,
			2,
			3,
			4
		};
		instrumentGroupIndexes[2] = new int[]
		{
			6,
			5,
			10,
			15,
			20
		};
		instrumentGroupIndexes[3] = new int[]
		{
			12,
			7,
			8,
			9,
			14
		};
		instrumentGroupIndexes[4] = new int[]
		{
			11,
			16,
			17,
			21,
			22
		};
		instrumentGroupIndexes[5] = new int[]
		{
			23,
			18,
			13,
			19,
			24
		};
		instrumentGroupIndexes[6] = new int[]
		{
			25,
			50,
			75,
			100,
			105
		};
		instrumentGroupIndexes[7] = new int[]
		{
			27,
			52,
			53,
			78,
			103
		};
		instrumentGroupIndexes[8] = new int[]
		{
			28,
			29,
			54,
			79,
			104
		};
		instrumentGroupIndexes[9] = new int[]
		{
			30,
			35,
			65,
			40,
			45
		};
		instrumentGroupIndexes[10] = new int[]
		{
			32,
			57,
			58,
			33,
			34
		};
		instrumentGroupIndexes[11] = new int[]
		{
			36,
			42,
			47,
			41,
			46
		};
		instrumentGroupIndexes[12] = new int[]
		{
			63,
			38,
			37,
			68,
			73
		};
		instrumentGroupIndexes[13] = new int[]
		{
			39,
			44,
			43,
			48,
			49
		};
		instrumentGroupIndexes[14] = new int[]
		{
			101,
			76,
			51,
			102,
			77
		};
		instrumentGroupIndexes[15] = new int[]
		{
			80,
			55,
			60,
			85,
			110
		};
		instrumentGroupIndexes[16] = new int[]
		{
			106,
			81,
			56,
			82,
			107
		};
		instrumentGroupIndexes[17] = new int[]
		{
			108,
			83,
			59,
			84,
			109
		};
		instrumentGroupIndexes[18] = new int[]
		{
			61,
			66,
			67,
			72,
			71
		};
		instrumentGroupIndexes[19] = new int[]
		{
			64,
			69,
			94,
			99,
			74
		};
		instrumentGroupIndexes[20] = new int[]
		{
			70,
			90,
			95,
			115,
			120
		};
		instrumentGroupIndexes[21] = new int[]
		{
			87,
			112,
			86,
			117,
			122
		};
		instrumentGroupIndexes[22] = new int[]
		{
			88,
			113,
			89,
			114,
			119
		};
		instrumentGroupIndexes[23] = new int[]
		{
			111,
			116,
			91,
			121,
			96
		};
		instrumentGroupIndexes[24] = new int[]
		{
			118,
			92,
			97,
			98,
			123
		};

		// For a 1080 by 1920 portrait screen this is about 1.78.
		aspectRatio = (float)Screen.height / Screen.width;
		positionFactor = 5f;
		ScaleFactor = 9.5f;
		// GetInt returns 0 for a missing key, so a first launch has high score 0 and no ads.
		highScore = PlayerPrefs.GetInt("HighScore");
		finishedFirstSession = PlayerPrefs.GetInt("FinishedFirstGame");
		if (finishedFirstSession == 1)
		{
			showAds = true;
		}
		// StartGame reads the groups and aspectRatio, so it must come after they are set.
		this.StartGame();
	}

	private void OnGUI()
	{
		if (gameState == -1)
		{
			// Drawn 0.2 of the screen height above center while waiting for the first tap.
			GUI.Label(new Rect(Screen.width / 2f, Screen.height / 2f + Screen.height * -0.2f, 0f, 0f), "Tap a lane to begin", scoreStyle);
		}
		if (gameState == 2)
		{
			// Game-over panel: 80 percent of the width by 25 percent of the height, centered.
			GUI.Box(new Rect(Screen.width / 2f - (Screen.width * 0.8f) / 2f, Screen.height / 2f - (Screen.height * 0.25f) / 2f, Screen.width * 0.8f, Screen.height * 0.25f), string.Empty);
			GUI.Label(new Rect(Screen.width / 2f, Screen.height / 2f + Screen.height * -0.1f, 0f, 0f), "Score : " + score, scoreStyle);
			GUI.Label(new Rect(Screen.width / 2f, Screen.height / 2f + Screen.height * -0.02f, 0f, 0f), "HighScore : " + highScore, scoreStyle);
			// Its width, Screen.width/10 times height/width, equals Screen.height/10, so the
			// button is square and centered; on 1080 by 1920 it is 192 pixels a side.
			if (GUI.Button(new Rect(Screen.width / 2f - (Screen.width / 20f) * aspectRatio, Screen.height / 2f + Screen.height * 0.015f, (Screen.width / 10f) * aspectRatio, Screen.height / 10f), string.Empty, playButtonStyle))
			{
				this.ResetGame();
			}
		}
	}

	private void Update()
	{
		// Only the first touch counts, only when it begins, and taps are ignored at game over.
		if (Input.touchCount != 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				if (gameState != 2)
				{
					// A zero-length ray at the pointer's world position returns the collider under
					// it, which is matched against the lanes by reference.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
					for (int i = 0; i < this.existingLanes.Count; i++)
					{
						if (hit && hit.collider.gameObject == this.existingLanes[i])
						{
							this.thePlayer.transform.position = this.existingPlayerPosition[i];
							this.lanePlayerIsCurrentlyOn = i;
							AudioSource.PlayClipAtPoint(this.selectedLaneChangeSound, Vector3.zero, this.volumeOfSelectedLaneChangeSound);
							tapColorTransitions[i] = true;
							// The first lane tap starts play, cancels the ad and schedules the
							// first triangle sequence.
							if (this.gameState == -1)
							{
								this.gameState = 1;
								AdManager.GetInstance().CancelInternal();
								this.theTriangleGenerator.ActivateChangeSequence();
							}
							break;
						}
					}
				}
			}
		}
		this.theScore.text = this.score.ToString();
		// Highlights change by bpm/15 per second, so a full rise takes 15/bpm seconds, a quarter
		// of a beat; at 60 bpm that is 0.25 seconds.
		for (int i = 0; i < numberOfLanes; i++)
		{
			if (!tapColorTransitions[i])
			{
				tapTransitionAmounts[i] -= Time.deltaTime * (beatsPerMinute/15);
			}
			if (tapTransitionAmounts[i] <= 0)
			{
				tapTransitionAmounts[i] = 0;
			}
			if (tapColorTransitions[i])
			{
				tapTransitionAmounts[i] += Time.deltaTime * (beatsPerMinute/15);
			}
			// Once the amount reaches 1 the flag clears, and from the next frame the amount falls
			// back toward 0.
			if (tapTransitionAmounts[i] >= 1)
			{
				tapColorTransitions[i] = false;
			}
			if (!noteColorTransitions[i])
			{
				noteTransitionAmounts[i] -= Time.deltaTime * (beatsPerMinute/15);
			}
			if (noteTransitionAmounts[i] <= 0)
			{
				noteTransitionAmounts[i] = 0;
			}
			if (noteColorTransitions[i])
			{
				noteTransitionAmounts[i] += Time.deltaTime * (beatsPerMinute/15);
			}
			if (noteTransitionAmounts[i] >= 1)
			{
				noteColorTransitions[i] = false;
			}
			// The material color is rebuilt from these lists every frame.
			this.existingLanes[i].GetComponent<Renderer>().material.SetColor("_Color", currentLaneColors[i]+laneTapedColors[i]*tapTransitionAmounts[i]+laneNotePlayedColors[i]*noteTransitionAmounts[i]);
		}
		// Font size follows screen height, for example 1920 / 30 = 64.
		scoreStyleFontSize = Screen.height/30;
		scoreStyle.fontSize = scoreStyleFontSize;
	}

	private void FixedUpdate()
	{
		// The round clock runs only in state 1.
		if (this.gameState != 2 && this.gameState != -1)
		{
			this.currentGameTime += Time.deltaTime;
		}
		// Tempo grows by one per second of game time, except while waiting for the first tap,
		// until it reaches 120.
		if (this.beatsPerMinute < 120f && this.gameState != -1)
		{
			this.beatsPerMinute += Time.deltaTime;
		}
		// currentLaneIndex stops at 3, so the && keeps laneIncreaseTimes read at 0 to 2 and the
		// lane count at most 5.
		if (currentLaneIndex <= 2 && this.currentGameTime > this.laneIncreaseTimes[this.currentLaneIndex])
		{
			// UpgradeLanes relies on numberOfLanes already being the new count.
			this.numberOfLanes++;
			this.currentLaneIndex++;
			this.UpgradeLanes();
		}
		if (this.increasingLanes && this.gameState != 2)
		{
			// With a speed of 1 the slide takes about one second.
			this.currentLaneIncrease += Time.deltaTime * this.increasingLaneSpeed;
			for (int i = 0; i < this.numberOfLanes; i++)
			{
				this.existingLanes[i].transform.position = Vector3.Lerp(this.oldLanePositions[i], this.newLanePositions[i], this.currentLaneIncrease);
				this.existingLanes[i].transform.localScale = Vector3.Lerp(this.oldLaneScales[i], this.newLaneScales[i], this.currentLaneIncrease);
				// Player spots follow the moving lane centers with the same 4.5 down, z -2 offset
				// used in StartGame.
				this.existingPlayerPosition[i] = Vector3.Lerp(this.oldLanePositions[i], this.newLanePositions[i], this.currentLaneIncrease);
				this.existingPlayerPosition[i] -= new Vector3(0f, 4.5f, 2f);
			}
			this.thePlayer.transform.position = this.existingPlayerPosition[this.lanePlayerIsCurrentlyOn];
			// Vector3.Lerp clamps its parameter to 1, so the last step puts the lanes exactly on
			// the new layout before the flag clears.
			if (this.currentLaneIncrease > 1f)
			{
				this.increasingLanes = false;
				this.currentLaneIncrease = 0f;
			}
		}
	}

	private void StartGame()
	{
		AdManager.GetInstance().RequestInterstitial();
		// The upper bound is exclusive: 1 to 3 groups, so the pool holds 5 to 15 sounds, enough
		// for five lanes.
		numberOfInstrumentsThisGame = UnityEngine.Random.Range(1, 4);

		for (int k = 0; k < numberOfInstrumentsThisGame; k++)
		{
			int[] instrumentIndexToBeAddedToList;
			// The groups share no index, so a group whose first index is in the pool is drawn again.
			do
			{
				instrumentIndexToBeAddedToList = instrumentGroupIndexes[UnityEngine.Random.Range(0, instrumentGroupIndexes.Length)];
			}
			while (this.listOfAllAllowedInstrumentSounds.Contains(instrumentIndexToBeAddedToList[0]));
			for (int l = 0; l < instrumentIndexToBeAddedToList.Length; l++)
			{
				this.listOfAllAllowedInstrumentSounds.Add(instrumentIndexToBeAddedToList[l]);
			}
		}
		int randomBaseBeatIndex = UnityEngine.Random.Range(0, 10);
		this.selectedBaseBeat = this.listOfPossibleBaseBeats[randomBaseBeatIndex];
		this.volumeOfSelectedBaseBeat = this.volumeOfPossibleBaseBeats[randomBaseBeatIndex];

		int randomLaneChangeSoundIndex = UnityEngine.Random.Range(0, 10);
		this.selectedLaneChangeSound = this.listOfLaneChangeSounds[randomLaneChangeSoundIndex];
		this.volumeOfSelectedLaneChangeSound = this.volumeOfLaneChangeSounds[randomLaneChangeSoundIndex];


		for (int i = 0; i < this.numberOfLanes; i++)
		{
			// Lane center x: for two lanes, -5 + 0.5/2*10 = -2.5 and -5 + 1.5/2*10 = 2.5, each
			// divided by aspectRatio.
			GameObject lane = UnityEngine.Object.Instantiate(this.lanePrefab, new Vector3((-this.positionFactor + (i + 0.5f) / this.numberOfLanes * (this.positionFactor * 2f)) / this.aspectRatio, 0f, 0f), base.transform.rotation) as GameObject;
			int randomInstrumentSoundIndex = UnityEngine.Random.Range(0, listOfAllAllowedInstrumentSounds.Count);
			this.listOfSelectedInstrumentIndexes.Add(this.listOfAllAllowedInstrumentSounds[randomInstrumentSoundIndex]);
			// Each picked sound is taken out of the pool, so no two lanes share a sound.
			this.listOfAllAllowedInstrumentSounds.Remove(this.listOfAllAllowedInstrumentSounds[randomInstrumentSoundIndex]);
			int indexOfCurrentInstrument = this.listOfSelectedInstrumentIndexes[i];
			Color colorOfCurrentLane = new Color(UnityEngine.Random.Range(0.01f,0.19f), UnityEngine.Random.Range(0.01f,0.19f), UnityEngine.Random.Range(0.01f,0.19f), 1f);
			// The color follows the sound index in base 5: each 25 adds 0.2 blue, each 5 adds 0.2
			// green and each 1 adds 0.2 red, so index 31 gets one of each.
			while (indexOfCurrentInstrument > 0)
			{
				if (indexOfCurrentInstrument >= 25)
				{
					colorOfCurrentLane += new Color(0f, 0f, 0.2f);
					indexOfCurrentInstrument -= 25;
				}
				else if (indexOfCurrentInstrument >= 5)
				{
					colorOfCurrentLane += new Color(0f, 0.2f, 0f);
					indexOfCurrentInstrument -= 5;
				}
				else if (indexOfCurrentInstrument >= 1)
				{
					colorOfCurrentLane += new Color(0.2f, 0f, 0f);
					indexOfCurrentInstrument--;
				}
				else
				{
					break;
				}

			}
			lane.GetComponent<Renderer>().material.SetColor("_Color", colorOfCurrentLane);
			this.laneColors.Add(colorOfCurrentLane);
			this.currentLaneColors.Add(colorOfCurrentLane);
			// The tap highlight is 0.2 of the lane color and the note highlight 0.5 of it.
			this.laneTapedColors.Add(colorOfCurrentLane*new Color(0.2f, 0.2f, 0.2f));
			this.laneNotePlayedColors.Add(colorOfCurrentLane*new Color(0.5f, 0.5f, 0.5f));
			this.listOfInstrumentSounds[i] = this.listOfAllPossibleInstrumentSounds[this.listOfSelectedInstrumentIndexes[i]];
			this.volumeOfSelectedInstrumentSounds[i] = this.volumeOfInstrumentSounds[this.listOfSelectedInstrumentIndexes[i]];

			// A lane whose color plus both highlights passes white gets extra gray in its
			// highlights; at 0.9 per channel, 1.53 - 1 = 0.53 per channel gives averageWhiteness
			// 0.265.
			Color somethingToBeWhitened = colorOfCurrentLane+laneTapedColors[i]+laneNotePlayedColors[i]- new Color(1f, 1f, 1f, 1f);
			float averageWhiteness = (somethingToBeWhitened.r + somethingToBeWhitened.b + somethingToBeWhitened.g)/6f;
			if (averageWhiteness > 0)
			{
				laneTapedColors[i] += new Color(averageWhiteness/2.5f, averageWhiteness/2.5f, averageWhiteness/2.5f, 0);
				laneNotePlayedColors[i] += new Color(averageWhiteness, averageWhiteness, averageWhiteness, 0);
			}

			// Width shares ScaleFactor among the lanes, for example 9.5 / 1.78 / 2, about 2.67.
			lane.transform.localScale = new Vector3(this.ScaleFactor / this.aspectRatio / numberOfLanes,100f,1f);
			// Every per-lane list gains one entry here, keeping them aligned by lane index.
			tapColorTransitions.Add(false);
			noteColorTransitions.Add(false);
			tapTransitionAmounts.Add(0);
			noteTransitionAmounts.Add(0);
			existingLanes.Add(lane);
			existingPlayerPosition.Add(new Vector3((-positionFactor + (i + 0.5f) / numberOfLanes * (positionFactor * 2f)) / aspectRatio, -4.5f, -2f));
		}
		// The player starts on lane 0's spot, matching lanePlayerIsCurrentlyOn of 0.
		this.thePlayer = UnityEngine.Object.Instantiate(this.playerPrefab, new Vector3((-this.positionFactor + 0.5f / this.numberOfLanes * (this.positionFactor * 2f)) / this.aspectRatio, -4.5f, -2f), base.transform.rotation) as GameObject;
		this.thePlayer.GetComponent<PlayerProprieties>().theGameManager = base.gameObject.GetComponent<GameManager>();
		this.gameState = -1;
		if (showAds == true)
		{
			adTimer--;
		}
	}

	private void UpgradeLanes()
	{
		// Fresh snapshot lists for this upgrade.
		oldLanePositions = new List<Vector3>();
		oldLaneScales = new List<Vector3>();
		newLanePositions = new List<Vector3>();
		newLaneScales = new List<Vector3>();
		// The new lane starts right of the others: for three lanes x = (-5 + 2.5/2*10)/aspectRatio
		// = 7.5/aspectRatio, then slides in.
		GameObject lane = UnityEngine.Object.Instantiate(this.lanePrefab, new Vector3((-this.positionFactor + (this.numberOfLanes - 1f + 0.5f) / (this.numberOfLanes - 1f) * (this.positionFactor * 2f)) / this.aspectRatio, 0f, 0f), base.transform.rotation) as GameObject;
		int randomInstrumentSoundIndex = UnityEngine.Random.Range(0, listOfAllAllowedInstrumentSounds.Count);
		listOfSelectedInstrumentIndexes.Add(listOfAllAllowedInstrumentSounds[randomInstrumentSoundIndex]);
		this.listOfAllAllowedInstrumentSounds.Remove(this.listOfAllAllowedInstrumentSounds[randomInstrumentSoundIndex]);
		int indexOfCurrentInstrument = this.listOfSelectedInstrumentIndexes[numberOfLanes-1];
		Color colorOfCurrentLane = new Color(UnityEngine.Random.Range(0.01f,0.19f), UnityEngine.Random.Range(0.01f,0.19f), UnityEngine.Random.Range(0.01f,0.19f), 1f);
		while (indexOfCurrentInstrument > 0)
		{
			if (indexOfCurrentInstrument >= 25)
			{
				colorOfCurrentLane += new Color(0f, 0f, 0.2f);
				indexOfCurrentInstrument -= 25;
			}
			else if (indexOfCurrentInstrument >= 5)
			{
				colorOfCurrentLane += new Color(0f, 0.2f, 0f);
				indexOfCurrentInstrument -= 5;
			}
			else if (indexOfCurrentInstrument >= 1)
			{
				colorOfCurrentLane += new Color(0.2f, 0f, 0f);
				indexOfCurrentInstrument--;
			}
			else
			{
				break;
			}

		}
		lane.GetComponent<Renderer>().material.SetColor("_Color", colorOfCurrentLane);
		this.laneColors.Add(colorOfCurrentLane);
		this.currentLaneColors.Add(colorOfCurrentLane);
		this.laneTapedColors.Add(colorOfCurrentLane*new Color(0.2f, 0.2f, 0.2f));
		this.laneNotePlayedColors.Add(colorOfCurrentLane*new Color(0.5f, 0.5f, 0.5f));
		this.listOfInstrumentSounds[numberOfLanes-1] = this.listOfAllPossibleInstrumentSounds[this.listOfSelectedInstrumentIndexes[numberOfLanes-1]];
		this.volumeOfSelectedInstrumentSounds[numberOfLanes-1] = this.volumeOfInstrumentSounds[this.listOfSelectedInstrumentIndexes[numberOfLanes-1]];
		Color somethingToBeWhitened = colorOfCurrentLane+laneTapedColors[numberOfLanes-1]+laneNotePlayedColors[numberOfLanes-1]- new Color(1f, 1f, 1f, 1f);
		float averageWhiteness = (somethingToBeWhitened.r + somethingToBeWhitened.b + somethingToBeWhitened.g)/6f;
		if (averageWhiteness > 0)
		{
			laneTapedColors[numberOfLanes-1] += new Color(averageWhiteness/2.5f, averageWhiteness/2.5f, averageWhiteness/2.5f, 0);
			laneNotePlayedColors[numberOfLanes-1] += new Color(averageWhiteness, averageWhiteness, averageWhiteness, 0);
		}
		tapColorTransitions.Add(false);
		noteColorTransitions.Add(false);
		tapTransitionAmounts.Add(0);
		noteTransitionAmounts.Add(0);
		// Width uses the old count so the new lane matches the others until the slide.
		lane.transform.localScale = new Vector3(this.ScaleFactor / this.aspectRatio / (this.numberOfLanes - 1f),100f,1f);
		this.existingLanes.Add(lane);
		this.existingPlayerPosition.Add(new Vector3((-this.positionFactor + (this.numberOfLanes - 1f + 0.5f) / this.numberOfLanes * (this.positionFactor * 2f)) / this.aspectRatio, -4.5f, -2f));
		// Captures where every lane is now and where it must end up, for the FixedUpdate blend.
		for (int i = 0; i < this.numberOfLanes; i++)
		{
			this.oldLanePositions.Add(this.existingLanes[i].transform.position);
			this.oldLaneScales.Add(this.existingLanes[i].transform.localScale);

			this.newLanePositions.Add(new Vector3((-this.positionFactor + (i + 0.5f) / this.numberOfLanes * (this.positionFactor * 2f)) / this.aspectRatio, 0f, 0f));
			this.newLaneScales.Add(new Vector3(this.ScaleFactor / this.aspectRatio / numberOfLanes,100f,1f));
		}
		this.increasingLanes = true;
	}

	public void EndGame()
	{
		// State 2 stops taps, the clock and spawning, and makes the player object remove itself.
		gameState = 2;
		// showAds is only set in Start, so this flag takes effect from the next launch.
		PlayerPrefs.SetInt("FinishedFirstGame", 1);
		if (score > highScore)
		{
			highScore = score;
			PlayerPrefs.SetInt("HighScore", score);
		}
		// adTimer is counted down once per StartGame. When it reaches 0 it is set back to 3 and the
		// interstitial is shown a quarter second later.
		if (adTimer <= 0)
		{
			Debug.Log("ShowAd");
			adTimer = 3;
			Invoke("ShowDelayedAd", 0.25f);
		}
	}

	public void ResetGame()
	{
		increasingLanes = false;
		// Only the lanes are destroyed here; the player destroys itself at game over.
		for (int i = 0; i < this.numberOfLanes; i++)
		{
			Destroy(this.existingLanes[i]);
		}
		beatsPerMinute = 60f;
		numberOfLanes = 2;
		score = 0;
		currentGameTime = 0f;
		lanePlayerIsCurrentlyOn = 0;
		currentLaneIndex = 0;
		currentLaneIncrease = 0f;
		// New lists, so StartGame appends lanes from index 0.
		existingLanes = new List<GameObject>();
		existingPlayerPosition = new List<Vector3>();
		laneColors = new List<Color>();
		laneTapedColors = new List<Color>();
		laneNotePlayedColors = new List<Color>();
		currentLaneColors = new List<Color>();
		tapColorTransitions = new List<bool>();
		noteColorTransitions = new List<bool>();
		tapTransitionAmounts = new List<float>();
		noteTransitionAmounts = new List<float>();
		listOfAllAllowedInstrumentSounds = new List<int>();
		listOfSelectedInstrumentIndexes = new List<int>();
		// The next round's first triangle sequence targets the player's lane.
		theTriangleGenerator.firstSequence = true;
		StartGame();
	}

	/// <summary>
	/// Called by name through Invoke in EndGame.
	/// </summary>
	public void ShowDelayedAd()
	{
		AdManager.GetInstance().ShowInterstitial();
	}
}
