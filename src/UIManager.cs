/*
 * Holds the HUD's score, coin and tutorial objects and writes integers into them as decimal
 * strings. Every reference must be set before its setter runs, since each setter writes through
 * its field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.BallX;

public class UIManager : MonoBehaviour
{
	public Text bestScoreText;
	public Text currentScoreText;
	public Text coinsText;
	public GameObject tutorialText1;
	public void SetHUDBestScore (int bestScore)
	{
		bestScoreText.text = bestScore.ToString ();
	}
	public void SetHUDCurrentScore (int score)
	{
		currentScoreText.text = score.ToString ();
	}
	public void SetHUDCoins (int coins)
	{
		coinsText.text = coins.ToString ();
	}
	public void ShowTutorialText1 ()
	{
		tutorialText1.SetActive (true);
	}
}
