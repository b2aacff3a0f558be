/*
 * Saves and restores a game in progress as JSON in "gameinfo.dat" under
 * Application.persistentDataPath, covering scores, coins, health, experience, the player's
 * position and ball count, and one entry per child of the scene object named "Grid". GameControl
 * keeps a single instance across scene loads. Save gathers live state from Utils, GameManager, the
 * player and the grid, updates the HUD, then writes the file. Load reads it back, refreshes the
 * HUD, places the player and rebuilds every saved cell through GameManager; with no file it shows
 * the first tutorial text and starts a new game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.IO;
using TalroDor.BallX;


/// <summary>
/// Serialized shape of the save file; the array fields are parallel, so index i in each of them
/// describes the same grid child.
/// </summary>
[System.Serializable]
class PlayerData
{
	public int bestScore;
	public int score;
	public int coins;
	public float health;
	public float experience;
	public float [] xpos;
	public float [] ypos;
	public float [] zpos;
	public string [] name;
	public int [] type;
	public int [] numberText;
	public float [] rcolor;
	public float [] gcolor;
	public float [] bcolor;
	public float [] acolor;
	// Store player variables
	public float playerxPos;
	public float playeryPos;
	public float playerzPos;
	public int playerBallCount;
}

public class GameControl : MonoBehaviour 
{
	/// <summary>
	/// Shared instance set by the first Awake; later copies in a loaded scene destroy their own
	/// GameObject.
	/// </summary>
	public static GameControl control;
	public float health;
	public float experience;
	public int bestScore;
	public int score;
	public int coins;
	/// <summary>
	/// Indexed by the saved type code, so its order must follow the codes Save assigns: 0 Square, 1
	/// Triangle, 2 Triangle90, 3 Triangle180, 4 Triangle270, 5 Circle.
	/// </summary>
	public List<Cell> BrickPrefabs;
	public AddBall addBall;
	public AddCoin addCoin;
	public List<Transform> t;
	public List<GameObject> g;
	public UIManager uiManager;
	public GameManager gameManager;
	public float playerxPos;
	public float playeryPos;
	public float playerzPos;
	public int playerBallCount;
	public Player player;

	void Awake()
	{
		// Not destroyed when loading next scene.
		if (control == null)
		{
			DontDestroyOnLoad (gameObject);
			control = this;
		}
		// There can only be one clone
		else if (control != this)
		{
			Destroy (gameObject);
		}
		// Initialize list of filled cells
		g = new List<GameObject>();
		// Use the reflection-based serializer
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
	}
	public void Save()
	{
		StreamWriter file = File.CreateText(Application.persistentDataPath + "/gameinfo.dat");
		// Refresh best and current score
		bestScore = Utils.GetBestScore();
		coins = Utils.GetCoins ();
		score = GameManager.cScore;
		PlayerData data = new PlayerData();
		// Save values of the player.
		data.health = health;
		data.experience = experience;
		data.bestScore = bestScore;
		data.score = score;
		data.coins = coins;
		// get player position and ball count
		data.playerxPos = player.transform.position.x;
		data.playeryPos = player.transform.position.y;
		data.playerzPos = player.transform.position.z;
		data.playerBallCount = player.GetNRemainingBalls ();
		// Refresh screen
		uiManager.SetHUDBestScore (bestScore);
		uiManager.SetHUDCurrentScore (score);
		uiManager.SetHUDCoins (coins);
		// Get transform components from the grid.
		GameObject grid = GameObject.Find ("Grid");
		// Every array is sized to the grid's child count, so an empty grid writes empty arrays.
		int count = grid.transform.childCount;
		data.xpos = new float[count];
		data.ypos = new float[count];
		data.zpos = new float[count];
		data.name = new string[count];
		data.type = new int[count];
		data.numberText = new int[count];
		data.rcolor = new float[count];
		data.gcolor = new float[count];
		data.bcolor = new float[count];
		data.acolor = new float[count];
		// Information from the Bricks and Power Ups
		for (int i = 0; i < count; i++) {
			// Access to every child
			GameObject child = grid.transform.GetChild (i).gameObject;
			data.xpos [i] = child.transform.position.x;
			data.ypos [i] = child.transform.position.y;
			data.zpos [i] = child.transform.position.z;
			data.name [i] = child.name;
			// Find components from every cell
			string name = child.name;
			string baseName;
			// Brick names carry a suffix after "(Clone)"; dropping two chars maps
			// "Square(Clone)_7" to "Square(Clone)" and "Square(Clone)_12" to "Square(Clone)_",
			// which is why each test accepts both forms.
			if (name == "AddBall(Clone)" || name == "AddCoin(Clone)")
				baseName = name;
			else // Remove last two chars
				baseName = name.Substring (0, name.Length - 2);
			// A name matching none of these keeps the array defaults: type 0, count 0 and all
			// colour channels 0.
			if (baseName == "Square(Clone)" || baseName == "Square(Clone)_") {
				data.type [i] = 0;
			} else if (baseName == "Triangle(Clone)" || baseName == "Triangle(Clone)_") {
				data.type [i] = 1;
			} else if (baseName == "Triangle90(Clone)" || baseName == "Triangle90(Clone)_") {
				data.type [i] = 2;
			} else if (baseName == "Triangle180(Clone)" || baseName == "Triangle180(Clone)_") {
				data.type [i] = 3;
			} else if (baseName == "Triangle270(Clone)" || baseName == "Triangle270(Clone)_") {
				data.type [i] = 4;
			} else if (baseName == "Circle(Clone)" || baseName == "Circle(Clone)_") {
				data.type [i] = 5;
			}
			if (baseName == "Square(Clone)" || baseName == "Square(Clone)_" ||
				baseName == "Triangle(Clone)" || baseName == "Triangle(Clone)_" ||
				baseName == "Triangle90(Clone)" || baseName == "Triangle90(Clone)_" ||
				baseName == "Triangle180(Clone)" || baseName == "Triangle180(Clone)_" ||
				baseName == "Triangle270(Clone)" || baseName == "Triangle270(Clone)_" ||
				baseName == "Circle(Clone)" || baseName == "Circle(Clone)_") {
				// Brick entries record the Cell's hit count and its colour channels.
				data.numberText [i] = child.GetComponent<Cell> ().Count;
				data.rcolor [i] = child.GetComponent<Cell> ().Color.r;
				data.gcolor [i] = child.GetComponent<Cell> ().Color.g;
				data.bcolor [i] = child.GetComponent<Cell> ().Color.b;
				data.acolor [i] = child.GetComponent<Cell> ().Color.a;
			} 
			else if (baseName == "AddBall(Clone)" || baseName == "AddBall(Clone)_") {
				data.numberText [i] = 0;
				data.rcolor [i] = 1.0f;
				data.gcolor [i] = 1.0f;
				data.bcolor [i] = 1.0f;
				data.acolor [i] = 1.0f;
			}
			else if (baseName == "AddCoin(Clone)" || baseName == "AddCoin(Clone)_") {
				data.numberText [i] = 0;
				data.rcolor [i] = 1.0f;
				data.gcolor [i] = 1.0f;
				data.bcolor [i] = 1.0f;
				data.acolor [i] = 1.0f;
			}
		}
		// JsonUtility writes PlayerData's public fields; the writer is closed right after so the
		// text is flushed to disk.
		file.Write (JsonUtility.ToJson (data));
		file.Close ();
	}
	public void Load()
	{
		if (File.Exists (Application.persistentDataPath + "/gameinfo.dat")) {
			StreamReader file = File.OpenText(Application.persistentDataPath + "/gameinfo.dat");
			PlayerData data = JsonUtility.FromJson<PlayerData> (file.ReadToEnd ());
			file.Close ();
			// Get values from saved data.
			health = data.health;
			experience = data.experience;
			bestScore = data.bestScore;
			score = data.score;
			// Copied into the static score so play resumes from the saved value.
			GameManager.cScore = score;
			coins = data.coins;
			// Refresh screen
			uiManager.SetHUDBestScore (bestScore);
			uiManager.SetHUDCurrentScore (score);
			uiManager.SetHUDCoins (coins);
			// Get player position and ball count
			playerxPos = data.playerxPos;
			playeryPos = data.playeryPos;
			playerzPos = data.playerzPos;
			playerBallCount = data.playerBallCount;
			// SetupPlayer reads the position and ball count fields assigned just above, so those
			// must be set before this pair of calls.
			gameManager.SetUpPlayers ();
			SetupPlayer ();
			// Loops over the name array and reads the other arrays at the same index, relying on
			// Save having written them all with one length.
			int count = data.name.Length;
			for (int i = 0; i < count; i++) {
				string name = data.name [i];
				string baseName;
				if (name == "AddBall(Clone)" || name == "AddCoin(Clone)")
					baseName = name;
				else // Remove last two chars
					baseName = name.Substring (0, name.Length - 2);
				// Same two-char trimming as in Save; names matching no case are skipped, so
				// nothing is created for them.
				switch (baseName) {
					case "Square(Clone)":
					case "Square(Clone)_":
					case "Triangle(Clone)":
					case "Triangle(Clone)_":
					case "Triangle90(Clone)":
					case "Triangle90(Clone)_":
					case "Triangle180(Clone)":
					case "Triangle180(Clone)_":
					case "Triangle270(Clone)":
					case "Triangle270(Clone)_":
					case "Circle(Clone)":
					case "Circle(Clone)_":
						// The saved type code picks the prefab from BrickPrefabs, and the saved
						// count is passed along with the full original name.
						gameManager.CreateSavedBrick (data.xpos[i],data.ypos[i],data.zpos[i],BrickPrefabs[data.type[i]],
							data.name[i], data.numberText[i]);
						break;
					case "AddBall(Clone)":
					case "AddBall(Clone)_":
						gameManager.CreateSavedPowerUpBall (data.xpos[i],data.ypos[i],data.zpos[i],addBall,
							data.name[i]);
						break;
					case "AddCoin(Clone)":
					case "AddCoin(Clone)_":
						gameManager.CreateSavedPowerUpCoin(data.xpos[i],data.ypos[i],data.zpos[i],addCoin,
							data.name[i]);
						break;
				}
			}
		}
		// Load from scratch
		else {
			uiManager.ShowTutorialText1();
			gameManager.StartGame();
		}
	}

	/// <summary>
	/// Moves the player to the stored position, applies the stored ball count to both the remaining
	/// count and the ball setup, then subscribes the player to input; Load calls it after filling
	/// those fields.
	/// </summary>
	public void SetupPlayer()
	{
		// Set up the player
		player.transform.position = new Vector3 (playerxPos, playeryPos, playerzPos);
		player.SetNRemainingBalls (playerBallCount);
		player.SetUpBalls1 (playerBallCount);
		player.SubscribeToInputManagers ();
	}

} // class GameControl
