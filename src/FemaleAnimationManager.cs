/*
 * Drives a second character's legacy Animation with the same delegate pattern: Update calls
 * animationState each frame. Run cross-fades the run clip at a speed scaled to the runner. Jump
 * waits until the parent controller's CharacterController is grounded, and the turn methods play a
 * side clip and return to Run past 65 percent.
 */
using UnityEngine;

public class FemaleAnimationManager : MonoBehaviour {
	
	
	
	public float MaxRunSpeed = 0;
	public delegate void AnimationHandle();
	
	[System.Serializable]
	public class AnimationSet{
		public AnimationClip animation;
		public float speedAnimation = 1;
	}
	
	public AnimationHandle animationState = null;
	public AnimationSet RunStraight;
	public AnimationSet JumpLeft;
	public AnimationSet JumpRight;
	public AnimationSet JumpUp;
	public AnimationSet JumpRepeat;
	public AnimationSet JumpDown;
	public AnimationSet Hit;
	
	Player_Controller PLC;
	float speed_Run = 0;
	float StartUp_RunSpeed = 0;

	void Start () {
		PLC = transform.parent.GetComponent<Player_Controller>();
		
		StartUp_RunSpeed = PLC.StartSpeed;
		
		animationState = Run;
	}

	void Update () {
		if(animationState != null){
			animationState();
		}
	}
	
	public void Run(){

		// Scales the run clip with the runner's speed relative to the start speed, capped at
		// MaxRunSpeed; with a MaxRunSpeed of 0 it stays at 0.
		speed_Run = (PLC.MoveSpeed / StartUp_RunSpeed) * RunStraight.speedAnimation;
		if(speed_Run > MaxRunSpeed){
			speed_Run = MaxRunSpeed;
		}
		GetComponent<Animation>()[RunStraight.animation.name].speed = speed_Run;
		GetComponent<Animation>().CrossFade(RunStraight.animation.name);
	}
	
	public void Jump(){
		GetComponent<Animation>().CrossFade(JumpUp.animation.name);
		// JumpLoop checks only grounding, so if the controller is still grounded next frame the
		// state returns to Run at once.
		animationState = JumpLoop;
	}
	
	public void JumpLoop(){
		if(PLC.CharController.isGrounded){
			animationState = Run;	
		}
	}
	
	public void TurnLeft(){

		// The first call sets the clip speed and starts the clip; later calls only watch for 65
		// percent and then switch to Run.
		if(GetComponent<Animation>().IsPlaying(JumpLeft.animation.name)){
			if(GetComponent<Animation>()[JumpLeft.animation.name].normalizedTime > 0.65f){
				animationState = Run;	
			}	
		}else{
			GetComponent<Animation>()[JumpLeft.animation.name].speed = JumpLeft.speedAnimation;	
			GetComponent<Animation>().CrossFade(JumpLeft.animation.name);
		}
	}
	
	public void TurnRight(){
		if(GetComponent<Animation>().IsPlaying(JumpRight.animation.name)){
			if(GetComponent<Animation>()[JumpRight.animation.name].normalizedTime > 0.65f){
				animationState = Run;	
			}	
		}else{
			GetComponent<Animation>()[JumpRight.animation.name].speed = JumpRight.speedAnimation;	
			GetComponent<Animation>().CrossFade(JumpRight.animation.name);
		}
	}
	
	public void Smash(){
		// animationState is left unchanged, so the current state method keeps being called every
		// frame.
		GetComponent<Animation>().Play(Hit.animation.name);
	}

	public void Reset_SO(){
		StartUp_RunSpeed = PLC.StartSpeed;
		
		animationState = Run;
	}

	public void Reset_CO(){
		animationState = Run;
	}
}
