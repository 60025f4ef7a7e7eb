/*
 * Holds render settings that persist across scenes. It loads shared world and player materials
 * from Resources, hides the objects listed in DisableSet and pushes a bend offset and distance
 * into those materials' shaders. On Android a package-name check runs first and can end Start
 * before the bend is applied, IsLoaded is set or the loop starts. Once running, UpdateInLoop
 * lowers Bend toward BendBackUp while the player runs and rewrites the shader values every frame.
 * GetMaterial exposes the first seven materials by index, and En is the repeating-key XOR the
 * check uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Game/Game Attributes")]
public class GameAttributes: MyLoader
{	
	public static GameAttributes Instance;
	
	/// <summary>
	/// Indexes 0 to 6 of GetMaterial; index 6 is not touched by SetMaterialDistortion.
	/// </summary>
	private Material _0_Mat_Diff_Loco;
	private Material _1_Mat_Diff_World;
	private Material _2_Mat_Add_World_PowerUp;
	private Material _3_Mat_Mal_Loco;
	private Material _4_Mat_Diff_Player1;
	private Material _5_Mat_Diff_Streets;
	private Material _6_Mat_Hit_Coin;
	//Player Materials
	private Material _Mat_Player_1;
	private Material _Mat_Player_2;
	private Material _Mat_Player_3;
	private Material _Mat_Player_4;
	private Material _Mat_Player_5;
	private Material _Mat_Player_6;
	
	public List<GameObject> DisableSet;
	
	/// <summary>
	/// Current shader bend. Start forces it to zero when AllowBend is off, and it decays toward
	/// BendBackUp while a run is in progress.
	/// </summary>
	public Vector2 Bend;
	public float Distance;
	/// <summary>
	/// Private and never assigned in this class, so it stays (0,0) and the bend decays toward none.
	/// </summary>
	private Vector2 BendBackUp;
	public bool AllowBend;
	
	//Glow Setup
	public float CoinGlowDistance = 30f;
	
	bool IsLoadComplete  = false;
	
	public bool Grandpa_Enabled = false;
	
	private float BendSpeed = 1f;
	
	public string GamePkg = "com.skate.cruiser";
	public string key = "Test123";
	
	public string GamePkg2 = "com.skate.cruiser";
	public string key2 = "Key123";
	
	private void Awake()
	{
		Instance = this;
		// Kept alive across scene loads, so Instance and its loop persist.
		DontDestroyOnLoad(this);
	}
	
	private void Start()
	{
		// Each path has to resolve, because SetMaterialDistortion calls methods on every one of
		// these materials without null checks.
		_0_Mat_Diff_Loco = Resources.Load ("InGame/Materials/0_Mat_Diff_Loco",typeof(Material)) as Material;
		_1_Mat_Diff_World = Resources.Load ("InGame/Materials/1_Mat_Diff_World",typeof(Material)) as Material;
		_2_Mat_Add_World_PowerUp = Resources.Load ("InGame/Materials/2_Mat_Add_World_PowerUp",typeof(Material)) as Material;
		_3_Mat_Mal_Loco= Resources.Load ("InGame/Materials/3_Mat_Mal_Loco",typeof(Material)) as Material;
		_4_Mat_Diff_Player1 = Resources.Load ("InGame/Materials/4_Mat_Diff_Player1",typeof(Material)) as Material;
		_5_Mat_Diff_Streets = Resources.Load ("InGame/Materials/5_Mat_Diff_Streets",typeof(Material)) as Material;
		_6_Mat_Hit_Coin = Resources.Load ("InGame/Materials/6_Mat_Coin_Hit",typeof(Material)) as Material;
		
		//Load Player Materials
		
		_Mat_Player_1 = Resources.Load ("InGame/Mat_Player/Mat_Player_1",typeof(Material)) as Material;
		_Mat_Player_2 = Resources.Load ("InGame/Mat_Player/Mat_Player_2",typeof(Material)) as Material;
		_Mat_Player_3 = Resources.Load ("InGame/Mat_Player/Mat_Player_3",typeof(Material)) as Material;
		_Mat_Player_4 = Resources.Load ("InGame/Mat_Player/Mat_Player_4",typeof(Material)) as Material;
		_Mat_Player_5 = Resources.Load ("InGame/Mat_Player/Mat_Player_5",typeof(Material)) as Material;
		_Mat_Player_6 = Resources.Load ("InGame/Mat_Player/Mat_Player_6",typeof(Material)) as Material;
		
		
		//Exclude The Unwanted Objects From Game		
		if (DisableSet != null) 
		{
			// The list may be null, but its entries have to be non-null.
			for (int i=0; i< DisableSet.Count; i++) 
			{				
				DisableSet[i].SetActive(false);	
			}
		}
		/* Game Security Test */		
		if (Application.platform == RuntimePlatform.Android) 
		{		
			// Starts true and becomes false only when the XOR of the running package name with the
			// selected key equals the stored value; a null activity or an empty name leaves it
			// true.
			var IsCorrectPackage = true;
			
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");		
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");						
			
			if(obj_Activity!=null)
			{	
				
				string currPkg = (string)obj_Activity.Call<string>("getPackageName");
				// Grandpa_Enabled picks the second key and expected value instead of the first.
				if(Grandpa_Enabled)
				{
					if(currPkg!=null && currPkg.Length>0)
					{
						
						string decipheredPkg = En(currPkg,key2);
						if(decipheredPkg.CompareTo(GamePkg2)==0)
						{		
							IsCorrectPackage =false;		
						}			
					}
				}
				else 
				{
					if(currPkg!=null && currPkg.Length>0)
					{
						
						string decipheredPkg = En(currPkg,key);
						if(decipheredPkg.CompareTo(GamePkg)==0)
						{		
							IsCorrectPackage =false;		
						}			
					}
				}
			}
			// If the flag is still true, Start returns here, so the bend values, IsLoaded and
			// UpdateInLoop are all skipped.
			if(IsCorrectPackage)
			{
				Debug.Log("Game Hacked");
				return;
			}else
			{
				Debug.Log("Game is GOOD");	
			}
		}
		/*End Of Security Test */
		
		if (!AllowBend) {
			Bend.x = 0f;
			Bend.y = 0f;
		}
		SetMaterialDistortion (Bend, Distance);
		// Set only after the materials carry their first bend values.
		IsLoaded = true;
		StartCoroutine(UpdateInLoop());
	}
	
	
	void OnDisable()
	{
		// UpdateInLoop is started only in Start, so once stopped here it does not resume on
		// re-enable.
		StopAllCoroutines();
	}
	
	public Material GetMaterial(int num)
	{
		// Values outside 0..6 fall back to material 0; the player materials cannot be reached
		// here.
		switch(num)
		{
		case 0:
			return _0_Mat_Diff_Loco;
		case 1:
			return _1_Mat_Diff_World;
		case 2:
			return _2_Mat_Add_World_PowerUp;
		case 3:
			return _3_Mat_Mal_Loco;
		case 4:
			return _4_Mat_Diff_Player1;
		case 5:
			return _5_Mat_Diff_Streets;
		case 6:
			return _6_Mat_Hit_Coin;
		default:
			return _0_Mat_Diff_Loco;
		}
	}
	private IEnumerator UpdateInLoop()
	{
		while(true)
		{
			// Bend changes only while a run is in progress, so pauses and menus hold its value.
			if(GameManager.Instance!=null && GameManager.Instance.IsPlayerRunning)
			{	
				if(Bend.x > BendBackUp.x)
				{	
					// Decays at BendSpeed per second. With Bend.x at 2 and BendSpeed at 1, it
					// reaches 0 after about 2 s of running and can end up to one frame's step
					// below.
					Bend.x -= Time.deltaTime * BendSpeed;
				}
				if(Bend.y > BendBackUp.y)
				{
					Bend.y-=Time.deltaTime * BendSpeed;	
				}
				
				SetMaterialDistortion (Bend, Distance);
			}
			yield return null;
		}
	}
	
	private IEnumerator LoadNextGameObject()
	{
		yield return new WaitForSeconds (1f);
	}
	
	
	private void SetMaterialDistortion(Vector2 BendValue, float DistanceValue)
	{		
		// The shader property takes a Vector4, so the bend is packed into x and y and the rest is
		// zeroed.
		Vector4 BendRange = new Vector4(BendValue.x, BendValue.y,0,0);		
		
		// These are assets loaded from Resources, so every renderer sharing them bends together.
		_0_Mat_Diff_Loco.SetVector("_BendOffset",BendRange);
		_1_Mat_Diff_World.SetVector("_BendOffset",BendRange);
		_2_Mat_Add_World_PowerUp.SetVector("_BendOffset",BendRange);
		_3_Mat_Mal_Loco.SetVector("_BendOffset",BendRange);
		_4_Mat_Diff_Player1.SetVector("_BendOffset",BendRange);
		_5_Mat_Diff_Streets.SetVector("_BendOffset",BendRange);
		
		
		_0_Mat_Diff_Loco.SetFloat("_BendDistance",DistanceValue);
		_1_Mat_Diff_World.SetFloat("_BendDistance",DistanceValue);
		_2_Mat_Add_World_PowerUp.SetFloat("_BendDistance",DistanceValue);
		_3_Mat_Mal_Loco.SetFloat("_BendDistance",DistanceValue);
		_4_Mat_Diff_Player1.SetFloat("_BendDistance",DistanceValue);
		_5_Mat_Diff_Streets.SetFloat("_BendDistance",DistanceValue);
		
		//*Player Materials */
		
		_Mat_Player_1.SetVector("_BendOffset",BendRange);
		_Mat_Player_1.SetFloat("_BendDistance",DistanceValue);
		_Mat_Player_2.SetVector("_BendOffset",BendRange);
		_Mat_Player_2.SetFloat("_BendDistance",DistanceValue);
		_Mat_Player_3.SetVector("_BendOffset",BendRange);
		_Mat_Player_3.SetFloat("_BendDistance",DistanceValue);
		_Mat_Player_4.SetVector("_BendOffset",BendRange);
		_Mat_Player_4.SetFloat("_BendDistance",DistanceValue);
		_Mat_Player_5.SetVector("_BendOffset",BendRange);
		_Mat_Player_5.SetFloat("_BendDistance",DistanceValue);
		_Mat_Player_6.SetVector("_BendOffset",BendRange);
		_Mat_Player_6.SetFloat("_BendDistance",DistanceValue);
	}
	
	public void Reset_SO()
	{
		
	}
	
	
	
	public static string En(string stringText, string stringKey)
	{
		string finalString = string.Empty;
		// Extra characters the key needs to match the text length; zero or less means the key is
		// already long enough and only its first characters are used.
		int tempIter = stringText.Length - stringKey.Length;
		if (tempIter > 0)
		{
			// Example: a 10-character text and a 4-character key give 6 extra, which is one full
			// copy plus 2 characters, so the key becomes 4 + 4 + 2 = 10 long.
			int fullMultiple = tempIter/stringKey.Length;
			int notFullMultiple = tempIter%stringKey.Length;
			string tempStringKey = stringKey; /*copies stringKey into a temp var*/ 
			for (int i=0;i<fullMultiple;i++)
			{
				tempStringKey += stringKey; /* adds the remainig part of the key*/
			}
			for (int i=0;i<notFullMultiple;i++)
			{
				tempStringKey += stringKey[i]; /* adds the remainig part of the key*/
			}
			stringKey = tempStringKey; /* Rebuilds the Key*/
		}
		for(int i=0;i<stringText.Length;i++) /* encrypts / decrypts using bitwise XOR operator */
		{
			// XOR with the same key is its own inverse, so calling En twice with one key returns
			// the input.
			int temp  = System.Convert.ToInt32(stringText[i]);
			int key2 = System.Convert.ToInt32(stringKey[i]);
			temp = temp ^ key2;   /* use of the "^" symbol the rest is just a ToInt Convertion and some other useless things*/
			finalString += char.ConvertFromUtf32(temp);			
		}
		return finalString;
	}
}
