/*
 * Drives the player's legacy Animation component through a delegate state machine. Update calls
 * whatever method animationState holds each frame. Action methods such as Jump, Roll and Bar_Slide
 * play a clip and hand the state to a wait method, which returns to Run once the clip's
 * normalizedTime passes a threshold. Along the way they set and clear the isRoll, isJump and
 * isBarSlide flags on the parent Player_Controller. Start caches that controller and the Animation
 * component, so it must run before any state method is called.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Player Scripts/Animation Manager")]
public class AnimationManager : MonoBehaviour {


	
	public float MaxRunSpeed = 0;
	public delegate void AnimationHandle();
	
	[System.Serializable]
	public class AnimationSet{
		public AnimationClip animation;
		public float speedAnimation = 1;
	}
	
	/// <summary>
	/// Holds the per-frame state; each state method replaces it with the next one.
	/// </summary>
	public AnimationHandle animationState = null;
	public AnimationSet StartAnim;
	public AnimationSet RunStraight;
	public AnimationSet JumpUp_1;
	public AnimationSet JumpUp_2;
	public AnimationSet JumpUp_3;
	public AnimationSet JumpUp_4;
	public AnimationSet JumpTo_SlideDown;
	public AnimationSet SlideDown_1;
	public AnimationSet SlideDown_2;
	public AnimationSet SlideDown_3;
	public AnimationSet BarSlide;
	public AnimationSet DeadHit;
	public AnimationSet DeadFall;
	public GameObject[] StartOnFall;
	Player_Controller PLC;
	float speed_Run = 0;
	/// <summary>
	/// Taken from the controller at Start or Reset_SO; Run divides by it, so a zero value makes the
	/// ratio infinite or NaN.
	/// </summary>
	float StartUp_RunSpeed = 0;
	
	void Start () {
		showStarOnFall(false);
		PLC = transform.parent.GetComponent<Player_Controller>();

		mCurrentAnimation = GetComponent<Animation>();
		
		StartUp_RunSpeed = PLC.StartSpeed;
		
		animationState = StartAnimation;

		Current_Slide_Anim_Name = SlideDown_1.animation.name;
		Current_Jump_Anim_Name = JumpUp_1.animation.name;	
	}
	string Current_Jump_Anim_Name;
	string Current_Slide_Anim_Name;
	Animation mCurrentAnimation;
	void Update () {
		if(animationState != null){
			animationState();	
		}

		// Clears isRoll in any frame the current slide clip is not playing, so the flag follows
		// the clip even if a state exits early.
		if(!mCurrentAnimation.IsPlaying(Current_Slide_Anim_Name)){
			PLC.isRoll = false;
		}
	}

	/// <summary>
	/// Latch so each death clip and its delayed star display fire once; Reset_SO and Reset_CO clear
	/// it.
	/// </summary>
	bool DeadPlayed = false;

	public void StartAnimation(){
		mCurrentAnimation.Play(StartAnim.animation.name);
		// Play is repeated every frame in this state, and the switch to Run comes once the clip is
		// past 90 percent.
		if(mCurrentAnimation[StartAnim.animation.name].normalizedTime > 0.9f){
			animationState = Run;	
		}
		mCurrentAnimation[StartAnim.animation.name].speed = StartAnim.speedAnimation;
	}
	
	public void Run(){
		PLC.isRoll = false;
		PLC.isJump = false;
		PLC.isBarSlide = false;
		mCurrentAnimation.Play(RunStraight.animation.name);

		// Example: MoveSpeed 30, start speed 20 and clip speed 1 give 1.5; once speed_Run reaches
		// MaxRunSpeed it stays pinned there even if MoveSpeed drops.
		if(speed_Run < MaxRunSpeed){
			speed_Run = (PLC.MoveSpeed / StartUp_RunSpeed) * RunStraight.speedAnimation;
		}else{
			speed_Run = MaxRunSpeed;
		}
	}
	
	public void Jump(){
		PLC.isRoll = false;
		mCurrentAnimation.Play(Current_Jump_Anim_Name);
		animationState = WaitForJumpToFinish;
	}
	
	void WaitForJumpToFinish(){
		if(mCurrentAnimation[Current_Jump_Anim_Name].normalizedTime > 0.92f){
			animationState = Run;
			// The next jump clip is picked only after this one finishes, so the clip polled above
			// stays fixed for the whole jump.
			changeJumpAnim();
		}
	}

	public bool isReadyForAnotherJumpAnimation(){
		// True once the current jump clip is past 30 percent, so a caller can allow a follow-up
		// jump.
		if(mCurrentAnimation[Current_Jump_Anim_Name].normalizedTime > 0.3f){
			return true;
		}
		return false;
	}
	public bool isJumpAnimation(){
		return mCurrentAnimation.IsPlaying(Current_Jump_Anim_Name);
	}
	public void JumpDownAndSlide(){
		// Swaps in the jump-to-slide clip for Roll to play; changeRollAnim later replaces it with
		// a random slide clip.
		Current_Slide_Anim_Name = JumpTo_SlideDown.animation.name;
		Roll ();
	}

	public void changeJumpAnim(){
		// The integer Range excludes its upper bound, so rval is 0 to 3 and each of the four clips
		// can be chosen.
		int rval = Random.Range(0,4);
		if(rval == 0){
			Current_Jump_Anim_Name = JumpUp_1.animation.name;
		}else if(rval == 1){
			Current_Jump_Anim_Name = JumpUp_2.animation.name;
		}else if(rval == 2){
			Current_Jump_Anim_Name = JumpUp_3.animation.name;
		}else{
			Current_Jump_Anim_Name = JumpUp_4.animation.name;
		}
	}

	public void DoNothing(){
	}
	
	public void TurnLeft(){
			// Turning has no clip here; it only returns to Run.
			animationState = Run;
	}
	
	public void TurnRight(){
				animationState = Run;	
	}
	 	
	public void Roll(){
		PLC.isRoll = true;
		PLC.isJump = false;
		// Past the midpoint a repeated Roll stops and restarts the clip, because Play on a clip
		// already playing does not rewind it.
		if(mCurrentAnimation[Current_Slide_Anim_Name].normalizedTime > 0.5f){
			mCurrentAnimation.Stop();
		}
		mCurrentAnimation.Play(Current_Slide_Anim_Name);
		animationState = WaitForRollToFinish;
	}
	
	void WaitForRollToFinish(){
		if(mCurrentAnimation[Current_Slide_Anim_Name].normalizedTime > 0.8f){
			PLC.isRoll = false;
			animationState = Run;
			changeRollAnim();
		}
	}

	public void Bar_Slide(){
		PLC.isRoll = false;
		PLC.isJump = false;
		mCurrentAnimation.Play(BarSlide.animation.name);
		animationState = WaitForSlideToFinish;
	}
	void WaitForSlideToFinish(){
		if(mCurrentAnimation[BarSlide.animation.name].normalizedTime > 0.9f){
			PLC.isBarSlide = false;
			animationState = Run;
		}
	}
	
	void changeRollAnim(){
		// Yields 0 to 2, one value per slide clip.
		int rval = Random.Range(0,3);
		if(rval == 0){
			Current_Slide_Anim_Name = SlideDown_1.animation.name;
		}else if(rval == 1){
			Current_Slide_Anim_Name = SlideDown_2.animation.name;
		}else{
			Current_Slide_Anim_Name = SlideDown_3.animation.name;
		}
	}
	
	public void DeadStuck(){
		if(!DeadPlayed){
			mCurrentAnimation.Play(DeadHit.animation.name);
			DeadPlayed = true;
			// The stars appear a quarter second after the death clip starts.
			Invoke("ShowStarsOnFall",0.25f);
		}
	}
	
	public void DeadFallDown(){
		if(!DeadPlayed){
			mCurrentAnimation[DeadFall.animation.name].speed = DeadFall.speedAnimation;
			mCurrentAnimation.Play(DeadFall.animation.name);
			DeadPlayed = true;
			Invoke("ShowStarsOnFall",0.25f);
		}
	}

	void ShowStarsOnFall(){
		// Drops any other pending Invoke on this component before showing the stars.
		CancelInvoke();
		showStarOnFall(true);
	}

	void showStarOnFall(bool show){
		for(int i = 0;i < StartOnFall.Length;i++){
			StartOnFall[i].SetActive(show);
		}
	}

	/// <summary>
	/// Unlike Reset_CO, this also re-reads the start speed from the controller.
	/// </summary>
	public void Reset_SO(){
		showStarOnFall(false);
		StartUp_RunSpeed = PLC.StartSpeed;
		DeadPlayed = false;
		animationState = Run;
	}

	public void Reset_CO(){
		showStarOnFall(false);
		DeadPlayed = false;
		animationState = Run;		
	}
}
