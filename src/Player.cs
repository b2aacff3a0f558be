using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.BallX;

public class Player : MonoBehaviour
{
	public Rigidbody2D ballPrefab;
	public float speed = 10;
	int nRemainingBalls;
	List<Rigidbody2D> balls = new List<Rigidbody2D> ();
	public int GetNRemainingBalls ()
	{
		return nRemainingBalls;
	}
	public void SetNRemainingBalls (int n)
	{
		nRemainingBalls = n;
	}
	// Replaces the balls held with n new ones
	public void SetUpBalls1 (int n)
	{
		foreach (Rigidbody2D ball in balls)
			Destroy (ball.gameObject);
		balls.Clear ();
		for (int i = 0; i < n; i++)
			balls.Add (Instantiate (ballPrefab, transform));
	}
	public void SubscribeToInputManagers ()
	{
		foreach (InputManager inputManager in FindObjectsOfType<InputManager> ()) {
			// Unsubscribe first, so that the shot is subscribed once
			inputManager.Released -= Shoot;
			inputManager.Released += Shoot;
		}
	}
	// Sends every ball towards the released point
	void Shoot (Vector3 point)
	{
		foreach (Rigidbody2D ball in balls)
			ball.velocity = (point - transform.position).normalized * speed;
	}
}
