/*
 * Spins its GameObject every frame according to four Inspector flags. isTurn turns it about the x
 * axis. isRot turns it about z, and when isRot is off it turns about y instead. isReverse flips
 * the direction, and doubleSpeed picks 0.6 over 0.1.
 */
using UnityEngine;

public class GearRot : MonoBehaviour
{
	
	public bool isReverse;
	
	public  bool isTurn; 
	
	public  bool isRot; 
	
	
	public bool doubleSpeed;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		// This block and the isRot block below are independent. With isTurn on and isRot off, the
		// object turns about both x and y each frame.
		if(isTurn)
		{
			if(!isReverse)
				if(doubleSpeed)
					transform.Rotate( 0.6f, 0f, 0f * Time.deltaTime);
				else 
					transform.Rotate( 0.1f, 0f, 0f * Time.deltaTime);
			else
				if(doubleSpeed)
					transform.Rotate( - 0.6f, 0f, 0f * Time.deltaTime);
				else 
					transform.Rotate( - 0.1f, 0f, 0f * Time.deltaTime);
			
		}
		
		
		if(isRot)
		{
			if(!isReverse)
				transform.Rotate(0f,0f, 5f * Time.deltaTime);
			else
				transform.Rotate(0f,0f, -5f * Time.deltaTime);
		}
		else
			if(!isReverse)
				if(doubleSpeed)
					transform.Rotate(0f, 0.6f, 0f * Time.deltaTime);
				else 
					transform.Rotate(0f, 0.1f, 0f * Time.deltaTime);
			else
				if(doubleSpeed)
					transform.Rotate(0f, -0.6f, 0f * Time.deltaTime);
				else 
					transform.Rotate(0f, -0.1f, 0f * Time.deltaTime);

	}
	
	
}
