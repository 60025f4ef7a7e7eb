using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lays out the child tracks of m_Parent_Track end to end in the order set by mIndexArray, and
/// turns off those the runner has left behind.
/// </summary>
public class TrackManager : MyLoader
{
    List<GameObject>  m_TrackCollection = new List<GameObject>();
    List<GameObject>  m_TrackQueueList = new List<GameObject>();
    /// <summary>
    /// Four tracks are kept active at once.
    /// </summary>
    int MAX_PREFAB_QUEUE = 4;

    public GameObject m_Parent_Track;   // Holds the prefab objects that will be modified
    int m_CurrentIndex                  = 0;   
    public List<int> mIndexArray;

    public static TrackManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // The collection is added to each time the component is enabled, so enabling it again
        // without clearing the list lists each child twice.
        m_Parent_Track.SetActive(true);

        // Add to List
        for(int i=0; i < m_Parent_Track.transform.childCount; i++)
            m_TrackCollection.Add(m_Parent_Track.transform.GetChild(i).gameObject);

        // Inform LoadingManager that the script finish loaded
        IsLoaded = true;

        Reset_SO();
    	StartCoroutine(UpdateInLoop());
    }

    GameObject LastPrefab = null;
	
    /// <summary>
    /// Reset and prepare all the data for use when the game first runs
    /// </summary>
	public void Reset_SO()
	{
		m_CurrentIndex = 0;
		LastPrefab = null;
		// Clear List
		m_TrackQueueList.Clear();
		// Disable all the tracks
		DisableAllTracks();
	}

    void DisableAllTracks()
    {
        // Start Loop
        foreach(GameObject track in m_TrackCollection)
        {
            track.SetActive(false);
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    #region COROUTINE_METHODS
    IEnumerator UpdateInLoop()
    {
        while (true)
        {
            PoolNextTrack();
            yield return null;
        }
    }

    void PoolNextTrack()
    {
        // If the queue is full, we need to destroy the old prefabs
        if (m_TrackQueueList.Count >= MAX_PREFAB_QUEUE)
            DestroyOldPrefabs();

        // If the queue has free places, instantiate the prefabs
        for (int i = m_TrackQueueList.Count; i < MAX_PREFAB_QUEUE; i++)
            ActivateNextPrefabPool();
    }

    void DestroyOldPrefabs()
    {
        if(!GameManager.Instance.IsPlayerRunning)
            return;

        Vector3 _playerPosition = Player_Controller.Instance.getPlayerPostion();

        for (int i = 0; i < m_TrackQueueList.Count; i++)
        {
            // A track is turned off once its start is more than its length plus 5 units behind the
            // player.
            float _trackLenght = m_TrackQueueList[i].GetComponent<Ctrl_Track>().TrackLength + 5;

            if (m_TrackQueueList[i].transform.position.z < _playerPosition.z - _trackLenght)
            {
                m_TrackQueueList[i].SetActive(false);
                m_TrackQueueList.RemoveAt(i);
                i--;
            }
            else
                break;
        }
    }
    #endregion

	void ActivateNextPrefabPool()
	{
		// mIndexArray holds indexes into m_TrackCollection and sets the order in which tracks are
		// placed.
		if(m_CurrentIndex < mIndexArray.Count)  	// Control index  item count
		{
			// Activate
			m_TrackCollection[mIndexArray[m_CurrentIndex]].SetActive(true);		 // Index take from the list of randomized tracks

			// Get Position Location
			Vector3 _nextPosition;						// Perhaps to give the next Track a postiion according to last postiion

			if(LastPrefab)	// If the track component not null... (Le build)
			{
				// Get Position Location of the next track
				_nextPosition = LastPrefab.GetComponent<Ctrl_Track>().GetTrackEndPosition();
				
				// Dont move the starting track
				Vector3 _position = m_TrackCollection[mIndexArray[m_CurrentIndex]].transform.position;
				// A track whose z already matches the end of the previous track is left where it
				// is.
				if(_position.z != _nextPosition.z)
					m_TrackCollection[mIndexArray[m_CurrentIndex]].transform.position = _nextPosition;
			}
			else
			{	// If none, use the track 1's depoly position
				// Without a previous track, the first track is placed at z -36.
				_nextPosition = new Vector3(0,0,-36);
				m_TrackCollection[mIndexArray[m_CurrentIndex]].transform.position = _nextPosition;
			}

			// Add and Update the list in the track manager
			m_TrackQueueList.Add(m_TrackCollection[mIndexArray[m_CurrentIndex]]);
			LastPrefab = m_TrackCollection[mIndexArray[m_CurrentIndex]];
		}

		// The post-increment compares the old value, so the index goes past the array end before
		// wrapping to 1, and index 0 is used only after a reset.
		if(m_CurrentIndex++ > mIndexArray.Count)	// Reset back to 1
			m_CurrentIndex =1;
	}
}
