/*
 * Each time a layout block is enabled, it may mirror the block across x. An even roll flips the
 * sign of x for direct children, and for children tagged as parents it flips their own children
 * instead. Every descendant is then reactivated. GetObstacleEndPosition returns the point
 * Obstacle_Length units ahead in z.
 */
using UnityEngine;

public class ObstaclePrefab_Controller : MonoBehaviour {
	public float Obstacle_Length = 72;
	public bool Dont_Create_Editor_Objects = true;
	public bool Allow_Shuffling = true;
	
	void Awake () {
	
	}

	void OnEnable(){
		if(Allow_Shuffling){
			// Range(1,11) yields 1 to 10, five of which are even, so the block is mirrored half
			// the time.
			int Rand_num = Random.Range(1,11);
			if(Rand_num%2 == 0){
				for(int m=0;m<transform.childCount;m++){
					
					Transform child = transform.GetChild(m);
					// If the object was a Loco Parent then handle it a special way
					if(child.tag == "Loco_Parent"){
						ChangeChildPositions(child);
					}else if(child.tag == "Coin_Parent"){
						ChangeChildPositions(child);
					}else if(child.tag == "Barricade_Parent"){
						ChangeChildPositions(child);
					}else if( child.tag == "FP_Parent"){
						ChangeChildPositions(child);
					}else{
						Vector3 TempPos = child.transform.position;
						// Children at x 0 stay put; because world position is used, the mirror is
						// about world x 0.
						if(Mathf.Abs(TempPos.x) > 0){
							TempPos.x = TempPos.x * -1 ;
							child.transform.position = TempPos;
						}
					}
				}
			}
		}
		// The true argument includes inactive children, so objects hidden during the last use come
		// back.
		Transform[] allChildren = GetComponentsInChildren<Transform>(true);
		foreach (Transform child in allChildren) {
			child.gameObject.SetActive(true);
		}

	}

	void ChangeChildPositions(Transform parent){
		for(int k = 0; k< parent.childCount;k++){
			Transform child = parent.GetChild(k);
			Vector3 TempPos = child.transform.position;
			if(Mathf.Abs(TempPos.x) > 0){
				TempPos.x = TempPos.x * -1 ;
				child.transform.position = TempPos;					
			}
		}
	}

	public Vector3 GetObstacleEndPosition(){
		Vector3 t1 = transform.position;
		t1.z+=Obstacle_Length;
		return t1;
	}
	void OnDrawGizmos() {	
	}
}
