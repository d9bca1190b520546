/*
 * Moves objects around a looping chain of PathPoint children, each frame stepping every visible
 * mover toward its next point and turning it that way. Start cuts the mover count by quality
 * level, drops children onto the ground, and starts a delayed setup. That setup spaces the movers
 * evenly along the points and sets done, which Update waits for. When onlyThisToMove is named Ship
 * or carrier, movement pauses while the helicopter is landed.
 */
using UnityEngine;
using System.Collections;

public class PathMoveController : MonoBehaviour {
	public int qtde = 1;
	public float speed = 1f;
	public float turningSpeed = 0.01f;
	public GameObject[] objsToMove;
	public GameObject onlyThisToMove; 
	PathToMove[] toMove; 
	PathPoint[] lstPoints;
	int[] iAtual,iNext;
	Vector2[] d0, d1;
	float[] maxDistance;
	public bool moveRigidyBody;
	// The Rigidibody of each toMove item
	Rigidbody[] toMoveRigidiBody;
	public float groundOffset = 0f;
	private bool done = false;
	private MissionController missioncontroller;
	private bool notmoveinland = false;
	private Quaternion newRotation;
	private float spd, d;

	void Start () {
		missioncontroller = FindObjectOfType<MissionController> ();
		// Quality levels 0 and 1 divide qtde by 3 when it is above 2 (9 becomes 3). Levels 2 and 3
		// halve it when above 1 (5 becomes 2). Integer division applies.
		if (QualitySettings.GetQualityLevel () < 2)
		{
			if (qtde > 2)
				qtde = qtde / 3;
		}
		else if (QualitySettings.GetQualityLevel () < 4 && qtde > 1)
			qtde = qtde / 2;

		if (onlyThisToMove != null)
		{
			if (onlyThisToMove.name == "Ship" || onlyThisToMove.name == "carrier")
			{
				notmoveinland = true;
			}
		}

		// Puts each direct child on the first collider hit straight below it, raised by
		// groundOffset.
		if (gameObject.tag != "Car") {
			RaycastHit hit;
			
			foreach (Transform child in transform) {
				if (Physics.Raycast(child.position, Vector3.down, out hit)) {
					Vector3 fixedY = hit.point;
					fixedY.y +=groundOffset; // add offset
					child.position = fixedY;
				}
			}
		}
		
		//give it some time to load all the waypoints
		StartCoroutine (delay ());
	}
	
	
	IEnumerator delay()
	{
		yield return new WaitForSeconds (0.1f);
		lstPoints = gameObject.GetComponentsInChildren<PathPoint>();
		toMove = new PathToMove[qtde];
		iAtual = new int[qtde];
		iNext = new int[qtde];
		d0 = new Vector2[qtde];
		d1 = new Vector2[qtde];
		maxDistance = new float[qtde];
		toMoveRigidiBody = new Rigidbody[qtde];
		// check how many gameobjects and instantiate then equaly distributed
		int step =  lstPoints.Length / toMove.Length;
		if(step == 0) step = 1; // step can be 0 so just set as 1
		
		for (int i = 0; i < toMove.Length; i++) {
			iAtual[i] = (step * i) % lstPoints.Length;
			iNext[i] = iAtual[i];
			iNext[i] += 1;
			if (iNext[i] >= lstPoints.Length)
				iNext[i] = 0;
			
			GameObject obj = null;
			
			if(objsToMove != null && objsToMove.Length > 0)
			{
				int indice = i % objsToMove.Length;
				obj = (GameObject) Instantiate (objsToMove[indice], lstPoints [iAtual[i]].myTransform.position, Quaternion.identity);
			}
			else
			{
				obj = onlyThisToMove;
			}

			obj.transform.parent = gameObject.transform;
			toMove [i] = obj.GetComponent<PathToMove> ();
			
			toMove [i].transform.LookAt (lstPoints[iNext[i]].myTransform.position);
			// Four times the mean local scale: a scale of (1,2,3) gives 8, the horizontal distance
			// at which the mover retargets.
			float m =  toMove [i].transform.localScale.x + toMove [i].transform.localScale.y
				+ toMove [i].transform.localScale.z;
			m = m / 3f;
			m = m * 4f;
			maxDistance [i] =  m;
			// A missing Rigidbody is added kinematic and without gravity, so physics does not push
			// the mover.
			if (moveRigidyBody) {
				if(toMove[i].gameObject.GetComponent<Rigidbody>() == null){
					Rigidbody rg = toMove[i].gameObject.AddComponent<Rigidbody>();
					rg.useGravity = false;
					rg.isKinematic = true;
				}
				toMoveRigidiBody[i] = toMove[i].gameObject.GetComponent<Rigidbody>();
			}

		}
		done = true;
	}
	
	void Update () {

		if (missioncontroller.HelicopterInGame != null)
		{
			if (notmoveinland)
			{
				if (missioncontroller.HelicopterInGame.GetComponent<ChopperController>().isLanded)
					return;
			}
		}

		if (done) {
			// we move all toMove in the array
			spd = speed * Time.deltaTime;
			for (int i = 0; i < toMove.Length; i++) {
				// Invisible movers neither move nor advance to the next point.
				if (toMove [i].visibleOrNot.objectIsVisible) {
					d0 [i].x = toMove [i].myTransform.position.x;
					d0 [i].y = toMove [i].myTransform.position.z;
					
					d1 [i].x = lstPoints [iNext [i]].myTransform.position.x;
					d1 [i].y = lstPoints [iNext [i]].myTransform.position.z;
					
					// Measured in the x/z plane only, so height differences do not delay switching
					// points.
					float d = Vector2.Distance (d0 [i], d1 [i]);
					float step = spd;
					if (d < step) {
						step = d;
					}
					
					Vector3 nextPosition = Vector3.MoveTowards (toMove [i].myTransform.position, lstPoints [iNext [i]].myTransform.position, step);
					
					toMove [i].transform.position = nextPosition;
					
					if (!toMove [i].rotated) {
						// rotation
						newRotation = Quaternion.Slerp(toMove [i].myTransform.rotation, 
						                                   Quaternion.LookRotation(lstPoints [iNext [i]].myTransform.position - toMove[i].transform.position
						                                                  ), turningSpeed);
						// Turning stops once a frame's Slerp changes yaw by 0.1 degrees or less.
						// The rotated flag stays true until the next point switch.
						if(Mathf.Abs(newRotation.eulerAngles.y -  toMove[i].transform.rotation.eulerAngles.y) > 0.1f)
						{
							// rotate
							toMove [i].myTransform.rotation = newRotation;
						}
						else
							toMove [i].rotated = true;
					}
					
					// Inside maxDistance the mover targets the following point, wraps from the
					// last index to 0, and turning resumes.
					if (d < maxDistance [i]) {
						iAtual [i] = iNext [i];
						iNext [i] += 1;
						if (iNext [i] >= lstPoints.Length)
							iNext [i] = 0;
						toMove [i].rotated = false;
					}
				}
			}
		}
	}
	
}
