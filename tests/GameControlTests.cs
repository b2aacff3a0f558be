using System.IO;
using System.Linq;
using System.Text.Json;
using TalroDor.BallX;
using UnityEngine;
using Xunit;

public class GameControlTests
{
	public GameControlTests ()
	{
		// A new run: an empty save folder and no GameControl yet
		System.Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ()));
		foreach (GameControl old in Object.FindObjectsOfType<GameControl> ())
			Object.Destroy (old.gameObject);
		GameControl.control = null;
	}
	static string Saved ()
	{
		return File.ReadAllText (Application.persistentDataPath + "/gameinfo.dat");
	}
	static string Fields (params string [] names)
	{
		return string.Join (" ", names.Select (name => JsonDocument.Parse (Saved ()).RootElement.GetProperty (name).GetRawText ()));
	}
	// Each shape's prefab gets its own colour, so that a saved colour tells the prefab
	static GameControl LoadPaintedScene ()
	{
		GameControl control = Program.LoadScene ();
		for (int i = 0; i < control.BrickPrefabs.Count; i++)
			control.BrickPrefabs [i].Color = new Color (i, 0.25f, 0.5f, 0.75f);
		return control;
	}
	// Two bricks, both power-ups, the scores and the player's place and balls
	static void Play (GameControl control)
	{
		File.WriteAllText (Application.persistentDataPath + "/BestScore", "40");
		File.WriteAllText (Application.persistentDataPath + "/Coins", "5");
		control.gameManager.CreateSavedBrick (1, 2, 0, control.BrickPrefabs [1], "Triangle(Clone)_3", 4);
		control.gameManager.CreateSavedBrick (3, 2, 0, control.BrickPrefabs [4], "Triangle270(Clone)_12", 7);
		control.gameManager.CreateSavedPowerUpBall (0, 1, 0, control.addBall, "AddBall(Clone)");
		control.gameManager.CreateSavedPowerUpCoin (2, 1, 0, control.addCoin, "AddCoin(Clone)_12");
		GameManager.cScore = 12;
		control.player.transform.position = new Vector3 (2, -4, 0);
		control.player.SetNRemainingBalls (3);
	}
	static void AssertHUD (UIManager ui)
	{
		Assert.Equal ("40 12 5", ui.bestScoreText.text + " " + ui.currentScoreText.text + " " + ui.coinsText.text);
	}

	[Fact]
	public void OnlyTheFirstGameControlSurvivesSceneLoads ()
	{
		GameControl first = Program.LoadScene ();
		Program.LoadScene ();
		Assert.Same (first, Assert.Single (Object.FindObjectsOfType<GameControl> ()));
		Assert.Same (first, GameControl.control);
	}

	[Fact]
	public void SaveWritesScoresPlayerAndGrid ()
	{
		GameControl control = LoadPaintedScene ();
		Play (control);
		control.gameManager.gameObject.SendMessage ("OnApplicationQuit");
		Assert.Equal ("[1,4,0,0] [4,7,0,0]", Fields ("type", "numberText"));
		Assert.Equal ("[1,4,1,1] [0.25,0.25,1,1] [0.5,0.5,1,1] [0.75,0.75,1,1]", Fields ("rcolor", "gcolor", "bcolor", "acolor"));
		Assert.Equal ("2 -4 0 3 12 40", Fields ("playerxPos", "playeryPos", "playerzPos", "playerBallCount", "score", "bestScore"));
		AssertHUD (control.uiManager);
	}

	[Fact]
	public void LoadRestoresSavedGame ()
	{
		Play (LoadPaintedScene ());
		GameControl.control.Save ();
		string saved = Saved ();
		GameManager.cScore = 0;
		GameControl.control = null;
		GameControl control = LoadPaintedScene ();
		control.gameManager.gameObject.SendMessage ("Start");
		AssertHUD (control.uiManager);
		Assert.False (control.uiManager.tutorialText1.activeSelf);
		// A release of the button sends the balls towards it
		Input.mousePosition = new Vector3 (2, 0, 0);
		Input.buttonReleased = true;
		GameObject.Find ("InputManager").SendMessage ("Update");
		Input.buttonReleased = false;
		Assert.Equal (10, control.player.transform.GetChild (2).gameObject.GetComponent<Rigidbody2D> ().velocity.y);
		// Names, places, counts, prefab colours, player and score come back as they were saved
		control.Save ();
		Assert.Equal (saved, Saved ());
	}

	[Fact]
	public void NewGameShowsTutorialAndFirstRow ()
	{
		GameManager.cScore = 12;
		GameControl control = LoadPaintedScene ();
		control.gameManager.gameObject.SendMessage ("Start");
		Assert.True (control.uiManager.tutorialText1.activeSelf);
		Assert.Equal (0, GameManager.cScore);
		Assert.Equal (1, control.player.GetNRemainingBalls ());
		control.Save ();
		// Each brick's name is read back as the shape of the prefab it was made from
		Assert.Equal (Fields ("type"), Fields ("rcolor"));
		Assert.Matches (@"^\[1(,1)+\] \[4(,4)+\]$", Fields ("numberText", "ypos"));
	}
}
