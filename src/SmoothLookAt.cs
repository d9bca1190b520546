/*
 * Turns this object toward a target in LateUpdate, after the frame's movement. Awake forces the
 * instant mode, so the damped branch runs only if smooth is set true after Awake.
 */
using UnityEngine;
	
	public class SmoothLookAt : MonoBehaviour {
		public Transform target;
		Color  color;
		private Transform _myTransform;
		public float damping = 6.0f;
		public bool smooth = true;
		
	
		public float minDistance = 10f;
		private float alpha = 1;
		
		void Awake() {
			_myTransform = transform;
			smooth = false;
		}
		
		
		
		// Use this for initialization
		void Start () {

		}
		
		void LateUpdate () {
			if ( target ) {
				if ( smooth ){
					// Look at and dampen the rotation
					Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
					Vector3 euler = rotation.eulerAngles;
					// The damped rotation is offset 15 degrees to the left in yaw, so it settles
					// beside the target rather than on it.
					euler.y -= 15f;
					rotation = Quaternion.Euler(euler);
					_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
				}
				else {
					// Just lookat
					transform.LookAt(target);

					// alpha eases toward 0 within minDistance and toward 1 beyond it.
					float distance = Vector3.Distance(target.position, _myTransform.position);
					if (distance < minDistance) {
						alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2);
					} else {
						alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * 2);
					}
				}
					    
			}
		}
	}
