using UnityEngine;

public class EndTrigger : MonoBehaviour
{
  public GameManager gameManager;
  public Score score;
  
  public void OnTriggerEnter(Collider collisionInfo){
    // Only an object tagged Player completes the level.
    if(collisionInfo.GetComponent<Collider>().tag == "Player"){
      gameManager.CompleteLevel();
    }
  } 
}
