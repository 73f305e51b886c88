/*
 * Turns touches into changes on this object's SmoothFollow camera. One finger dragged inside
 * TouchBox turns the view and changes its height, and two fingers pinch to change its distance.
 * Each delta is measured against touch positions stored from the previous frame. A change in
 * finger count restarts that tracking, and TouchDeactive stops all handling.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour {
	/// <summary>
	/// Slot 0 holds the single finger or the first of two, and slot 1 the second. A filled slot 0
	/// with an empty slot 1 marks a one-finger drag in progress.
	/// </summary>
	private Vector2?[] oldTouchPositions = {
		null,
		null
	};
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private bool isActive = true;
	private Vector2 insidePoints;
	public RectTransform TouchBox;

	private bool isRotating;
	/// <summary>
	/// Damping is restored to this value when all fingers lift, while a one-finger drag sets it to
	/// 10.
	/// </summary>
	private float lastDampingValue = 3f;

	public void TouchActive(){
			isActive = true;
	}
	public void TouchDeactive(){
		isActive = false;
	}

	void Update () {
		if(!isActive){
			return;

		}
		if(Input.touchCount == 0){
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
			GetComponent<UnityStandardAssets.Utility.SmoothFollow>().rotationDamping = this.lastDampingValue;
		}
		else if(Input.touchCount == 1){
			// A new touch, or a drop from two fingers to one, only records the start point, so
			// that frame applies no jump.
			if(oldTouchPositions[0] == null || oldTouchPositions[1] != null){
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = null;
			}
			else{
				//Get touch position
				Vector2 newTouchPosition = Input.GetTouch (0).position;

				// The null camera converts the screen point as for a Screen Space Overlay canvas,
				// and the rect test then keeps only drags that land inside TouchBox.
				if (RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchBox, newTouchPosition, null, out insidePoints  )) {
					if (TouchBox.rect.Contains(insidePoints)) {
						//Rotation
						GetComponent<UnityStandardAssets.Utility.SmoothFollow>().rotationDamping = 10;
						// A horizontal drag of 60 pixels turns RotationY by 1.
						GetComponent<UnityStandardAssets.Utility.SmoothFollow>().RotationY += (newTouchPosition.x - oldTouchPositions[0].Value.x) / 60;
						//Change verticle view
					}
				}

				if (RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchBox, newTouchPosition, null, out insidePoints  )) {
					if (TouchBox.rect.Contains(insidePoints)) {
						// Dragging down 60 pixels raises the height by 1. The change is applied
						// only while the height is within 1 to 12, and the clamp below then pulls
						// any overshoot back into range.
						if (GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height >= 1 && GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height <= 12) {
							GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height += (oldTouchPositions[0].Value.y - newTouchPosition.y) / 60; 
						}
						if (GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height <= 1) {
							GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 1;
						}
						else if (GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height >= 12) {
							GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height = 12;
						}
					
					}
				}
				// The drag goes on from where the finger is now, so only the movement since the last
				// frame turns and tilts the camera.
				oldTouchPositions[0] = newTouchPosition;
			}
		}
		else{
			// The first frame with two or more fingers only stores the pair and their separation.
			if(oldTouchPositions[1] == null){
				
				oldTouchPositions[0] = Input.GetTouch (0).position;
				oldTouchPositions[1] = Input.GetTouch (1).position;
				oldTouchVector = (Vector2) (oldTouchPositions[0] - oldTouchPositions[1]);
				oldTouchDistance = oldTouchVector.magnitude;
			}
			else{
				Vector2 screen = new Vector2 (GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);
				Vector2[] newTouchPositions = {
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
				Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
				float newTouchDistance = newTouchVector.magnitude;

				if(RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchBox, newTouchPositions[0], null, out insidePoints )){
					if (TouchBox.rect.Contains (insidePoints)) {
						if (GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance >= 1.5f && GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance <= 15.0f) {
							// Spreading the fingers 100 pixels further apart cuts the distance by
							// 1, and the checks below hold it between 1.5 and 15.
							GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance -= ((newTouchDistance - oldTouchDistance) / 100); 
						}
						if (GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance > 15.0f){
							GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 15.0f;
						}
						if (GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance < 1.5f){
							GetComponent<UnityStandardAssets.Utility.SmoothFollow>().distance = 1.5f;
						}
						// The stored pair is updated only while the first finger is inside
						// TouchBox, so a pinch that goes outside is later measured from the last
						// pair stored inside.
						oldTouchPositions[0] = newTouchPositions[0];
						oldTouchPositions[1] = newTouchPositions[1];
						oldTouchVector = newTouchVector;
						oldTouchDistance = newTouchDistance;
					}
				}
			}
		}
	}
}
