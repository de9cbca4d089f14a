/*
 * Shows the last saved level score, truncated to an int, once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScoreDisplay : MonoBehaviour
{
 public Text scoreText;
 
 void Start()
 {
 scoreText.text = (System.Convert.ToString((int)GlobalControl.Instance.levelScoreTotal));
 }
}
