/*
 * Runs a moving vehicle obstacle in three phases inside FixedUpdate. First it waits for PrefabNode
 * to hand over its spawned object, then moves that object ahead in z and picks speeds from the
 * player's current speed. Next it waits until this controller is less than 80 units ahead of the
 * player. Finally it moves the object each step in m_MoveDirection while its speed climbs to a
 * cap. GameManager's StopDynamicLocomotion flag pauses all of this, and OnDisable clears the
 * object and flags so a reused instance starts again at the first phase.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Obstacle Scripts/DynamicLocomotive Controller")]
public class DynamicLocomotive_Controller : MonoBehaviour {
	public enum MoveDir{
		Forward,
		Backward,
		Left,
		Right,
		None
	}
	private Transform DynamicLocoObject;
	private bool LocoObjectCreated = false;
	public MoveDir m_MoveDirection = MoveDir.Backward;
	public ObjectNode PrefabNode;
	public Transform m_Trigger;
	public bool LocomotiveActivated = false;

	Player_Controller PIC;
	private float LocoMoveSpeed = 10;
	private float MaxLocoMoveSpeed = 15;
	private BoxCollider TriggerBoxCollider;
	private static string Empty_Prefab_Path = "InGame/Prefabs/Items/EmptyPrefab";
	private GameObject EmptyPrefab;


	void OnEnable(){
		PIC = Player_Controller.Instance;
		// Adds a kinematic Rigidbody so trigger events fire without physics moving the object;
		// the first enable adds it and later enables keep it.
		if(!GetComponent<Rigidbody>()) gameObject.AddComponent<Rigidbody>().isKinematic = true;
		// SetDynamicLocoMotivePos overwrites this cap once the object is taken, since each of its
		// branches assigns MaxLocoMoveSpeed.
		if (Player_Controller.Instance.MoveSpeed > 26) {
			MaxLocoMoveSpeed = 25;
		}
		if(MaxLocoMoveSpeed < 20){
			MaxLocoMoveSpeed = 20;	
		}
		if(m_Trigger == null){
			m_Trigger = Utils.FindChildByName(transform,"TriggerPrefab");
		}
		LocomotiveActivated = false;
	}

	void OnDisable(){
		StopAllCoroutines();
		LocomotiveActivated = false;
		DynamicLocoObject = null;
		LocoObjectCreated = false;
	}

	private void SetDynamicLocoMotivePos(){
		if(DynamicLocoObject){
			float m_Offset = Player_Controller.Instance.MoveSpeed;
			// Faster players give the object a smaller head start: at MoveSpeed 25 it moves 60 - 7
			// = 53 units ahead and accelerates from 12 toward 16.
			if (m_Offset <= 22) {
				m_Offset = 0;
				MaxLocoMoveSpeed = 15;
				LocoMoveSpeed = 10;
			} else if (m_Offset <= 24) {
				m_Offset = 5;
				MaxLocoMoveSpeed = 15;
				LocoMoveSpeed = 10;
				
			} else if (m_Offset <= 26) {
				m_Offset = 7;
				MaxLocoMoveSpeed = 16;
				LocoMoveSpeed = 12;
				
			} else if (m_Offset <= 28) {
				m_Offset = 10;
				MaxLocoMoveSpeed = 17;
				LocoMoveSpeed = 13;
				
			} else if (m_Offset <= 30) {
				m_Offset = 10;
				MaxLocoMoveSpeed = 18;
				LocoMoveSpeed = 14;
				
			} else {
				m_Offset = 10;
				MaxLocoMoveSpeed = 20f;
				LocoMoveSpeed = 15;
			}
			Vector3 TempPos = DynamicLocoObject.position;
			TempPos.z += (60 - m_Offset);
			DynamicLocoObject.transform.position = TempPos;
			DynamicLocoObject.gameObject.SetActive(true);
		}
		if(m_Trigger){
			// Hides the trigger child once the object is placed.
			m_Trigger.gameObject.SetActive(false); 
		}
	}

	void FixedUpdate(){
		if(GameManager.Instance.StopDynamicLocomotion){
			return;
		}
		// LocoObjectCreated stops this branch after the object is taken; until then the node is
		// polled every physics step.
		if(!LocoObjectCreated && DynamicLocoObject == null){
			GameObject p = PrefabNode.GetPrefabObject();
			if (p != null) {
				DynamicLocoObject = p.transform;
				LocoObjectCreated = true;
				SetDynamicLocoMotivePos();
			}
		}else if(!LocomotiveActivated){
			Vector3 PlayerPos = PIC.getPlayerPostion();
			if(transform.position.z - PlayerPos.z < 80){
				LocomotiveActivated = true;
			}
		}else if(DynamicLocoObject){
			// Speed rises by 0.1 per physics step, not per second.
			LocoMoveSpeed += 0.1f;
			if(LocoMoveSpeed > MaxLocoMoveSpeed){
				LocoMoveSpeed = MaxLocoMoveSpeed;	
			}
			if(m_MoveDirection == MoveDir.Forward){
				// Inside FixedUpdate Time.deltaTime returns the fixed step, so each step covers
				// speed times that step; MoveDir.None leaves the object still.
				DynamicLocoObject.transform.Translate( Vector3.forward * (Time.deltaTime * LocoMoveSpeed));		
			}
			else if(m_MoveDirection == MoveDir.Backward){
				DynamicLocoObject.transform.Translate( -Vector3.forward * (Time.deltaTime *(LocoMoveSpeed)));		
			}else if(m_MoveDirection == MoveDir.Left){
				DynamicLocoObject.transform.Translate( Vector3.left * (Time.deltaTime * (LocoMoveSpeed)));						
			}else if(m_MoveDirection == MoveDir.Right){
				DynamicLocoObject.transform.Translate( Vector3.right * (Time.deltaTime * (LocoMoveSpeed)));						
			}
		}
	}
		
}
