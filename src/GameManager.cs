/*
 * Tracks how a level ends. Completing it has Score save the level score and shows the completion
 * UI. A failed run reloads the active scene after restartDelay seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public bool levelHasEnded;

    public GameObject completeLevelUI;

    public bool gameHasEnded = false;

    public float restartDelay = 2f;

    public void CompleteLevel() {
      levelHasEnded = true;    
      //save score
      FindObjectOfType<Score>().CompleteLevel();

      completeLevelUI.SetActive(true);
    }

    public void RestartLevel() {
      // gameHasEnded stays true until the scene reloads, so repeated calls schedule only one
      // reload.
      if(gameHasEnded == false){
        gameHasEnded = true;
        
        //restart
        Invoke("Restart" , restartDelay);
        
      }
    }

    void Restart()
    {
       SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Quit() {
      Application.Quit();
    }
}
