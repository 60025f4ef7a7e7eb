/*
 * Marks a spot in an obstacle layout and runs a coroutine loop, started in Start, that asks
 * ObjectManager.GetFreePrefab for an object once the player is within 150 units in z. After that,
 * every two seconds, it checks whether the object has fallen Destroy_Offset units behind the
 * player or been deactivated. DestroyNode hides the object, any DynamicLocomotive_Controller
 * parent and the node itself, and disabling the node does the same. Re-enabling the node clears
 * its flags and reruns Start so the loop begins again. A node first reached too late is skipped
 * rather than spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectNode : MonoBehaviour {
	/*
	The script sits on a parent node and basically controls the creation of prefabs.
	*/
	public enum Type{
		Barricade_Large,
		Barricade_Small,
		Barricade_Phonebooth,
		Barricade_Under_Construction,
		Barrier_Dustbin,
		Barrier_IceCream,
		Barrier_StreetLamp,
		Barrier_Traffic_Sign,
		Barrier_Water_Arc,
		Bump_Road,
		Loco_Bus,
		Loco_Taxi,
		Loco_Truck_1,
		Loco_Truck_2,
		Loco_TruckChase,
		Loco_TruckFull,
		Loco_TruckLadder,
		ShortTunnel_L,
		ShortTunnel_M,
		ShortTunnel_R,
		Coin_Set,
		Star,
		Power_Set,
		Coin,
		Bench,
		Stunt_Bar,
		Steel_Bar_Short,
		Steel_Bar_Long,
		Ramp_Short,
		Ramp_Long,
		Loco_Bus_Big,	
		Loco_TruckFull_Big,
		Loco_Bus_2,
		Loco_Bus_3,
		Loco_TruckFull_2,
		Loco_TruckFull_3,
		Hump,	
		NONE

	}

	public Type ObjType = Type.NONE;
	public ObstaclePrefab_Controller ObstacleController;
	/// <summary>
	/// Distance in z behind the player at which the object is released; Start raises it for longer
	/// object types.
	/// </summary>
	public int Destroy_Offset = 20;

	private DynamicLocomotive_Controller Dync_Parent;
	private GameObject PrefabObject;
	private bool ObjectDestroyed = false;
	private bool ObjectCreated = false;
	private bool NodeStarted = false;
	private GameObject EditorObject;

	void Awake(){
		if(ObstacleController == null){
			GameObject ParentObject = Utils.FindParentByTag(transform,"ObstaclePrefab");
			if(ParentObject != null){
				ObstacleController = ParentObject.GetComponent<ObstaclePrefab_Controller>();
			}
		}
	}

 	void Start () {
		gameObject.tag = "ObjectNode";
		// The _2 types keep 25 because none of the later checks match them; the other types listed
		// below get larger values.
		if(ObjType == Type.Loco_Bus_2 || ObjType == Type.Loco_TruckFull_2){
			Destroy_Offset = 25;	
		}

		if(ObjType == Type.Steel_Bar_Long || ObjType == Type.Ramp_Long){
			Destroy_Offset = 50;
		}else if(ObjType == Type.Loco_Bus_3 || ObjType == Type.Loco_TruckFull_3){
			Destroy_Offset = 60;			
		}else if(ObjType == Type.Loco_Bus_Big || ObjType == Type.Loco_TruckFull_Big){
			Destroy_Offset = 70;		
		}else if(ObjType == Type.Bump_Road){
			Destroy_Offset = 70;		
		}

		if (transform.parent != null) {
			Dync_Parent = transform.parent.GetComponent<DynamicLocomotive_Controller>();
		}
		// OnDisable stops the previous loop before OnEnable reruns Start, so only one loop runs at
		// a time.
		StartCoroutine(UpdateInLoop());
		NodeStarted = true;
	}

	public GameObject GetPrefabObject(){
		return PrefabObject;
	}

	void OnDisable(){
		StopAllCoroutines();
		DestroyNode();
	}

	void OnEnable(){
		ObjectDestroyed = false;
		ObjectCreated = false;
		// Start runs once, so a node enabled again for reuse runs it again to take up its parent
		// link and its loop.
		if(NodeStarted){ Start(); }
	}

	IEnumerator UpdateInLoop(){
		while(true){
			// Once DestroyNode or a skipped spawn sets ObjectDestroyed, the loop ends until the
			// node is re-enabled.
			if(ObjectDestroyed){
				yield break;
			}
			if(!ObjectCreated){
				CheckForPrefabCreation();
			}else{
				CheckForPrefabDestroy();
				// Creation is polled every frame; destruction is checked every two seconds.
				yield return new WaitForSeconds(2f);
			}
			yield return null;
		}
	}

	void CheckForPrefabDestroy(){
		if(!PrefabObject){
			return;
		}
		if(PrefabObject.activeInHierarchy){
			Vector3 PlayerPos = Player_Controller.Instance.getPlayerPostion();

			if(PrefabObject.transform.position.z < (PlayerPos.z - Destroy_Offset)){
				DestroyNode();
			}
		}else if(ObjectCreated && !PrefabObject.activeInHierarchy){
			DestroyNode();
		}
	}

	void CheckForPrefabCreation(){
		if(PrefabObject != null){ return;}
		if(ObjectCreated){ return;	}
		Vector3 PlayerPos = Player_Controller.Instance.getPlayerPostion();		
		// Example: node at z 400 and player at 260 give a gap of 140, which is under 150 and not
		// under 100, so the object is fetched. With the player at 310 the gap is 90 and the player
		// is past z 160, so the node is marked destroyed without spawning.
		if((transform.position.z - PlayerPos.z) < 150 ){
			if(((transform.position.z - PlayerPos.z) < 100) && PlayerPos.z > 160){
				ObjectDestroyed = true;
			}else{
				// Without a controller or a manager nothing is fetched, and the check repeats next
				// frame.
				if(ObstacleController != null && ObjectManager.Instance != null){
					PrefabObject = ObjectManager.Instance.GetFreePrefab(this);
					// Set even if GetFreePrefab returns null; the destroy check then returns early
					// each time because no object is held.
					ObjectCreated = true;
				}
			}
		}
	}

	public void DestroyNode(){
		ObjectDestroyed = true;
		if(PrefabObject) { PrefabObject.SetActive(false); }
		PrefabObject = null;
		// Deactivating the parent also runs its OnDisable, which resets its state.
		if(Dync_Parent) {	Dync_Parent.gameObject.SetActive(false);	}
		Dync_Parent = null;
		gameObject.SetActive(false);

	}

	void OnDrawGizmos() {	
		if(EditorObject != null){
			DestroyImmediate(EditorObject);
		}
	}

	GameObject getObject(Type Objtype){
		return null;
	}
}
