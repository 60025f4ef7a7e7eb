/*
 * Drives a repeating sequence of road bends by moving GameAttributes.Instance.Bend.x toward a
 * target for each state in LateUpdate. GetNextState walks BendArray in order, and SetANewState
 * promotes the queued state and sets its deadline. Each bend method moves Bend.x at BendSpeed per
 * second until it passes its target, then drops to BendIdle. Reset_SO zeroes the bend and restarts
 * BendArray at its first entry.
 */
using UnityEngine;

public class BendManager : MonoBehaviour 
{
	public enum State
	{
		BendIdle,
		BendLeft,
		BendLeft_SoftCurve,
		BendLeft_DeepCurve,
		BendRight,
		BendRight_SoftCurve,
		BendRight_DeepCurve
	};
	
	public State BendState;
	
	State NextState;
	
	/// <summary>
	/// The bend order, played in a loop. Only the first entry is BendIdle, and on mobile the entry
	/// right after it is skipped.
	/// </summary>
	State[] BendArray =new State[]{State.BendIdle,State.BendLeft_SoftCurve,State.BendLeft,State.BendLeft_SoftCurve,State.BendRight_SoftCurve,State.BendRight ,State.BendRight_SoftCurve,
		State.BendLeft_SoftCurve,State.BendLeft,State.BendLeft_DeepCurve,State.BendLeft_SoftCurve,
		State.BendRight_SoftCurve,State.BendRight ,State.BendRight_DeepCurve,State.BendRight_SoftCurve	
	};
	
	int stateIndex;
	
	float LastStateChangeTime;
	float NextStateChangeTime;
	
	public static BendManager Instance;

	/// <summary>
	/// The target Bend.x for each state, with negative meaning left. At BendSpeed 5, going from 0
	/// to -5 takes 1 second and going to -10 takes 2 seconds.
	/// </summary>
	float Val_BLeft=-5.0f;
	float Val_BRight=5.0f;
	float Val_BLeftSoftCurve=-2.5f;
	float Val_BRightSoftCurve=2.5f;
	float Val_BLeftDeepCurve=-10.0f;
	float Val_BRightDeepCurve=10.0f;
	
	float BendSpeed=5;
	
	public bool isMobile;

	void Awake()
	{
		Instance=this;
	}
	void Start()
	{
		Reset_SO ();

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			isMobile=true;
		}
		
	}
	
	/// <summary>
	/// Idle lasts 5 seconds and a bend lasts 60. A bend that reaches its target turns into BendIdle
	/// but keeps its 60-second deadline. NextState starts as BendIdle, so the first two calls give
	/// BendIdle and the third gives BendLeft_SoftCurve.
	/// </summary>
	public void SetANewState()
	{
		BendState=NextState;
		NextState=GetNextState(NextState);
		
		if (BendState==State.BendIdle)
		{
			LastStateChangeTime=Time.time;
			NextStateChangeTime=LastStateChangeTime+5;
		}
		else
		{
			LastStateChangeTime=Time.time;
			NextStateChangeTime=LastStateChangeTime+60;
		}
	}
	
	void LateUpdate()
	{
		AssignNewStates();
		UpdateCurrentState();
	}

	void AssignNewStates()
	{
		if (Time.time>NextStateChangeTime)
		{
			SetANewState();
		}
	}

	
	void UpdateCurrentState()
	{
		switch (BendState)
		{
		case State.BendLeft:
			BendLeft();
			break;
		case State.BendRight:
			BendRight();
			break;
		case State.BendLeft_SoftCurve:
			BendLeft_SoftCurve();
			break;
		case State.BendLeft_DeepCurve:
			BendLeft_DeepCurve();
			break;
		case State.BendRight_SoftCurve:
			BendRight_SoftCurve();
			break;
		case State.BendRight_DeepCurve:
			BendRight_DeepCurve();
			break;
		default:
			break;
		}
	}

	public void Reset_SO()
	{
		GameAttributes.Instance.Bend.x = 0;
		GameAttributes.Instance.Bend.y = 0;
		
		GameAttributes.Instance.Distance=92.5f;
		LastStateChangeTime=Time.time;
		
		stateIndex = 0;
	}

	void BendLeft()
	{
		// If Bend.x is already past the target, for example at -10 after a deep curve, the bend
		// ends at once without moving.
		if (GameAttributes.Instance.Bend.x>Val_BLeft)
		{
			GameAttributes.Instance.Bend.x-=Time.deltaTime*BendSpeed;
		}
		else
		{
			BendState=State.BendIdle;
		}
	}
	void BendRight()
	{
		if (GameAttributes.Instance.Bend.x<Val_BRight)
		{
			GameAttributes.Instance.Bend.x+=Time.deltaTime*BendSpeed;
		}
		else
		{
			BendState=State.BendIdle;
		}
	}
	
	void BendLeft_SoftCurve()
	{
		if (GameAttributes.Instance.Bend.x>Val_BLeftSoftCurve)
		{
			GameAttributes.Instance.Bend.x-=Time.deltaTime*BendSpeed;
		}
		else
		{
			BendState=State.BendIdle;
		}
	}
	void BendRight_SoftCurve()
	{
		if (GameAttributes.Instance.Bend.x<Val_BRightSoftCurve)
		{
			GameAttributes.Instance.Bend.x+=Time.deltaTime*BendSpeed;
		}
		else
		{
			BendState=State.BendIdle;
		}
	}
	void BendLeft_DeepCurve()
	{
		if (GameAttributes.Instance.Bend.x>Val_BLeftDeepCurve)
		{
			GameAttributes.Instance.Bend.x-=Time.deltaTime*BendSpeed;
		}
		else
		{
			BendState=State.BendIdle;
		}
	}
	void BendRight_DeepCurve()
	{
		if (GameAttributes.Instance.Bend.x<Val_BRightDeepCurve)
		{
			GameAttributes.Instance.Bend.x+=Time.deltaTime*BendSpeed;
		}
		else
		{
			BendState=State.BendIdle;
		}
	}
	
	State GetNextState(State Last)
	{
		State CurrentState = BendArray [stateIndex];
		if(CurrentState == State.BendIdle && isMobile)
		{
			stateIndex++;
		}

		stateIndex ++;
		// The index resets to 0 instead of wrapping by modulo, so reaching the end starts again at
		// BendIdle.
		if(stateIndex >= BendArray.Length)
		{
			stateIndex = 0;
		}
		return CurrentState;
	}
}
