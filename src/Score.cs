/*
 * Computes the level score each frame as the player's z position minus obstacle penalties and
 * distance travelled. It shows that score until the level ends. On completion it adds the score to
 * the game total in GlobalControl and then resets its own totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{

  public Text scoreText;
  public float scorePenaltyTotal;
  public float levelScoreTotal;
  public float gameScoreTotal;
  public float obsticleScorePenalty = 100f;
  

  void Start(){
    gameScoreTotal = GlobalControl.Instance.gameScoreTotal;
    
  }

  void Update()
  {

    DisplayScore();
    CalculateScore();
    
  }

  void DisplayScore(){
    if (FindObjectOfType<GameManager>().levelHasEnded == false){
      scoreText.text = "Score: " + (System.Convert.ToString((int)levelScoreTotal));
    }
  }

  public void SaveScore(){
    GlobalControl.Instance.gameScoreTotal = GlobalControl.Instance.gameScoreTotal + levelScoreTotal; 
    GlobalControl.Instance.levelScoreTotal = levelScoreTotal;

  }
  
  public void ApplyScorePenalty(){
    scorePenaltyTotal = obsticleScorePenalty + scorePenaltyTotal;

  }

  public void CompleteLevel(){
    // Saves before the reset, otherwise zero would be stored.
    SaveScore();

    scorePenaltyTotal = 0;
    levelScoreTotal = 0;
  }

  public void CalculateScore(){
    // Example: z = 300, one obstacle hit (100) and 205 units travelled gives 300 - 100 - 205 = -5.
    levelScoreTotal = (FindObjectOfType<PlayerMovement>().transform.position.z - scorePenaltyTotal) - FindObjectOfType<PlayerMovement>().distanceTravelled;
    }
}
