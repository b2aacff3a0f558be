using UnityEngine;

namespace TalroDor.BallX;

public class GameManager : MonoBehaviour
{
	// The score of the game in play
	public static int cScore;
	const int columns = 7;
	public Player player;
	// Restores the saved game, or starts a new one
	void Start ()
	{
		GameControl.control.Load ();
	}
	void OnApplicationQuit ()
	{
		GameControl.control.Save ();
	}
	// New-game defaults: the start position and one ball
	public void SetUpPlayers ()
	{
		player.transform.position = new Vector3 (0, -4, 0);
		player.SetNRemainingBalls (1);
		player.SetUpBalls1 (1);
	}
	public void StartGame ()
	{
		cScore = 0;
		SetUpPlayers ();
		player.SubscribeToInputManagers ();
		// A first row: one brick of a random shape in each column, named as Save reads it back
		for (int column = 0; column < columns; column++) {
			Cell prefab = GameControl.control.BrickPrefabs [Random.Range (0, GameControl.control.BrickPrefabs.Count)];
			CreateSavedBrick (column, 4, 0, prefab, prefab.name + "(Clone)_" + column, 1);
		}
	}
	public void CreateSavedBrick (float x, float y, float z, Cell prefab, string name, int count)
	{
		Create (x, y, z, prefab, name).Count = count;
	}
	public void CreateSavedPowerUpBall (float x, float y, float z, AddBall prefab, string name)
	{
		Create (x, y, z, prefab, name);
	}
	public void CreateSavedPowerUpCoin (float x, float y, float z, AddCoin prefab, string name)
	{
		Create (x, y, z, prefab, name);
	}
	// A copy of the prefab on the Grid, at (x, y, z)
	T Create<T> (float x, float y, float z, T prefab, string name) where T : Component
	{
		T cell = Instantiate (prefab, GameObject.Find ("Grid").transform);
		cell.transform.position = new Vector3 (x, y, z);
		cell.name = name;
		return cell;
	}
}
