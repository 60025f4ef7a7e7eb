using UnityEngine;

/// <summary>
/// The runner: moves ahead along +z through its CharacterController, changes between five lanes,
/// jumps and rolls on swipes, and decides what an obstacle hit means (no hit, shield, stumble or
/// crash). The model child carries AnimationManager; the chaser child carries Female_Controller and
/// FemaleAnimationManager.
/// </summary>
[AddComponentMenu("Scripts/Player Scripts/Player Controller")]
public class Player_Controller : MonoBehaviour {

	public enum LanePosition{
		FootPath_1,
		Lane_Left,
		Lane_Middle,
		Lane_Right,
		FootPath_2
	}

	public static Player_Controller Instance;

	/// <summary>
	/// Lane x is (lane index - 2) · LaneWidth, so with 2.5 the five lanes lie at -5, -2.5, 0, 2.5
	/// and 5, left to right.
	/// </summary>
	public float LaneWidth = 2.5f;
	public const float JumpHeight = 2.2f;
	public float StartSpeed = 20f;

	public LanePosition CurrentLane = LanePosition.Lane_Middle;
	public float MoveSpeed;
	public CharacterController CharController;
	public bool FastRunActive;
	public bool isRoll;
	public bool isJump;
	public bool isBarSlide;

	private const float Gravity = 50f;
	// Sideways speed of a lane change; one lane takes LaneWidth / LaneChangeSpeed seconds, about
	// 0.2 s. A hit during that time is a stumble.
	private const float LaneChangeSpeed = 12f;
	private const float TopSpeed = 32f;
	// Units per second added to MoveSpeed each second, so 20 to 32 takes two minutes.
	private const float SpeedRise = 0.1f;
	// Seconds the chaser stays close after a stumble; a second stumble within them is a crash.
	private const float StumbleWindow = 3f;
	// Seconds from a crash to the second-chance popup.
	private const float CrashDelay = 1f;
	// A swipe down in the air drops at this many times the jump's take-off speed.
	private const float DropFactor = 2f;
	// The controller's height while rolling, as a part of its normal height.
	private const float RollHeightPart = 0.5f;
	// How far behind the runner ClearObstaclesInFront still clears.
	private const float ClearBehind = 10f;
	private const float CoinHitTime = 0.3f;
	private const float FreezeTime = 1f;
	private const string CoinHitName = "CoinHit";

	private bool Alive = true;
	private bool ShieldOn;
	private LanePosition PreviousLane = LanePosition.Lane_Middle;
	private float VerticalSpeed;
	private Vector3 StartPosition;
	private float NormalHeight;
	private Vector3 NormalCenter;

	// The chaser is close while this counts down after a stumble.
	private float ChaseTimeLeft;

	private GameObject CoinHitObject;
	private float CoinHitTimer;

	private bool Frozen;
	private float FreezeTimer;
	private Vector3 FreezeCameraPosition;
	private Quaternion FreezeCameraRotation;
	private Vector3 FreezeCameraOffset;

	private bool FastRunTracked;
	private float FastRunEndZ;

	private AnimationManager PlayerAnim;
	private Female_Controller Chaser;
	private FemaleAnimationManager ChaserAnim;

	void Awake(){
		Instance = this;
		CharController = GetComponent<CharacterController>();
		StartPosition = transform.position;
		NormalHeight = CharController.height;
		NormalCenter = CharController.center;
		MoveSpeed = StartSpeed;
	}

	void Start(){
		PlayerAnim = FirstInChildren<AnimationManager>();
		Chaser = FirstInChildren<Female_Controller>();
		ChaserAnim = FirstInChildren<FemaleAnimationManager>();
		Transform coinHit = Utils.FindChildByName(transform, CoinHitName);
		if(coinHit != null){
			CoinHitObject = coinHit.gameObject;
			CoinHitObject.SetActive(false);
		}
	}

	void Update(){
		float dt = Time.deltaTime;

		UpdateCoinHit(dt);
		UpdateFreeze(dt);

		if(!Alive){
			// A crash in the air still comes down to the ground.
			if(!CharController.isGrounded){
				VerticalSpeed -= Gravity * dt;
				CharController.Move(new Vector3(0f, VerticalSpeed * dt, 0f));
			}
			return;
		}
		if(!GameManager.Instance.IsPlayerRunning){
			return;
		}

		Vector3 move = Vector3.zero;

		if(!Frozen){
			if(MoveSpeed < TopSpeed){
				MoveSpeed = Mathf.Min(MoveSpeed + SpeedRise * dt, TopSpeed);
			}
			move.z = MoveSpeed * dt;
		}

		float x = transform.position.x;
		move.x = Mathf.MoveTowards(x, LaneX(CurrentLane), LaneChangeSpeed * dt) - x;

		// On the ground a small downward speed keeps the controller grounded.
		if(CharController.isGrounded && VerticalSpeed <= 0f){
			VerticalSpeed = -1f;
		}else{
			VerticalSpeed -= Gravity * dt;
		}
		move.y = VerticalSpeed * dt;

		SetControllerLow(isRoll || isBarSlide);
		CharController.Move(move);

		UpdateChaser(dt);
		UpdateFastRun();
	}

	public Vector3 getPlayerPostion(){
		return transform.position;
	}

	public bool PlayerAlive(){
		return Alive;
	}

	/// <summary>
	/// Starts a run from the start position in the middle lane. The fast-run offer shows for 6
	/// seconds.
	/// </summary>
	public void InitiatePlayer(){
		PutAtStart();
		if(Chaser){
			// The chaser starts close and falls back as the run begins.
			Chaser.CancelChasePlayer();
		}
		GameManager.Instance.StartPlayerRunning();
		FastRun.Instance.FastPanel.SetActive(true);
		FastRun.Instance.StartCoroutine("DisableFastButton");
	}

	#region Swipes
	void OnSwipeLeft(){
		if(IsInRun()){
			if(CurrentLane > LanePosition.FootPath_1){
				PreviousLane = CurrentLane;
				CurrentLane = CurrentLane - 1;
				PlayerAnim.TurnLeft();
				ChaserAnim.animationState = ChaserAnim.TurnLeft;
			}
		}else if(IsInMainMenu()){
			PlayerManager.Instance.SwipeLeft();
		}
	}

	void OnSwipeRight(){
		if(IsInRun()){
			if(CurrentLane < LanePosition.FootPath_2){
				PreviousLane = CurrentLane;
				CurrentLane = CurrentLane + 1;
				PlayerAnim.TurnRight();
				ChaserAnim.animationState = ChaserAnim.TurnRight;
			}
		}else if(IsInMainMenu()){
			PlayerManager.Instance.SwipeRight();
		}
	}

	void OnSwipeUp(){
		if(!IsInRun() || !CharController.isGrounded){
			return;
		}
		VerticalSpeed = JumpSpeed();
		isJump = true;
		PlayerAnim.Jump();
		ChaserAnim.Jump();
		Mgr_Missions.Instance.UpdateJumpCount();
	}

	void OnSwipeDown(){
		if(!IsInRun()){
			return;
		}
		if(CharController.isGrounded){
			PlayerAnim.Roll();
		}else{
			// A quick drop to the ground that ends in a slide.
			VerticalSpeed = -JumpSpeed() * DropFactor;
			PlayerAnim.JumpDownAndSlide();
		}
		Mgr_Missions.Instance.UpdateRollCount();
	}
	#endregion

	#region Obstacles
	/// <summary>
	/// Only objects with an Obstacle_Controller on them or a parent count; the helper triggers that
	/// obstacles carry (jump-over detectors, slider entries and exits) are not hits.
	/// </summary>
	void OnTriggerEnter(Collider Target){
		if(!Alive || !GameManager.Instance.IsPlayerRunning){
			return;
		}
		GameObject hit = Target.gameObject;
		if(hit.GetComponent<JumpOverDetector_Controller>() || hit.GetComponent<SliderEntry>() || hit.GetComponent<SliderExit>()){
			return;
		}
		Obstacle_Controller obstacle = FindObstacle(hit.transform);
		if(obstacle == null){
			return;
		}

		if(obstacle.OBC_Type == Obstacle_Controller.ObstacleType.Jumpable && !CharController.isGrounded){
			return;
		}
		if(obstacle.OBC_Type == Obstacle_Controller.ObstacleType.Duckable && (isRoll || isBarSlide)){
			Mgr_Missions.Instance.UpdateBarrierRollCount();
			return;
		}

		if(ShieldOn){
			// Knocked out of the way; a pooled obstacle's node puts it away once it is inactive.
			obstacle.gameObject.SetActive(false);
			return;
		}

		if(IsChangingLane()){
			if(ChaseTimeLeft > 0f){
				Crash(true);
			}else{
				Stumble();
			}
		}else{
			Crash(false);
		}
	}

	Obstacle_Controller FindObstacle(Transform hit){
		Transform t = hit;
		while(t != null){
			Obstacle_Controller obstacle = t.GetComponent<Obstacle_Controller>();
			if(obstacle != null){
				return obstacle;
			}
			t = t.parent;
		}
		return null;
	}

	/// <summary>
	/// Back to the lane it came from, with the chaser close and a camera shake.
	/// </summary>
	void Stumble(){
		CurrentLane = PreviousLane;
		ChaseTimeLeft = StumbleWindow;
		Mgr_Missions.Instance.UpdateStumbleCount();
		Chaser.ChasePlayer();
		Camera_Controller.Instance.ActiveShake();
	}

	void Crash(bool FromStumble){
		Alive = false;
		GameManager.Instance.IsPlayerRunning = false;
		ChaseTimeLeft = 0f;
		// Their state functions would replay the run clips over the death and the smash.
		PlayerAnim.animationState = PlayerAnim.DoNothing;
		ChaserAnim.animationState = null;
		if(FromStumble){
			PlayerAnim.DeadFallDown();
		}else{
			PlayerAnim.DeadStuck();
		}
		Chaser.ActivateSmash();
		ChaserAnim.Smash();
		Invoke("ShowRestartChance", CrashDelay);
	}

	void ShowRestartChance(){
		RestartChance_Controller.Instance.InitiateRestartChance();
	}
	#endregion

	public void PlayBarSlideAnimation(){
		isBarSlide = true;
		PlayerAnim.Bar_Slide();
	}

	public void PlayRunSlideAnimation(){
		isBarSlide = false;
		PlayerAnim.animationState = PlayerAnim.Run;
	}

	public void ShowCoinHit(){
		if(CoinHitObject == null){
			return;
		}
		CoinHitObject.SetActive(true);
		CoinHitTimer = CoinHitTime;
	}

	/// <summary>
	/// Stops the forward motion for FreezeTime seconds while the in-game camera circles the runner
	/// once; Camera_Controller is switched off meanwhile and its pose put back afterwards.
	/// </summary>
	public void FreezeAndShowCameraRotation(){
		if(Frozen || Camera_Controller.Instance == null){
			return;
		}
		Frozen = true;
		FreezeTimer = 0f;
		Transform camera = Camera_Controller.Instance.transform;
		FreezeCameraPosition = camera.position;
		FreezeCameraRotation = camera.rotation;
		FreezeCameraOffset = camera.position - transform.position;
		Camera_Controller.Instance.enabled = false;
	}

	/// <summary>
	/// Destroys the node of every ObjectNode whose object lies from ClearBehind units behind the
	/// runner to distance ahead. Called during a fast run (GameManager's), the fast run ends once
	/// the runner has covered that distance.
	/// </summary>
	public void ClearObstaclesInFront(float distance){
		float fromZ = transform.position.z - ClearBehind;
		float toZ = transform.position.z + distance;
		Object[] nodes = FindObjectsOfType(typeof(ObjectNode));
		for(int i = 0; i < nodes.Length; i++){
			ObjectNode node = nodes[i] as ObjectNode;
			if(node == null){
				continue;
			}
			GameObject prefab = node.GetPrefabObject();
			float z = prefab ? prefab.transform.position.z : node.transform.position.z;
			if(z >= fromZ && z <= toZ){
				node.DestroyNode();
			}
		}
		if(FastRunActive){
			FastRunTracked = true;
			FastRunEndZ = toZ;
		}
	}

	public void ActivatePowerShield(bool Activate){
		ShieldOn = Activate;
	}

	/// <summary>
	/// Start over: at the start position in the middle lane, alive and not running.
	/// </summary>
	public void Reset_SO(){
		PutAtStart();
		GameManager.Instance.IsPlayerRunning = false;
		HideCoinHit();
		PlayerAnim.Reset_SO();
		Chaser.Reset_SO();
		ChaserAnim.Reset_SO();
	}

	/// <summary>
	/// Continue after a crash: alive again where it stopped.
	/// </summary>
	public void Reset_CO(){
		Revive();
		PlayerAnim.Reset_CO();
		Chaser.Reset_CO();
		ChaserAnim.Reset_CO();
	}

	public void ContinuePlayerSkate(){
		GameManager.Instance.IsPlayerRunning = true;
	}

	#region Helpers
	bool IsInRun(){
		return Alive && GameManager.Instance.IsPlayerRunning && !GameManager.Instance.IsGamePaused;
	}

	bool IsInMainMenu(){
		return Alive && !GameManager.Instance.IsPlayerRunning && MainUI_Controller.Instance.IsMainMenu;
	}

	float LaneX(LanePosition Lane){
		return ((int)Lane - (int)LanePosition.Lane_Middle) * LaneWidth;
	}

	bool IsChangingLane(){
		return Mathf.Abs(transform.position.x - LaneX(CurrentLane)) > 0.01f;
	}

	float JumpSpeed(){
		return Mathf.Sqrt(2f * Gravity * JumpHeight);
	}

	T FirstInChildren<T>(){
		T[] all = GetComponentsInChildren<T>();
		return all.Length > 0 ? all[0] : default(T);
	}

	/// <summary>
	/// Alive again with no jump, roll, stumble, pending crash popup or camera turn left over.
	/// </summary>
	void Revive(){
		CancelInvoke();
		EndFreeze();
		Alive = true;
		isRoll = false;
		isJump = false;
		isBarSlide = false;
		VerticalSpeed = 0f;
		SetControllerLow(false);
		ChaseTimeLeft = 0f;
	}

	/// <summary>
	/// Revived at the start position in the middle lane at StartSpeed, with no fast run.
	/// </summary>
	void PutAtStart(){
		Revive();
		Vector3 pos = StartPosition;
		pos.x = LaneX(LanePosition.Lane_Middle);
		transform.position = pos;
		CurrentLane = LanePosition.Lane_Middle;
		PreviousLane = LanePosition.Lane_Middle;
		MoveSpeed = StartSpeed;
		FastRunActive = false;
		FastRunTracked = false;
	}

	/// <summary>
	/// Lowers the controller for a roll and raises it again; its bottom stays where it is.
	/// </summary>
	void SetControllerLow(bool Low){
		float height = Low ? NormalHeight * RollHeightPart : NormalHeight;
		if(CharController.height == height){
			return;
		}
		float bottom = NormalCenter.y - NormalHeight / 2f;
		Vector3 center = NormalCenter;
		center.y = bottom + height / 2f;
		CharController.height = height;
		CharController.center = center;
	}

	/// <summary>
	/// The chaser falls back once StumbleWindow seconds pass without another stumble.
	/// </summary>
	void UpdateChaser(float dt){
		if(ChaseTimeLeft <= 0f){
			return;
		}
		ChaseTimeLeft -= dt;
		if(ChaseTimeLeft <= 0f){
			ChaseTimeLeft = 0f;
			Chaser.CancelChasePlayer();
		}
	}

	void UpdateFastRun(){
		if(FastRunTracked && transform.position.z >= FastRunEndZ){
			FastRunTracked = false;
			FastRunActive = false;
			Time.timeScale = 1f;
		}
	}

	void UpdateCoinHit(float dt){
		if(CoinHitTimer <= 0f){
			return;
		}
		CoinHitTimer -= dt;
		if(CoinHitTimer <= 0f){
			HideCoinHit();
		}
	}

	void HideCoinHit(){
		CoinHitTimer = 0f;
		if(CoinHitObject != null){
			CoinHitObject.SetActive(false);
		}
	}

	void UpdateFreeze(float dt){
		if(!Frozen){
			return;
		}
		FreezeTimer += dt;
		if(FreezeTimer >= FreezeTime){
			EndFreeze();
			return;
		}
		float angle = 360f * FreezeTimer / FreezeTime;
		Transform camera = Camera_Controller.Instance.transform;
		camera.position = transform.position + Quaternion.Euler(0f, angle, 0f) * FreezeCameraOffset;
		camera.LookAt(transform.position + Vector3.up);
	}

	void EndFreeze(){
		if(!Frozen){
			return;
		}
		Frozen = false;
		if(Camera_Controller.Instance){
			Camera_Controller.Instance.transform.position = FreezeCameraPosition;
			Camera_Controller.Instance.transform.rotation = FreezeCameraRotation;
			Camera_Controller.Instance.enabled = true;
		}
	}
	#endregion
}
