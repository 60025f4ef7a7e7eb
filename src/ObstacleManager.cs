/*
 * Spawns the obstacle segments of a run one after another along the z axis and removes those the
 * player has left behind. Reset_SO reloads the prefabs from Resources and shuffles them within
 * three difficulty bands. A per-frame coroutine started in OnEnable then keeps up to
 * MAX_PREFAB_QUEUE segments alive, placing each at the end position of the one held in LastPrefab.
 * PrefabsQueueList is ordered oldest first, which DestroyOldPrefabs relies on, and a non-empty
 * TestSet is cycled in order instead of the loaded prefabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleManager : MyLoader
{
    #region VARS
    const string           Prefab_Path                  = "InGame/Prefabs/Pf_Obstacles";
    /// <summary>
    /// At most two segments are kept in the queue, and PoolNextObstaclePrefab tops the queue back
    /// up to this count each time it runs.
    /// </summary>
    int                    MAX_PREFAB_QUEUE             = 2;
    public Transform       ParentGamePrefab;

    /// <summary>
    /// Holds instances only in pooled mode; in instantiate mode it stays empty and ObstaclePrefabs
    /// is used instead.
    /// </summary>
    List<GameObject>       ObstacleCollection;
    List<GameObject>       PrefabsQueueList;
    public  GameObject     Demo_Prefab_Obj;
    bool                   ShowDemoSet           = false;

    public static ObstacleManager Instance;

    public List<GameObject> TestSet;

    Object[]                     ObstaclePrefabs         = null;
    GameObject                   LastPrefab              = null;
    GameObject                   m_Parent_Prefab         = null;
    /// <summary>
    /// True instantiates a fresh copy for each segment and destroys it afterward. False
    /// instantiates every prefab once into ObstacleCollection and toggles those copies active.
    /// Nothing in this class assigns it, so it stays true.
    /// </summary>
    bool                         InstantiateAndDestroyPrefabs = true;
    /// <summary>
    /// Band boundaries in load order: indices 0 to 5 are easy, 6 to 49 medium and the rest hard.
    /// ShuffleList mixes only within a band, and CreateNextObstaclePrefab uses the easy boundary to
    /// skip ahead.
    /// </summary>
    int                          Easy_ObstacleCount      = 6;
    int                          Medium_ObstacleCount    = 50;
    /// <summary>
    /// -1 means nothing has been spawned yet, so the first increment in the create methods yields
    /// index 0.
    /// </summary>
    int                          CurrentIndex            = -1;
    #endregion

    #region INTERNAL_METHODS
    void Awake()
    {
        Instance = this;
    }

    void CreateInitialObstacleSet()
    {
        
    }

    void OnEnable()
    {
        // The lists are made once, so an enable after a disable lets Reset_SO destroy what the
        // previous ones hold.
        if(ObstacleCollection == null) ObstacleCollection = new List<GameObject>();
        if(PrefabsQueueList == null) PrefabsQueueList = new List<GameObject>();
        // Runs before CreateDemoPrefab so the reset cannot remove the demo segment, which then
        // becomes LastPrefab and anchors the first regular segment at its end.
        Reset_SO();
        IsLoaded = true;

        // The demo segment is added only when no tutorial has been shown yet.
        if(GameManager.Instance.TutorialsShownCount() == 0)
           CreateDemoPrefab();

        // StopAllCoroutines in OnDisable ends this loop, so each enable runs a single loop.
        StartCoroutine(UpdateInLoop());
    }

    /// <summary>
    /// Create and instantiate a collection of Prefabs to be used as Obstacles
    /// </summary>
    void CreatePrefabCollection()
    {
        // With a test set, the Resources load and the shuffle are skipped and the queue is filled
        // from TestSet right away.
        if(TestSet != null && TestSet.Count > 0)
        {
            for(int i=PrefabsQueueList.Count;i < MAX_PREFAB_QUEUE; i++)
                CreateTestPrefab();

            return;
        }        

        if(InstantiateAndDestroyPrefabs)
        {
            // Only the assets are kept here; copies are made one at a time in
            // CreateNextObstaclePrefab.
            ObstaclePrefabs = Resources.LoadAll(Prefab_Path);
        }
        else
        {
            Object[] _tmpPrefabArray = Resources.LoadAll(Prefab_Path);

            for (int i = 0; i < _tmpPrefabArray.Length; i++)
            {
                GameObject _LoadedObstacle = Instantiate(_tmpPrefabArray[i]as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                // Strips the suffix Unity adds to instantiated copies, so each pooled object keeps
                // its asset name.
                _LoadedObstacle.name = _LoadedObstacle.name.Replace("(Clone)", string.Empty).Trim();
                _LoadedObstacle.SetActive(false);
                ObstacleCollection.Add(_LoadedObstacle);
            }
        }

        // Called in both modes; ShuffleList branches on the same flag to pick either the array or
        // the pooled list.
        ShuffleList();
    }

    /// <summary>
    /// Swaps each element with a random one from its own band, so segments never move between easy,
    /// medium and hard. Integer Random.Range excludes its upper bound: for i from 0 to 5 the
    /// partner is drawn from 0 to 5. The medium loop expects at least 50 entries, or it indexes
    /// past the end.
    /// </summary>
    void ShuffleList()
    {
        // Easy Tracks
        if(InstantiateAndDestroyPrefabs)
        {
            for (int i = 0; i <  Easy_ObstacleCount; i++)
            {
                Object _gameObject = ObstaclePrefabs[i];
                int randomIndex  = Random.Range(0, Easy_ObstacleCount);

                // Swap elements
                ObstaclePrefabs[i] = ObstaclePrefabs[randomIndex];
                ObstaclePrefabs[randomIndex] = _gameObject;
            }

            // Medium Tracks
            for (int i = Easy_ObstacleCount; i < Medium_ObstacleCount; i++)
            {
                Object _gameObject = ObstaclePrefabs[i];
                int randomIndex  = Random.Range(Easy_ObstacleCount, Medium_ObstacleCount);

                // Swap elements
                ObstaclePrefabs[i] = ObstaclePrefabs[randomIndex];
                ObstaclePrefabs[randomIndex] = _gameObject;
            }

            // Hard Tracks
            for (int i = Medium_ObstacleCount; i < ObstaclePrefabs.Length; i++)
            {
                Object _gameObject = ObstaclePrefabs[i];
                // For the hard band the upper bound is the array length, so this band's size
                // follows however many prefabs were loaded.
                int randomIndex  = Random.Range(Medium_ObstacleCount, ObstaclePrefabs.Length);

                // Swap elements
                ObstaclePrefabs[i] = ObstaclePrefabs[randomIndex];
                ObstaclePrefabs[randomIndex] = _gameObject;
            }
        }
        else
        {
            // Easy Tracks
            for (int i = 0; i <  Easy_ObstacleCount; i++)
            {
                GameObject _gameObject = ObstacleCollection[i];
                int randomIndex  = Random.Range(0, Easy_ObstacleCount);

                // Swap elements
                ObstacleCollection[i] = ObstacleCollection[randomIndex];
                ObstacleCollection[randomIndex] = _gameObject;
            }

            // Medium Tracks
            for (int i = Easy_ObstacleCount; i < Medium_ObstacleCount; i++)
            {
                GameObject _gameObject = ObstacleCollection[i];
                int randomIndex  = Random.Range(Easy_ObstacleCount, Medium_ObstacleCount);

                // Swap elements
                ObstacleCollection[i] = ObstacleCollection[randomIndex];
                ObstacleCollection[randomIndex] = _gameObject;
            }

            // Hard Tracks
            for (int i = Medium_ObstacleCount; i < ObstacleCollection.Count; i++)
            {
                GameObject _gameObject = ObstacleCollection[i];
                int randomIndex  = Random.Range(Medium_ObstacleCount, ObstacleCollection.Count);

                // Swap elements
                ObstacleCollection[i] = ObstacleCollection[randomIndex];
                ObstacleCollection[randomIndex] = _gameObject;
            }
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    #endregion

    #region COROUTINE_METHODS
    IEnumerator UpdateInLoop()
    {
        while(true)
        {
            // While the fast run is active, no segments are added or removed; pooling resumes when
            // it ends.
            if(!Player_Controller.Instance.FastRunActive)
                PoolNextObstaclePrefab();

            yield return null;
        }
    }
    #endregion

    #region EXTERNAL_METHODS
    public void PoolNextObstaclePrefab()
    {
        // Nothing is spawned or removed until the game reports the player running.
        if(GameManager.Instance == null || !GameManager.Instance.IsPlayerRunning)
            return;

        // If the queue is full, we need to destroy the old prefabs
        if (PrefabsQueueList.Count >= MAX_PREFAB_QUEUE)
            DestroyOldPrefabs();
        
        // If the queue has free places, instantiate the prefabs
        if(TestSet != null && TestSet.Count > 0)
        {
            // Both loops start at the current queue size, so they add only as many segments as
            // were freed. With two live segments and none removed, they add nothing.
            for(int i=PrefabsQueueList.Count;i < MAX_PREFAB_QUEUE; i++)
                CreateTestPrefab();
        }
        else
        {
            for (int i = PrefabsQueueList.Count; i < MAX_PREFAB_QUEUE; i++)
                CreateNextObstaclePrefab();
        }
    }

    /// <summary>
    /// Places the demo segment at the origin without a parent and registers it as LastPrefab and as
    /// the first queue entry. DestroyOldPrefabs then removes it like any other segment once the
    /// player has passed it.
    /// </summary>
    void CreateDemoPrefab()
    {
        Vector3 _nextPosition = Vector3.zero;

        GameObject _NewestPrefab = (GameObject)Instantiate(Demo_Prefab_Obj);
        _NewestPrefab.transform.position = _nextPosition;
        _NewestPrefab.SetActive(true);
        LastPrefab = _NewestPrefab;
        PrefabsQueueList.Add(_NewestPrefab);
    }

    /// <summary>
    /// Cycles through TestSet in order and wraps to the start: with three entries the indices run
    /// 0, 1, 2, 0. Each copy starts where the previous segment ends, or at the origin when there is
    /// none.
    /// </summary>
    void CreateTestPrefab()
    {
        if(PrefabsQueueList.Count > MAX_PREFAB_QUEUE)
        {
            DestroyOldPrefabs();
            return;
        }

        Vector3 _nextPosition = Vector3.zero;
        if (LastPrefab)
            _nextPosition = LastPrefab.GetComponent<ObstaclePrefab_Controller>().GetObstacleEndPosition();

        CurrentIndex++;

        if(CurrentIndex >= TestSet.Count)
            CurrentIndex = 0;

        GameObject _NewestPrefab = (GameObject)Instantiate(TestSet[CurrentIndex]);

        if (ParentGamePrefab)
            _NewestPrefab.transform.parent = ParentGamePrefab;

        _NewestPrefab.transform.position = _nextPosition;
        _NewestPrefab.SetActive(true);
        LastPrefab = _NewestPrefab;
        PrefabsQueueList.Add(_NewestPrefab);
    }

    void CreateNextObstaclePrefab()
    {
        Vector3 _nextPosition = Vector3.zero;
        // With no previous segment, as after Reset_SO without a demo, the first segment starts at
        // z = 25 instead of the origin.
        if (LastPrefab)
            _nextPosition = LastPrefab.GetComponent<ObstaclePrefab_Controller>().GetObstacleEndPosition();
        else
            _nextPosition.z += 25;

        // To prevent a interval that has no gate gameobject, 
        // we need to randomly grab the next element
        GameObject _NewestPrefab = null;
        CurrentIndex++;

        if(InstantiateAndDestroyPrefabs)
        {
            // On reaching index 3 (half the easy band), the index jumps to 6, the start of the
            // medium band. Only the first three shuffled easy prefabs are used: 0, 1, 2, 6, 7 and
            // so on. After wrapping at the array end, the same skip happens again.
            if(CurrentIndex == Easy_ObstacleCount/2)
                CurrentIndex = Easy_ObstacleCount;

            if(CurrentIndex >= ObstaclePrefabs.Length)
                CurrentIndex = 0;

            _NewestPrefab = Instantiate(ObstaclePrefabs[CurrentIndex]as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

            if (ParentGamePrefab)
                _NewestPrefab.transform.parent = ParentGamePrefab;
        }
        else
        {
            if(CurrentIndex >= ObstacleCollection.Count)
                CurrentIndex = 0;

            // In pooled mode the object itself is reused, so when the index comes round again the
            // same instance is moved forward and re-enabled.
            _NewestPrefab = ObstacleCollection[CurrentIndex];
        }

        _NewestPrefab.transform.position = _nextPosition;
        _NewestPrefab.SetActive(true);
        LastPrefab = _NewestPrefab;
        PrefabsQueueList.Add(_NewestPrefab);
    }

    /// <summary>
    /// Walks the queue from the oldest entry and removes each segment lying more than its length
    /// plus 2 behind the player, stopping at the first one that does not. Example: the player at z
    /// = 100 and an Obstacle_Length of 30 give a limit of 68. A segment at z = 60 is removed, and
    /// one at z = 70 stops the walk.
    /// </summary>
    void DestroyOldPrefabs()
    {
        if (!GameManager.Instance.IsPlayerRunning)
            return;

        Vector3 _playerPosition = Player_Controller.Instance.gameObject.transform.position;

        for (int i = 0; i < PrefabsQueueList.Count; i++)
        {
            float _obstacleLenght = PrefabsQueueList[i].GetComponent<ObstaclePrefab_Controller>().Obstacle_Length+2;

            if (PrefabsQueueList[i].transform.position.z < _playerPosition.z - _obstacleLenght)
            {
                PrefabsQueueList[i].SetActive(false);
                // Pooled objects are only deactivated, so CreateNextObstaclePrefab can reuse them.
                if(InstantiateAndDestroyPrefabs)
                {
                    Destroy(PrefabsQueueList[i]);
                }

                PrefabsQueueList.RemoveAt(i);
                // Steps back after RemoveAt so the element that shifted into slot i is checked
                // next.
                i--;
            }
            else
                break;
        }
    }
    #endregion

    /// <summary>
    /// Destroys every pooled object and, in instantiate mode, every queued segment, then clears
    /// LastPrefab and rewinds CurrentIndex. The next segment therefore starts from index 0 at z =
    /// 25. The queue is cleared only when ObstacleCollection exists.
    /// </summary>
    public void Reset_SO()
    {
        LastPrefab = null;

        if(ObstacleCollection != null)
        {
            for(int i=0; i < ObstacleCollection.Count; i++)
                Destroy(ObstacleCollection[i].gameObject);

            ObstacleCollection.Clear();

            if(InstantiateAndDestroyPrefabs)
            {
                foreach(GameObject Qobj in PrefabsQueueList)
                    Destroy( Qobj );
            }

            PrefabsQueueList.Clear();
        }

        CurrentIndex = -1;

        // Must come last, so the reloaded and reshuffled collection, or the test segments it
        // queues, are not wiped by the clearing above.
        CreatePrefabCollection();
    }
}
