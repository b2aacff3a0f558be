using UnityEngine;

namespace TalroDor.BallX;

// Power-up that gives a ball
public class AddBall : MonoBehaviour
{
}
