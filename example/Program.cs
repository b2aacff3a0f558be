/*
 * Builds the game scene in code and drives one run of it. LoadScene clears the scene, then creates
 * the grid, HUD texts, input manager, player with its ball prefab, game manager and GameControl,
 * wires their references and returns the GameControl. Main sends Start to the GameManager, which
 * loads a saved game or starts a new one. It then prints the resulting HUD, sends
 * OnApplicationQuit to save, and prints the saved file.
 */
using System.Collections.Generic;
using System.IO;
using TalroDor.BallX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part: lays out the game scene in code and sends the messages that Unity sends
public static class Program
{
	public static GameControl LoadScene ()
	{
		SceneManager.LoadScene ("Game");
		// GameManager.Create finds this object by name and parents every brick and power-up under
		// it.
		new GameObject ("Grid");
		UIManager uiManager = new GameObject ("UIManager").AddComponent<UIManager> ();
		uiManager.bestScoreText = new GameObject ("BestScore").AddComponent<Text> ();
		uiManager.currentScoreText = new GameObject ("CurrentScore").AddComponent<Text> ();
		uiManager.coinsText = new GameObject ("Coins").AddComponent<Text> ();
		uiManager.tutorialText1 = new GameObject ("TutorialText1");
		// Starts hidden, so the printed flag tells whether starting the game showed the tutorial.
		uiManager.tutorialText1.SetActive (false);
		new GameObject ("InputManager").AddComponent<InputManager> ();
		Player player = new GameObject ("Player").AddComponent<Player> ();
		// Player.SetUpBalls1 instantiates copies of this body as children of the player.
		player.ballPrefab = new GameObject ("Ball").AddComponent<Rigidbody2D> ();
		GameManager gameManager = new GameObject ("GameManager").AddComponent<GameManager> ();
		gameManager.player = player;
		GameControl control = new GameObject ("GameControl").AddComponent<GameControl> ();
		control.uiManager = uiManager;
		control.gameManager = gameManager;
		control.player = player;
		// In the order of Save's type codes 0-5
		control.BrickPrefabs = new List<Cell> ();
		foreach (string shape in new [] { "Square", "Triangle", "Triangle90", "Triangle180", "Triangle270", "Circle" })
			control.BrickPrefabs.Add (new GameObject (shape).AddComponent<Cell> ());
		control.addBall = new GameObject ("AddBall").AddComponent<AddBall> ();
		control.addCoin = new GameObject ("AddCoin").AddComponent<AddCoin> ();
		return control;
	}

	static void Main ()
	{
		GameControl control = LoadScene ();
		control.gameManager.gameObject.SendMessage ("Start");
		UIManager ui = control.uiManager;
		System.Console.WriteLine ("HUD: best " + ui.bestScoreText.text + ", score " + ui.currentScoreText.text + ", coins " + ui.coinsText.text + "; tutorial shows: " + ui.tutorialText1.activeSelf);
		// Saving on quit writes gameinfo.dat, which the next line reads back.
		control.gameManager.gameObject.SendMessage ("OnApplicationQuit");
		System.Console.WriteLine (File.ReadAllText (Application.persistentDataPath + "/gameinfo.dat"));
	}
}
