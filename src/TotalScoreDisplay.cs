/*
 * Shows the game's running total score, as an int, once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalScoreDisplay : MonoBehaviour
{
 public Text scoreText;
 
 void Start()
 {
 scoreText.text = (System.Convert.ToString((int)GlobalControl.Instance.gameScoreTotal));
 }
}
