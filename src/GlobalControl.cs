using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalControl : MonoBehaviour
{
	//This is another reference to this GameObject so we can set all the variables to what we want them to save as
	public static GlobalControl Instance;

	//Whatever is in these Variables will stay between scenes.
	public float gameScoreTotal;
	public float levelScoreTotal;
	
	void Awake () {
		//If no instance of this GameObject exists, then we want to save it as the only one. If one already exists, then we just delete this one
		if (Instance == null) {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}
}
