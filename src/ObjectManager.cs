/*
 * Keeps fixed-size pools of pre-built scene objects (obstacles, vehicles, tunnels, ramps, coins,
 * stars, power-ups) so the level can show them without instantiating during play. Awake publishes
 * the static Instance, and Start runs a coroutine that waits one frame, builds every pool as
 * inactive copies, waits two more seconds and then sets the inherited IsLoaded flag. Callers pass
 * an ObjectNode to GetFreePrefab, which picks the pool by the node's type and activates a free
 * copy at the node's position and rotation. A copy counts as free exactly when it is inactive, so
 * deactivating it, or calling Reset_SO for every pool at once, returns it to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
public class ObjectManager : MyLoader {

    /// <summary>
    /// When assigned, every pooled copy is made a child of this transform as it is built; when left
    /// empty the copies stay at the scene root.
    /// </summary>
    public Transform ParentGamePrefab;

    public GameObject Barricade_Large;
    /// <summary>
    /// Each Num_ field is the pool size for the prefab above it; pools are filled once and never
    /// grow, so once all copies of a kind are active, further requests for that kind get null.
    /// </summary>
    private int Num_Barricade_Large = 16;
    /// <summary>
    /// Each list holds the copies of one prefab in creation order; lookups scan from index 0, so
    /// lower indices are reused first.
    /// </summary>
    private List<GameObject> Barricade_Large_List = new List<GameObject>();

    public GameObject Barricade_Small;
    private int Num_Barricade_Small = 16;
    private List<GameObject> Barricade_Small_List = new List<GameObject>();

    public GameObject Barricade_Phonebooth;
    private int Num_Barricade_Phonebooth = 16;
    private List<GameObject> Barricade_Phonebooth_List = new List<GameObject>();

    public GameObject Barricade_Under_Construction;
    private int Num_Barricade_Under_Construction = 4;
    private List<GameObject> Barricade_Under_Construction_List = new List<GameObject>();

    public GameObject Barrier_Dustbin;
    private int Num_Barrier_Dustbin = 8;
    private List<GameObject> Barrier_Dustbin_List = new List<GameObject>();

    public GameObject Barrier_IceCream;
    private int Num_Barrier_IceCream = 8;
    private List<GameObject> Barrier_IceCream_List = new List<GameObject>();

    public GameObject Barrier_StreetLamp;
    private int Num_Barrier_StreetLamp = 8;
    private List<GameObject> Barrier_StreetLamp_List = new List<GameObject>();

    public GameObject Barrier_Traffic_Sign;
    private int Num_Barrier_Traffic_Sign = 8;
    private List<GameObject> Barrier_Traffic_Sign_List = new List<GameObject>();

    public GameObject Barrier_Water_Arc;
    private int Num_Barrier_Water_Arc = 8;
    private List<GameObject> Barrier_Water_Arc_List = new List<GameObject>();

    public GameObject Bump_Road;
    private int Num_Bump_Road = 4;
    private List<GameObject> Bump_Road_List = new List<GameObject>();

    public GameObject Loco_Bus;
    private int Num_Loco_Bus = 8;
    private List<GameObject> Loco_Bus_List = new List<GameObject>();

    public GameObject Loco_Bus_2;
    private int Num_Loco_Bus_2 = 12;
    private List<GameObject> Loco_Bus_2_List = new List<GameObject>();

    public GameObject Loco_Bus_3;
    private int Num_Loco_Bus_3 = 15;
    private List<GameObject> Loco_Bus_3_List = new List<GameObject>();

    public GameObject Loco_Taxi;
    private int Num_Loco_Taxi = 4;
    private List<GameObject> Loco_Taxi_List = new List<GameObject>();

    public GameObject Loco_Truck_1;
    private int Num_Loco_Truck_1 = 8;
    private List<GameObject> Loco_Truck_1_List = new List<GameObject>();

    public GameObject Loco_Truck_2;
    private int Num_Loco_Truck_2 = 6;
    private List<GameObject> Loco_Truck_2_List = new List<GameObject>();

    public GameObject Loco_TruckChase;
    private int Num_Loco_TruckChase = 8;
    private List<GameObject> Loco_TruckChase_List = new List<GameObject>();

    public GameObject Loco_TruckFull;
    private int Num_Loco_TruckFull = 8;
    private List<GameObject> Loco_TruckFull_List = new List<GameObject>();

    public GameObject Loco_TruckFull_2;
    private int Num_Loco_TruckFull_2 = 12;
    private List<GameObject> Loco_TruckFull_2_List = new List<GameObject>();

    public GameObject Loco_TruckFull_3;
    private int Num_Loco_TruckFull_3 = 12;
    private List<GameObject> Loco_TruckFull_3_List = new List<GameObject>();

    public GameObject Loco_TruckLadder;
    private int Num_Loco_TruckLadder = 15;
    private List<GameObject> Loco_TruckLadder_List = new List<GameObject>();

    public GameObject ShortTunnel_L;
    private int Num_ShortTunnel_L = 3;
    private List<GameObject> ShortTunnel_L_List = new List<GameObject>();

    public GameObject ShortTunnel_M;
    private int Num_ShortTunnel_M = 3;
    private List<GameObject> ShortTunnel_M_List = new List<GameObject>();

    public GameObject ShortTunnel_R;
    private int Num_ShortTunnel_R = 3;
    private List<GameObject> ShortTunnel_R_List = new List<GameObject>();

    public GameObject Coin_Set;
    private int Num_Coin_Set = 15;
    private List<GameObject> Coin_Set_List = new List<GameObject>();

    /// <summary>
    /// Only every other star request takes from this pool (see the isStar toggle in GetFreePrefab),
    /// so five copies cover ten star requests.
    /// </summary>
    public GameObject Star;
    private int Num_Star = 5;
    private List<GameObject> Star_List = new List<GameObject>();

    public GameObject Coin;
    /// <summary>
    /// These single coins are handed out only through GetCoinPrefabForArc; GetFreePrefab has no
    /// case for them.
    /// </summary>
    private int Num_Coin = 36;
    private List<GameObject> Coin_List = new List<GameObject>();

    /// <summary>
    /// Built by CreatePowerUpPrefabList rather than CreatePrefabList, so each of the copies gets
    /// its own index.
    /// </summary>
    public GameObject Power_Set;
    private int Num_Power_Set = 4;
    private List<GameObject> Power_Set_List = new List<GameObject>();

    // Atmosphere Object

    public GameObject Bench;
    private int Num_Bench = 4;
    private List<GameObject> Bench_List = new List<GameObject>();

    public GameObject Stunt_Bar;
    private int Num_Stunt_Bar = 4;
    private List<GameObject> Stunt_Bar_List = new List<GameObject>();

    public GameObject Steel_Bar_Short; // Ramp_Line_Short
    private int Num_Steel_Bar_Short = 10;
    private List<GameObject> Steel_Bar_Short_List = new List<GameObject>();

    public GameObject Steel_Bar_Long;
    private int Num_Steel_Bar_Long = 10;
    private List<GameObject> Steel_Bar_Long_List = new List<GameObject>();

    public GameObject Ramp_Short; // Short_Curved_Ramp
    private int Num_Ramp_Short = 8;
    private List<GameObject> Ramp_Short_List = new List<GameObject>();

    public GameObject Ramp_Long; // Long_Curved_Ramp
    private int Num_Ramp_Long = 8;
    private List<GameObject> Ramp_Long_List = new List<GameObject>();

    public GameObject Loco_Bus_Big;
    private int Num_Loco_Bus_Big = 12;
    private List<GameObject> Loco_Bus_Big_List = new List<GameObject>();


    public GameObject Loco_TruckFull_Big;
    private int Num_Loco_TruckFull_Big = 12;
    private List<GameObject> Loco_TruckFull_Big_List = new List<GameObject>();

    public GameObject Hump;
    /// <summary>
    /// With a pool of one, a second hump request while the first is still active returns null.
    /// </summary>
    private int Num_Hump = 1;
    private List<GameObject> Hump_List = new List<GameObject>();

    /// <summary>
    /// Returned in place of a star on alternating star requests; it is the assigned object itself,
    /// not a pooled copy, so the same object comes back every time.
    /// </summary>
    public GameObject DummyObject;

    public bool Destroy_Editor_Object = true;

    /// <summary>
    /// Set in Awake; if more than one ObjectManager exists, whichever Awake runs last is the one
    /// stored here.
    /// </summary>
    public static ObjectManager Instance;


    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Building runs in a coroutine so it can wait between steps instead of blocking Start.
        StartCoroutine(CreateAllPrefabs());
    }
    private IEnumerator CreateAllPrefabs()
    {
        // Resumes next frame, so all pools are built one frame after Start.
        yield return null;
        CreatePrefabList(Barricade_Large, Barricade_Large_List, Num_Barricade_Large);
        CreatePrefabList(Barricade_Small, Barricade_Small_List, Num_Barricade_Small);
        CreatePrefabList(Barricade_Phonebooth, Barricade_Phonebooth_List, Num_Barricade_Phonebooth);
        CreatePrefabList(Barricade_Under_Construction, Barricade_Under_Construction_List, Num_Barricade_Under_Construction);
        CreatePrefabList(Barrier_Dustbin, Barrier_Dustbin_List, Num_Barrier_Dustbin);
        CreatePrefabList(Barrier_IceCream, Barrier_IceCream_List, Num_Barrier_IceCream);
        CreatePrefabList(Barrier_StreetLamp, Barrier_StreetLamp_List, Num_Barrier_StreetLamp);
        CreatePrefabList(Barrier_Traffic_Sign, Barrier_Traffic_Sign_List, Num_Barrier_Traffic_Sign);
        CreatePrefabList(Barrier_Water_Arc, Barrier_Water_Arc_List, Num_Barrier_Water_Arc);
        CreatePrefabList(Bump_Road, Bump_Road_List, Num_Bump_Road);
        CreatePrefabList(Loco_Bus, Loco_Bus_List, Num_Loco_Bus);
        CreatePrefabList(Loco_Bus_2, Loco_Bus_2_List, Num_Loco_Bus_2);
        CreatePrefabList(Loco_Bus_3, Loco_Bus_3_List, Num_Loco_Bus_3);
        CreatePrefabList(Loco_Taxi, Loco_Taxi_List, Num_Loco_Taxi);
        CreatePrefabList(Loco_Truck_1, Loco_Truck_1_List, Num_Loco_Truck_1);
        CreatePrefabList(Loco_Truck_2, Loco_Truck_2_List, Num_Loco_Truck_2);
        CreatePrefabList(Loco_TruckChase, Loco_TruckChase_List, Num_Loco_TruckChase);
        CreatePrefabList(Loco_TruckFull, Loco_TruckFull_List, Num_Loco_TruckFull);
        CreatePrefabList(Loco_TruckFull_2, Loco_TruckFull_2_List, Num_Loco_TruckFull_2);
        CreatePrefabList(Loco_TruckFull_3, Loco_TruckFull_3_List, Num_Loco_TruckFull_3);
        CreatePrefabList(Loco_TruckLadder, Loco_TruckLadder_List, Num_Loco_TruckLadder);
        CreatePrefabList(ShortTunnel_L, ShortTunnel_L_List, Num_ShortTunnel_L);
        CreatePrefabList(ShortTunnel_M, ShortTunnel_M_List, Num_ShortTunnel_M);
        CreatePrefabList(ShortTunnel_R, ShortTunnel_R_List, Num_ShortTunnel_R);
        CreatePrefabList(Coin_Set, Coin_Set_List, Num_Coin_Set);
        CreatePrefabList(Star, Star_List, Num_Star);
        // Power-ups are built between stars and coins; the order only affects creation order, not
        // which pool a lookup uses.
        CreatePowerUpPrefabList(Power_Set, Power_Set_List, Num_Power_Set);
        CreatePrefabList(Coin, Coin_List, Num_Coin);

        // Atmosphere Objects

        CreatePrefabList(Bench, Bench_List, Num_Bench);
        CreatePrefabList(Stunt_Bar, Stunt_Bar_List, Num_Stunt_Bar);

        CreatePrefabList(Steel_Bar_Short, Steel_Bar_Short_List, Num_Steel_Bar_Short);
        CreatePrefabList(Steel_Bar_Long, Steel_Bar_Long_List, Num_Steel_Bar_Long);

        CreatePrefabList(Ramp_Short, Ramp_Short_List, Num_Ramp_Short);
        CreatePrefabList(Ramp_Long, Ramp_Long_List, Num_Ramp_Long);

        CreatePrefabList(Loco_Bus_Big, Loco_Bus_Big_List, Num_Loco_Bus_Big);
        CreatePrefabList(Loco_TruckFull_Big, Loco_TruckFull_Big_List, Num_Loco_TruckFull_Big);

        CreatePrefabList(Hump, Hump_List, Num_Hump);

        // Anything checking IsLoaded sees false during building and for these two extra seconds.
        yield return new WaitForSeconds(2f);

        IsLoaded = true;

    }

    /// <summary>
    /// Fills prefabList with max_count inactive copies of prefab; a null prefab leaves the list
    /// empty, so later requests for that kind fall through to the "ALL Object Are Used" log and
    /// return null.
    /// </summary>
    private void CreatePrefabList(GameObject prefab, List<GameObject> prefabList, int max_count)
    {
        if (prefab == null)
            return;

        // Copies are created at this fixed spot; it is overwritten when a copy is handed out.
        Vector3 InitPos = new Vector3(-100, 0, -100);
        GameObject tempObj;

        // With a count of zero no copies are made and the pool stays empty.
        for (int i = 0; i < max_count; i++)
        {
            tempObj = (GameObject)Instantiate(prefab, InitPos, Quaternion.identity);
            // Unity's implicit bool test on a Transform is false when the field is unassigned or
            // the object was destroyed.
            if (ParentGamePrefab)
            {
                tempObj.transform.parent = ParentGamePrefab;
            }
            // Deactivating is what marks the copy as free, because every lookup in this class
            // treats an inactive copy as available.
            tempObj.SetActive(false);
            prefabList.Add(tempObj);
        }

    }

    /// <summary>
    /// Same as CreatePrefabList except each copy's PowerUp_Controller receives its loop index; with
    /// the default count of 4 the copies get 0, 1, 2 and 3, and the prefab must carry that
    /// component or GetComponent yields null and the call throws.
    /// </summary>
    private void CreatePowerUpPrefabList(GameObject prefab, List<GameObject> prefabList, int max_count)
    {
        if (prefab == null)
            return;

        Vector3 InitPos = new Vector3(-100, 0, -100);
        GameObject tempObj;

        for (int i = 0; i < max_count; i++)
        {
            tempObj = (GameObject)Instantiate(prefab, InitPos, Quaternion.identity);
            // Runs before SetActive(false), while the copy is still active from Instantiate.
            tempObj.GetComponent<PowerUp_Controller>().CreatePower(i);
            if (ParentGamePrefab)
            {
                tempObj.transform.parent = ParentGamePrefab;
            }
            tempObj.SetActive(false);
            prefabList.Add(tempObj);
        }

    }

    /// <summary>
    /// Returns every copy of every pool to the free state and clears the star toggle, so the first
    /// star request afterwards gets a real star.
    /// </summary>
    public void Reset_SO()
    {
        // With isStar false, the next toggle in GetFreePrefab makes it true and takes from
        // Star_List.
        isStar = false;
        Reset_List(Barricade_Large_List);
        Reset_List(Barricade_Small_List);
        Reset_List(Barricade_Phonebooth_List);
        Reset_List(Barricade_Under_Construction_List);
        Reset_List(Barrier_Dustbin_List);
        Reset_List(Barrier_IceCream_List);
        Reset_List(Barrier_StreetLamp_List);
        Reset_List(Barrier_Traffic_Sign_List);
        Reset_List(Barrier_Water_Arc_List);
        Reset_List(Bump_Road_List);
        Reset_List(Loco_Bus_List);
        Reset_List(Loco_Bus_2_List);
        Reset_List(Loco_Bus_3_List);
        Reset_List(Loco_Taxi_List);
        Reset_List(Loco_Truck_1_List);
        Reset_List(Loco_Truck_2_List);
        Reset_List(Loco_TruckChase_List);
        Reset_List(Loco_TruckFull_List);
        Reset_List(Loco_TruckFull_2_List);
        Reset_List(Loco_TruckFull_3_List);
        Reset_List(Loco_TruckLadder_List);
        Reset_List(ShortTunnel_L_List);
        Reset_List(ShortTunnel_M_List);
        Reset_List(ShortTunnel_R_List);
        Reset_List(Coin_Set_List);
        Reset_List(Star_List);
        Reset_List(Power_Set_List);
        Reset_List(Coin_List);

        Reset_List(Bench_List);
        Reset_List(Stunt_Bar_List);

        Reset_List(Steel_Bar_Short_List);
        Reset_List(Steel_Bar_Long_List);

        Reset_List(Ramp_Short_List);
        Reset_List(Ramp_Long_List);

        Reset_List(Loco_Bus_Big_List);
        Reset_List(Loco_TruckFull_Big_List);

        Reset_List(Hump_List);

    }

    /// <summary>
    /// Moves each copy to (-100, 0, 0) and deactivates it; an empty list does nothing. Arc coins
    /// keep their IsArchCoin mark here, so a coin still marked stays unavailable to
    /// GetCoinPrefabForArc.
    /// </summary>
    private void Reset_List(List<GameObject> ParentList)
    {
        Vector3 InitPos = new Vector3(-100, 0, 0);
        for (int i = 0; i < ParentList.Count; i++)
        {
            ParentList[i].transform.position = InitPos;
            ParentList[i].SetActive(false);
        }
    }

    // To get all Unused Arc Coins
    public GameObject GetCoinPrefabForArc()
    {
        // Scans in index order and takes the first coin that passes the check, so with all 36 in
        // use the loop ends and null is returned.
        for (int i = 0; i < Coin_List.Count; i++)
        {
            Coin_Controller tmpCoin_Controller = Coin_List[i].GetComponent<Coin_Controller>();
            // A coin counts as free only if it is inactive and not already marked as an arc coin.
            // The mark is set here and cleared by CoinChain_Controller when the arc is put away.
            if (Coin_List[i].activeInHierarchy == false && tmpCoin_Controller.IsArchCoin == false)
            {
                // The mark is set before activation so the same coin is not picked twice while an
                // arc is being filled.
                tmpCoin_Controller.IsArchCoin = true;
                Coin_List[i].SetActive(true);
                return Coin_List[i];
            }
        }
        // Callers get null when no unmarked inactive coin is left and must handle it.
        return null;
    }

    /// <summary>
    /// Maps the node's type to its pool; any type without a case here, including single coins,
    /// returns null from the default branch.
    /// </summary>
    public GameObject GetFreePrefab(ObjectNode PrefabNode)
    {
        switch (PrefabNode.ObjType)
        {
            case ObjectNode.Type.Coin_Set:
                return GetFreeObject(Coin_Set_List, PrefabNode);
            case ObjectNode.Type.Star:
                // Flips on every star request: after a reset, the first call sets true and returns
                // a star, the second sets false and returns DummyObject, the third returns a star
                // again, and so on.
                isStar = !isStar;
                if (isStar)
                    return GetFreeObject(Star_List, PrefabNode);
                else
                    return DummyObject;
            case ObjectNode.Type.Barricade_Large:
                return GetFreeObject(Barricade_Large_List, PrefabNode);
            case ObjectNode.Type.Barricade_Small:
                return GetFreeObject(Barricade_Small_List, PrefabNode);
            case ObjectNode.Type.Barricade_Phonebooth:
                return GetFreeObject(Barricade_Phonebooth_List, PrefabNode);
            case ObjectNode.Type.Barricade_Under_Construction:
                return GetFreeObject(Barricade_Under_Construction_List, PrefabNode);
            case ObjectNode.Type.Barrier_Dustbin:
                return GetFreeObject(Barrier_Dustbin_List, PrefabNode);
            case ObjectNode.Type.Barrier_IceCream:
                return GetFreeObject(Barrier_IceCream_List, PrefabNode);
            case ObjectNode.Type.Barrier_StreetLamp:
                return GetFreeObject(Barrier_StreetLamp_List, PrefabNode);
            case ObjectNode.Type.Barrier_Traffic_Sign:
                return GetFreeObject(Barrier_Traffic_Sign_List, PrefabNode);
            case ObjectNode.Type.Barrier_Water_Arc:
                return GetFreeObject(Barrier_Water_Arc_List, PrefabNode);
            case ObjectNode.Type.Bump_Road:
                return GetFreeObject(Bump_Road_List, PrefabNode);
            case ObjectNode.Type.Loco_Bus:
                return GetFreeObject(Loco_Bus_List, PrefabNode);
            case ObjectNode.Type.Loco_Bus_2:
                return GetFreeObject(Loco_Bus_2_List, PrefabNode);
            case ObjectNode.Type.Loco_Bus_3:
                return GetFreeObject(Loco_Bus_3_List, PrefabNode);
            case ObjectNode.Type.Loco_Taxi:
                return GetFreeObject(Loco_Taxi_List, PrefabNode);
            case ObjectNode.Type.Loco_Truck_1:
                return GetFreeObject(Loco_Truck_1_List, PrefabNode);
            case ObjectNode.Type.Loco_Truck_2:
                return GetFreeObject(Loco_Truck_2_List, PrefabNode);
            case ObjectNode.Type.Loco_TruckChase:
                return GetFreeObject(Loco_TruckChase_List, PrefabNode);
            case ObjectNode.Type.Loco_TruckFull:
                return GetFreeObject(Loco_TruckFull_List, PrefabNode);
            case ObjectNode.Type.Loco_TruckFull_2:
                return GetFreeObject(Loco_TruckFull_2_List, PrefabNode);
            case ObjectNode.Type.Loco_TruckFull_3:
                return GetFreeObject(Loco_TruckFull_3_List, PrefabNode);
            case ObjectNode.Type.Loco_TruckLadder:
                return GetFreeObject(Loco_TruckLadder_List, PrefabNode);
            case ObjectNode.Type.ShortTunnel_L:
                return GetFreeObject(ShortTunnel_L_List, PrefabNode);
            case ObjectNode.Type.ShortTunnel_M:
                return GetFreeObject(ShortTunnel_M_List, PrefabNode);
            case ObjectNode.Type.ShortTunnel_R:
                return GetFreeObject(ShortTunnel_R_List, PrefabNode);
            case ObjectNode.Type.Power_Set:
                // Power-ups use their own lookup, which frees copies left behind the player and
                // picks at random.
                return GetFreePowerUp(Power_Set_List, PrefabNode);

            case ObjectNode.Type.Bench:
                return GetFreeObject(Bench_List, PrefabNode);

            case ObjectNode.Type.Stunt_Bar:
                return GetFreeObject(Stunt_Bar_List, PrefabNode);

            case ObjectNode.Type.Steel_Bar_Short:
                return GetFreeObject(Steel_Bar_Short_List, PrefabNode);
            case ObjectNode.Type.Steel_Bar_Long:
                return GetFreeObject(Steel_Bar_Long_List, PrefabNode);

            case ObjectNode.Type.Ramp_Short:
                return GetFreeObject(Ramp_Short_List, PrefabNode);
            case ObjectNode.Type.Ramp_Long:
                return GetFreeObject(Ramp_Long_List, PrefabNode);

            case ObjectNode.Type.Loco_Bus_Big:
                return GetFreeObject(Loco_Bus_Big_List, PrefabNode);
            case ObjectNode.Type.Loco_TruckFull_Big:
                return GetFreeObject(Loco_TruckFull_Big_List, PrefabNode);

            case ObjectNode.Type.Hump:
                return GetFreeObject(Hump_List, PrefabNode);


            default:
                return null;
        }
    }

    /// <summary>
    /// First deactivates any active power-up that is now far enough behind the player, then tries
    /// random slots for a free one; the other pools have no such step.
    /// </summary>
    private GameObject GetFreePowerUp(List<GameObject> parentList, ObjectNode PrefabNode)
    {
        int count = 0;

        // Remove all Unused Objects
        Vector3 PlayerPostion = Player_Controller.Instance.getPlayerPostion();
        // Uses z as the running direction: a copy is freed when its z falls more than the node's
        // Destroy_Offset behind the player.
        for (int i = 0; i < parentList.Count; i++)
        {
            if (parentList[i].activeInHierarchy)
            {
                // Example: player z = 500 and Destroy_Offset = 30, so any active power-up with z
                // below 470 is deactivated and can be reused on this call.
                if (parentList[i].transform.position.z < (PlayerPostion.z - PrefabNode.Destroy_Offset))
                {
                    parentList[i].SetActive(false);
                }
            }
        }

        // At most five random tries; picks may repeat, so a request can fail with a copy still
        // free. With four copies and one free, each try hits it with chance 1/4, and all five miss
        // with chance (3/4)^5, about 0.24.
        while (count < 5)
        {
            count++;
            // The integer overload excludes the upper bound, so the index runs from 0 to Count -
            // 1.
            int randomIndex = UnityEngine.Random.Range(0, parentList.Count);
            if (parentList[randomIndex].activeInHierarchy == false)
            {
                // Placement is copied from the node before activation so the power-up appears at
                // the node's spot.
                parentList[randomIndex].transform.position = PrefabNode.transform.position;
                parentList[randomIndex].transform.rotation = PrefabNode.transform.rotation;
                parentList[randomIndex].SetActive(true);
                return parentList[randomIndex];
            }
        }
        // Reached when all five tries land on active copies.
        Debug.Log("* * * ALL Power Object Are Used * * * Type : " + PrefabNode.ObjType);
        return null;
    }

    /// <summary>
    /// Star toggle read and flipped by GetFreePrefab and cleared by Reset_SO.
    /// </summary>
    private bool isStar;
    /// <summary>
    /// Returns the lowest-index inactive copy, placed and activated at the node's transform. Copies
    /// of these pools are not reclaimed by distance; within this class only Reset_SO deactivates
    /// them.
    /// </summary>
    private GameObject GetFreeObject(List<GameObject> parentList, ObjectNode PrefabNode)
    {
        for (int i = 0; i < parentList.Count; i++)
        {
            if (parentList[i].activeInHierarchy == false)
            {
                // Position and rotation are set while the copy is still inactive, so it is already
                // in place when SetActive runs.
                parentList[i].transform.position = PrefabNode.transform.position;
                parentList[i].transform.rotation = PrefabNode.transform.rotation;
                parentList[i].SetActive(true);
                return parentList[i];
            }
        }
        // Logged once per failed request, naming the node type whose pool is full.
        Debug.Log("* * * ALL Object Are Used * * * Type : " + PrefabNode.ObjType);
        return null;
    }

    private void OnDrawGizmos()
    {
    }
}
