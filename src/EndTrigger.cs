using UnityEngine;

public class EndTrigger : MonoBehaviour
{
  public GameManager gameManager;
  public Score score;
  
  public void OnTriggerEnter(Collider collisionInfo){
    // Only an object tagged Player completes the level, and only once.
    if(collisionInfo.tag == "Player" && gameManager.levelHasEnded == false){
      gameManager.CompleteLevel();
    }
  } 
}
