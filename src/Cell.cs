using UnityEngine;

namespace TalroDor.BallX;

// A brick on the Grid
public class Cell : MonoBehaviour
{
	// The hits it still takes
	public int Count;
	public Color Color;
}
