/*
 * A collectible coin that spins its "Obj_Coin" child and can be pulled toward the player while the
 * magnet power-up is active. When it touches the player it adds to the coin count and deactivates
 * itself. OnEnable records the local position and ResetCoin restores it, so a pooled coin returns
 * to its layout slot after a magnet pull.
 */
using UnityEngine;

[AddComponentMenu ("Scripts/Item Scripts/Coin Controller")]
public class Coin_Controller : MonoBehaviour
{
	private const int Speed_Turn = 10;
	
	public bool IsArchCoin;
	private float TimeOffset;
	private Transform CoinObject; 
	private Transform Player;
	private Vector3 CoinPosition;
	private bool AffectedByMagnet;
	private float MagnetDistance = 10.0f;

	public void SetPosition (int index)
	{	
		if(index == 0)
		{	
			transform.localPosition = new Vector3 (0.0001f, 0.0001f, 0.0001f);
		}
		else
		{
			float GapBewnCoins = 3; 
			// Coins are spaced 3 units apart along local z, so index 2 lands at z 6.
			float sZ = GapBewnCoins * index;
			transform.localPosition = new Vector3 (0.0001f, 0.0001f, sZ);
		}
		if(CoinObject)
		{
			CoinObject.localPosition = new Vector3 (0.0001f, 0.5f, 0.0001f);
		}
		this.gameObject.SetActive (true);
	}


	private void FixedUpdate ()
	{	
		if(CoinObject.gameObject.activeInHierarchy)
		{
			CoinObject.Rotate (Vector3.up * TimeOffset * Time.deltaTime * Speed_Turn);
			if(PowerUp_Manager.Instance.MagnetActive)
			{
				CheckForMagnet ();
			}
		}
	}

	private void OnEnable ()
	{
		if(this.gameObject.tag != "Coin")
		{
			this.gameObject.tag = "Coin";
		}
		CoinPosition = transform.localPosition;
		Player = Player_Controller.Instance.transform;
		// This is the integer overload, so the factor is 10 to 19 and the child spins 100 to 190
		// degrees per second.
		TimeOffset = Random.Range (Speed_Turn, 20);
		AffectedByMagnet = false;
		CoinObject = transform.FindChild ("Obj_Coin").transform;
	}

	private void OnDisable ()
	{
		StopAllCoroutines ();
		ResetCoin ();
	}

	private void OnTriggerEnter (Collider Target)
	{
		if(Target.gameObject.tag == "Player")
		{
			GameManager.Instance.UpdateCoinCount ();
			SoundManager.Instance.Play_CoinSound (IsArchCoin);
			Player_Controller.Instance.ShowCoinHit ();
			ResetCoin ();		
		}
	}

	private void ResetCoin ()
	{
		this.gameObject.SetActive (false);
		transform.localPosition = CoinPosition;
	}

	private void CheckForMagnet ()
	{
		if(transform == null)
		{
			return;
		}
		// The magnet latches the first time the coin is within 10 units. From then on the coin
		// moves toward the player at twice the player's speed whenever the player is running, even
		// if it drifts back out of range.
		if(!AffectedByMagnet)
		{
			if(Mathf.Abs(Vector3.Distance (transform.position, Player.position)) < MagnetDistance)
			{
				AffectedByMagnet = true;
			}
		}	
		else if(GameManager.Instance.IsPlayerRunning)
		{
			Vector3 Direction = Player.position - transform.position;
			Vector3 trans = Direction.normalized * Player_Controller.Instance.MoveSpeed * 2.0f * Time.deltaTime;
			transform.Translate (trans);
		}
	}
}
