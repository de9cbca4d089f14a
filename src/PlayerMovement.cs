/*
 * Moves and turns the player's Rigidbody from keyboard and mouse input. Update reads W/A/S/D into
 * flags, adds up mouse rotation and tracks distance travelled. FixedUpdate turns the flags into
 * velocity changes and restarts the level once the body falls below y = -1. It then applies the
 * summed rotations and clears them. Splitting the work this way lets input read every frame reach
 * the physics step.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float forwardForce = 500f;
    public float sidewaysForce = 200f;
    public float backwardForce = 200f;
    public float jumpForce = 30f;
    /// <summary>
    /// Score subtracts this running total, so any movement, including sideways or backward, lowers
    /// the score.
    /// </summary>
    public float distanceTravelled = 1f;
    

    
    
    public Rigidbody rb;
    
    private Vector3 lastPosition;
    private Vector3 forwardRotation = Vector3.zero;
    private Vector3 rotation = Vector3.zero;

    private float lookSensitivity = 5f;

    private bool forwardKeyInput = false;
    private bool leftKeyInput = false;
    private bool rightKeyInput = false;
    private bool backKeyInput = false;


    void Start(){
      lastPosition = transform.position;
      // Replaces any Rigidbody assigned in the inspector with the one on this object.
      rb = GetComponent<Rigidbody>();
      
      
    }
    void Update()
    {

      bool forwardPressed = Input.GetKey("w");
      bool leftPressed = Input.GetKey("a");
      bool rightPressed = Input.GetKey("d");
      bool backPressed = Input.GetKey("s");

      float _yAxis = Input.GetAxisRaw("Mouse Y");

      CalculateDistanceTravelled();

      if (forwardPressed == true) {
        forwardKeyInput = true;
      } else{
        forwardKeyInput = false;
      }

      if (leftPressed == true) {
        leftKeyInput = true;
      } else{
        leftKeyInput = false;
      }

      if (rightPressed == true) {
        rightKeyInput = true;
      } else{
        rightKeyInput = false;
      }

      if (backPressed == true) {
        backKeyInput = true;
      } else{
        backKeyInput = false;
      }
      
      GetYRotationAxis();

      // Mouse Y pitches the body around its x axis.
      Vector3 _forwardRotation = new Vector3(_yAxis, 0.0f, 0.0f) * lookSensitivity;
      ForwardRotation(_forwardRotation);
      

      
    }

    void FixedUpdate()
    {
      if(forwardKeyInput) {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, 500 adds 10
        // units/s of forward speed per step. VelocityChange ignores mass.
        rb.AddForce(0 , 0 , forwardForce * Time.deltaTime, ForceMode.VelocityChange);
      }

      if (leftKeyInput) {
        rb.AddForce(-sidewaysForce * Time.deltaTime, 0 , 0, ForceMode.VelocityChange);
      }

      if (rightKeyInput) {
        rb.AddForce(sidewaysForce * Time.deltaTime, 0 , 0, ForceMode.VelocityChange);
      }

      if (backKeyInput) {
        rb.AddForce(0, 0 , -backwardForce * Time.deltaTime, ForceMode.VelocityChange);
      }
      
      // This fires on every step while the body stays below -1. GameManager's gameHasEnded flag
      // limits it to one reload.
      if (rb.position.y < -1){   
        FindObjectOfType<GameManager>().RestartLevel();      
      }

      // Both rotations apply the mouse input that Update has gathered since the last physics step.
      PerformYMovement();
      PerformXMovement();
    
    }

   public void CalculateDistanceTravelled(){
      // Accumulates the distance moved each frame.
      distanceTravelled += Vector3.Distance(transform.position , lastPosition ) ;      
      // Without this update, each frame would add the whole distance from the start position.
      lastPosition = transform.position;
    }



    void GetYRotationAxis(){
      bool LeftShiftKey = Input.GetKey(KeyCode.LeftShift);

      float _xAxis = Input.GetAxisRaw("Mouse X");

      if(LeftShiftKey){
        // With Left Shift held, mouse X rolls around z instead of turning around y. It is negated
        // and not scaled by lookSensitivity.
        Vector3 _rotation = new Vector3(0f, 0f, -_xAxis);
        Rotate(_rotation);
        
      }else{
        Vector3 _rotation = new Vector3(0f, _xAxis, 0f) * lookSensitivity;
        Rotate(_rotation);
      }
    }
   
    //Rotate Camera around Y axis
    public void Rotate (Vector3 _rotation)
    {
      // Adds rather than assigns, because Update can run several times between physics steps.
      rotation += _rotation;
      }

    //Rotate on Forward axis
    public void ForwardRotation (Vector3 _forwardRotation)
    {
      forwardRotation += _forwardRotation;
      }
  
    void PerformYMovement(){
      
      rb.MoveRotation(rb.rotation * Quaternion.Euler (rotation));
      // Cleared so the same rotation is not applied again on the next step.
      rotation = Vector3.zero;
      
    }

    void PerformXMovement(){
      rb.MoveRotation(rb.rotation *  Quaternion.Euler (forwardRotation));
      forwardRotation = Vector3.zero;
      
    }
}
