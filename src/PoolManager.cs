using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("BrateVo/Pool Manager")]
public class PoolManager : MonoBehaviour {
	public GameObject HomeTrack_Handle;
	private int SelectedPattern;
		
	public List<GameObject> PrefabCollection; //The store of prefabs generated and buffered
	
	private int Pattern_Count; //Total number of patterns in Pattern Array. First Item in every spawn pattern line
	private int Pattern_Size; //Total number of prefab types in every line of the pattern
	
	//Gameobject Prefabs
	private GameObject[] GO_Prefabs;
	//Pattern Array
	private PatternManager.PatternData[,] PatternArray;
	//Pooling API	
	
	public static PoolManager Instance;
		
	private GameObject LastPool;
	private Vector3 Pos_NextPool;
	private List<GameObject> PrefabsQueueList;
	private int MAX_PREFAB_QUEUE=4;
	private float OBSTACLE_DESTROY_OFFSET=50;
	
	private int CPool_RepeatValue;
	private int CPool_MaxRepeat;
	private int Current_Row;
	private GameObject LastActivatedPrefab;
	/*-----------------------------------------------------------------------------------
	 * Awake the game instance
	 *------------------------------------------------------------------------------------*/
	
	
	void Awake() {
		//Track Generator
		Instance = this;
	}
	
	/*-----------------------------------------------------------------------------------
	 * Start is called once before the first execution of Update after the MonoBehaviour is created
	 *------------------------------------------------------------------------------------*/
	
	
	void Start() {
		PrefabCollection = new List<GameObject>();
		PrefabsQueueList=new List<GameObject>();
		//Get the Track Pattern Data from Text file
		GetPatternDataFromFile();
		//Get gameobjects from Asset folder
		GO_Prefabs = GetGOPrefabsFromFolder();
		
		Reset_SO();
	}
	
	/*-----------------------------------------------------------------------------------
	 * Generate Initial set of game objects. Only a few are buffered as of now
	 *------------------------------------------------------------------------------------*/
	
	void CreateInitialTrackSet() {		
		StartCoroutine(PoolNextObstaclePrefab());
	}
	
	public  IEnumerator PoolNextObstaclePrefab()
	{
		// Old pieces are retired only while more than MAX_PREFAB_QUEUE are active.
		if(PrefabsQueueList.Count>MAX_PREFAB_QUEUE)
		{
			DestroyOldPrefabs();
		}
		// Refills until the queue holds MAX_PREFAB_QUEUE + 1 pieces, which is 5 with the default
		// of 4.
		for(int i=PrefabsQueueList.Count;i<=MAX_PREFAB_QUEUE;i++)
		{
			ActivateNextPrefabPool();
		}
		// All work happens before the first yield, so the pieces are placed as soon as
		// StartCoroutine is called.
		yield return new WaitForSeconds(0.00005f);
	}
	
	void DestroyOldPrefabs()
	{
		// No piece is retired while the player is not running.
		if(GameManager.Instance.IsPlayerRunning==false)
		{
			return;
		}
		Vector3 PlayerPos=Player_Controller.Instance.gameObject.transform.position;
		// The queue is in activation order, oldest first, so the scan stops at the first piece
		// still within 50 units behind the player. The i-- offsets the shift caused by RemoveAt.
		for(int i=0;i<PrefabsQueueList.Count;i++)
		{
			if(PrefabsQueueList[i].transform.position.z<(PlayerPos.z-OBSTACLE_DESTROY_OFFSET))
			{
				PrefabsQueueList[i].SetActive(false);
				PrefabsQueueList.RemoveAt(i);
				i--;
			}
			else
			{
				break;
			}
		}
	}
	void ActivateNextPrefabPool()
	{
		if(LastPool)
		{
			// Each new piece starts where the previous piece ends; with no previous piece it
			// starts at the origin.
			Pos_NextPool  = LastPool.GetComponent<Ctrl_Track>().GetTrackEndPosition();
		}
		else
		{
			Pos_NextPool  = new Vector3(0,0,0);
		}
		LastPool = LoadNextPoolObject(Pos_NextPool);
	}
	public void Reset_SO()
	{
		CPool_RepeatValue=0;
		CPool_MaxRepeat=0;
		Current_Row=0;
		LastPool=null;
		// Queue and LastPool are cleared first so the rebuilt track starts again at the origin.
		// Then a new pattern is drawn, the pool is rebuilt and the first pieces are placed.
		PrefabsQueueList.Clear();
		//Destroy Old objects
		for(int i=0;i<PrefabCollection.Count;i++)
		{
			Destroy(PrefabCollection[i].gameObject);
		}
		//Randomize the pattern
		SelectedPattern = Random.Range(0,Pattern_Count);
		
		PrefabCollection.Clear();
		AddPrefabsToCollection();
		CreateInitialTrackSet();
	}
	
	/*-----------------------------------------------------------------------------------
	 * Gte Data From File
	 *------------------------------------------------------------------------------------*/
	
	void GetPatternDataFromFile() {
		TextAsset DataSource 	= Resources.Load("SCCache/ArrayData", typeof(TextAsset)) as TextAsset;

		// If the resource is missing, PatternArray stays unset and the counts stay 0.
		if(DataSource) {
			
			char[] lineSeperater 	= {'\r','\n'}; // It's as easy as that!
			char[] fieldSeperator 	= {'/'}; // It's as easy as that!
			char[] dataSeperator = {'^'};
			// Splitting on both '\r' and '\n' with RemoveEmptyEntries handles either line ending
			// and drops blank lines.
			string[] Line_Array 	= DataSource.text.Split(lineSeperater,System.StringSplitOptions.RemoveEmptyEntries);
			
			// Field count is taken from the first line only; every other line needs at least that
			// many fields or Item_Array[j] is out of range.
			Pattern_Size		= Line_Array[0].Split(fieldSeperator,System.StringSplitOptions.RemoveEmptyEntries).Length; 
			Pattern_Count		= Line_Array.Length; 
			
			// Indexed as [field, line]. Example: 3 lines of 5 fields gives [5,3].
			PatternArray = new PatternManager.PatternData[Pattern_Size,Pattern_Count];
			
			for(int i=0;i<Pattern_Count;i++) {
				string[] Item_Array	= Line_Array[i].Split(fieldSeperator,System.StringSplitOptions.RemoveEmptyEntries);
				for(int j=0;j<Pattern_Size;j++) {
					// Each field is "ItemIndex^RepeatCount"; int.Parse throws on a non-numeric
					// value.
					string[] Data_Array = Item_Array[j].Split(dataSeperator, System.StringSplitOptions.RemoveEmptyEntries);
					PatternArray[j,i].ItemIndex 	= int.Parse(Data_Array[0]);
					PatternArray[j,i].RepeatCount 	= int.Parse(Data_Array[1]);
				}
			}
		}
	}
	
	/*-----------------------------------------------------------------------------------
     * Get GameObjects from Resources Folder
     *------------------------------------------------------------------------------------*/
		
	GameObject[] GetGOPrefabsFromFolder() {
        // ItemIndex values from the pattern file index into this array.
        Object[]	loadedObjects = Resources.LoadAll("InGame/Prefabs/Pf_Tracks");
		GameObject[] Prefabs = new GameObject[loadedObjects.Length];
		for (int i=0;i< loadedObjects.Length;i++)
            Prefabs[i] = (GameObject)loadedObjects[i];
				
		return Prefabs;
	}			
	
	/*-----------------------------------------------------------------------------------
     * Create Initial Objects through Pooling
     *------------------------------------------------------------------------------------*/
		
	void AddPrefabsToCollection() {
		for(int i=0;i<Pattern_Size;i++) {
			// The pool holds RepeatCount inactive copies for each field of the selected line.
			for(int j=0;j<PatternArray[i,SelectedPattern].RepeatCount;j++) {
				GameObject ACopy = Instantiate(GO_Prefabs[PatternArray[i,SelectedPattern].ItemIndex]) as GameObject;
				// Stripping "(Clone)" lets the name match GO_Prefabs in IndexToName; without it
				// ActivatePrefab finds no match.
				ACopy.name=ACopy.name.Replace("(Clone)",string.Empty).Trim();
				ACopy.transform.parent=this.transform;
				ACopy.SetActive(false);
				PrefabCollection.Add(ACopy);
			}
		}
		// Store the Repeat value of the first Item of every line in the Pattern building pattern
		CPool_MaxRepeat = PatternArray[0,SelectedPattern].RepeatCount;
	}
	
	/*-----------------------------------------------------------------------------------
     * Load next prefabs into the track
     *------------------------------------------------------------------------------------*/
	
	GameObject LoadNextPoolObject(Vector3 LoadPosition) {
		// After a field has been used RepeatCount times, moves to the next field and wraps.
		// Example: repeats [2,1] give fields 0,0,1,0,0,1...
		if (CPool_RepeatValue >= CPool_MaxRepeat) {
			Current_Row=(Current_Row+1)%Pattern_Size;
			CPool_MaxRepeat = PatternArray[Current_Row,SelectedPattern].RepeatCount;
			CPool_RepeatValue = 0;
		}
		CPool_RepeatValue++;
		int PrefabToLoad = PatternArray[Current_Row,SelectedPattern].ItemIndex;
			
		GameObject LastPool;
		// If no inactive copy with that name exists, the result is null and the next piece starts
		// at the origin.
		ActivatePrefab(PrefabToLoad,LoadPosition,out LastPool);
		return LastPool;
	}
	
	void ActivatePrefab(int PrefabIndex, Vector3 ActivatePos, out GameObject LastActivatedPrefab)
	{
		LastActivatedPrefab=null;
		for(int i=0;i<PrefabCollection.Count;i++) {
			if(PrefabCollection[i].activeSelf==false && PrefabCollection[i].name == IndexToName(PrefabIndex)) {
				PrefabCollection[i].transform.position=ActivatePos;
				PrefabCollection[i].SetActive(true);
				LastActivatedPrefab=PrefabCollection[i].gameObject;
				PrefabsQueueList.Add(LastActivatedPrefab);
				break;
			}
		}
	}
	
	string IndexToName(int Index)
	{
		return GO_Prefabs[Index].name;
	}
}
