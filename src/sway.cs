/*
 * Rocks the object's local rotation back and forth between the left and right Euler angles at
 * speed degrees per second, turning round each time it reaches one end.
 */
using UnityEngine;

public class sway : MonoBehaviour {
	
	
	public float speed = 1.0f;//the loop speed
	public Vector3 left = Vector3.zero;
	public Vector3 right = Vector3.zero;
	
	public bool randomizeSeedAndDirection = false;
	private bool playReverse = false;
	public Vector2 randomSpeed = new Vector2(0.5f, 2.0f);
	
	// Use this for initialization
	void Start () 
	{

		
		if(randomizeSeedAndDirection)
		{						
			// For ints the upper bound is excluded, so seed is 0 or 1: 0 negates left and keeps
			// right, 1 keeps left and negates right, mirroring the swing at random; speed is also
			// drawn from randomSpeed.
			int seed =Random.Range(0,2);
			
			left = new Vector3(left.x * ((seed<1)? -1 : 1), left.y * ((seed<1)? -1 : 1),left.z * ((seed<1)? -1 : 1));
			right = new Vector3(right.x * ((seed<1)? 1 : -1f), right.y * ((seed<1)? 1 : -1), right.z * ((seed<1)? 1 : -1));
			speed = Random.Range(randomSpeed.x, randomSpeed.y);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(playReverse == false)	
		{				
			transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(right), speed * Time.deltaTime);
			// RotateTowards lands on the target once it is within one step, so this comparison is
			// met and the direction flips.
			if(transform.localRotation == Quaternion.Euler(right))
			{												
				playReverse = true;				
			}
		}
		else
		{							
			transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(left), speed * Time.deltaTime);	

			if(transform.localRotation == Quaternion.Euler(left))
			{
				playReverse = false;			
			}
		}
	}
}
