using UnityEngine;

/// <summary>
/// Clickable track switch: every click rotates the arm 90 degrees one way and the next click turns
/// it back, toggling TurnCollider and the on/off visuals.
/// </summary>
public class SwitcherScript01 : MonoBehaviour {

	bool switchToggle;
	public GameObject TurnCollider; // this turn collider is for the arm turn collider
	public GameObject ArmModel;
	public GameObject SwitchOnObject;
	public GameObject SwitchOffObject;
	bool inCollider;
	GameObject Bar1;
	string direction;
	public bool Left;
	public bool Right;
	public AudioClip gateclick;
	public GameObject LevelControl;
	LevelControl levelcontrolscript;
	
	// Use this for initialization
	void Start () {
		// LevelControl is optional; when it is missing, the arrow is not turned off on click.
		if (GameObject.Find ("LevelControl") != null)
		{
		 LevelControl = GameObject.Find ("LevelControl");
		 levelcontrolscript = LevelControl.GetComponent<LevelControl>();
		}
		
		switchToggle = true;
		TurnCollider.SetActive (true);
		SwitchOnObject.renderer.enabled = true;
		SwitchOffObject.renderer.enabled = false;
	}
	
	void ActivateSwitch (){
		if (switchToggle){
			// Left and Right turn in opposite directions; if both are set the rotations cancel,
			// and if neither is set a click changes no state.
			if (Left){
				ArmModel.transform.Rotate (0,0,-90); //rotate he arm
				TurnCollider.SetActive (false);  // this is the removal of the collider called TurnCollider on the ArmModel
				switchToggle = false;
			}
			
			if (Right){
				ArmModel.transform.Rotate (0,0,90); //rotate he arm
				TurnCollider.SetActive (false);  // this is the removal of the collider called TurnCollider on the ArmModel
				switchToggle = false;
			}
		}
		
		else
		{
			if (Left){
				ArmModel.transform.Rotate (0,0,90);//rotate he arm the other way
				TurnCollider.SetActive (true);   // this is the reset of the collider called TurnCollider on the ArmModel
				switchToggle = true;
			}
			
			if(Right){
				ArmModel.transform.Rotate (0,0,-90);//rotate he arm the other way
				TurnCollider.SetActive (true);  // this is the reset of the collider called TurnCollider on the ArmModel
				switchToggle = true;
			}
		}
	}
	
	void OnMouseOver(){
		inCollider = true;
	}
	
	void OnMouseExit (){
		inCollider = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Clicks are read in Update while the pointer is over this collider, using the state from
		// OnMouseOver and OnMouseExit.
		if (inCollider && Input.GetMouseButtonDown (0)){
			ActivateSwitch ();
			if (levelcontrolscript != null)
				levelcontrolscript.TurnOffArrow();
			audio.PlayOneShot (gateclick);
			
			// The visuals are set from switchToggle after ActivateSwitch, so they show the new
			// state.
			if (switchToggle){
				SwitchOnObject.renderer.enabled = true;
				SwitchOffObject.renderer.enabled = false;
			}
			
			else {
				SwitchOnObject.renderer.enabled = false;
				SwitchOffObject.renderer.enabled = true;
			}
			
		}
	}
}
