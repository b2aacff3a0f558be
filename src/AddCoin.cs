using UnityEngine;

namespace TalroDor.BallX;

// Power-up that gives a coin
public class AddCoin : MonoBehaviour
{
}
