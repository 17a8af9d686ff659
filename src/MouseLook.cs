/*
 * Turns the transform from mouse or first-touch movement in one of three axis modes. Each frame it
 * accumulates and clamps angles in the fields and writes them to localEulerAngles. Start sets the
 * starting X angle from initX.
 */
using UnityEngine;

/// MouseLook rotates the transform based on the mouse delta.
/// Minimum and Maximum values can be used to constrain the possible rotation
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float initX = -90F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;

	float rotationY = 0F;
	float rotationX = 0F;
	
	void Update (){
		if (axes == RotationAxes.MouseXAndY)
		{
			// This local variable shadows the field, so in this mode yaw is read back from the
			// transform each frame and is not clamped.
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			if(Input.touchCount>0){
				Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
				// Touch deltas are in pixels and scaled by 0.1: with sensitivity 15, a 4-pixel
				// drag turns 6 degrees.
				rotationX += deltaPos.x * sensitivityX*0.1f;
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
				// In this mode the accumulated value drives the X euler angle, and the Z angle is
				// preserved.
				transform.localEulerAngles = new Vector3(rotationX, 0, transform.localEulerAngles.z);
			}else{
				rotationX += Input.GetAxis("Mouse X") * sensitivityX;
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
				transform.localEulerAngles = new Vector3(rotationX, 0, transform.localEulerAngles.z);
			}
		}
		else if(Input.touchCount>0){
			Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
			rotationY += deltaPos.y* sensitivityY*0.1f;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			// The remaining mode writes rotationY to the Z euler angle and keeps Y.
			transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, rotationY);
		}else{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, rotationY);
		}
	}
	
	void Start (){
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		
		rotationX = initX;
	}	
}
