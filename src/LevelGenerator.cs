/*
 * Builds parking levels in the editor. When the CreateLevelsNOW box is ticked, the next gizmo pass
 * runs Generate, which collects tagged candidate spots from the scene and then calls AddLevel once
 * per level. Each level instantiates prefabs from Resources and puts them on randomly drawn
 * candidate spots, redrawing a few times to keep them apart. Parking spots go under one shared
 * "ParkingSpots" root, while a level's truck and coins go under their own "LevelObjects_N" object.
 * The candidate lists and TruckTrailer are shared state: SearchForPossibleSpots and AddLevel fill
 * them, and later steps read them.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour {
    /// <summary>
    /// Number of consecutive levels Generate adds per run.
    /// </summary>
    public int LevelsToCreate = 1;
    /// <summary>
    /// Number given to the first created level, used in object names; for example, 5 gives
    /// "LevelObjects_5" and "parking_spot_5_0".
    /// </summary>
    public int StartCreatingFromLevel = 1;
    /// <summary>
    /// When false, no truck or coins are made and both truck parking options are ignored, since
    /// each of them also tests this flag.
    /// </summary>
    public bool CreateLevelObjectsAswell;

    /// <summary>
    /// Each level gets TimesToPark + 1 parking spots, so the default of 3 creates four.
    /// </summary>
    public int TimesToPark = 3;
    /// <summary>
    /// Minimum spacing in world units, used by the redraw checks for both coins and ordinary
    /// parking spots.
    /// </summary>
    public int MinimumDistance = 40;
    public int AmmountOfCoinsToSpawn = 4;

    public int MaximumDistanceForTruckSpawn = 100;
    /// <summary>
    /// A parking spot placed at a truck spot should be at least this far from the truck; up to six
    /// draws are tried, then the last one is kept.
    /// </summary>
    public int MinimumTruckParkDistance = 400;
    /// <summary>
    /// Spot index 1 goes inside the truck and spot index 2 at another truck spot, each only when
    /// its own flag and CreateLevelObjectsAswell are both set.
    /// </summary>
    public bool SecondParkingInsideTruck;
    public bool thirdParkingForTruck;
    /// <summary>
    /// Truck of the level being built; the inside-the-truck spot copies its pose, so the truck step
    /// of the same AddLevel call must set it first.
    /// </summary>
    GameObject TruckTrailer;


    /// <summary>
    /// Number of the level being built; Generate resets it to StartCreatingFromLevel and increments
    /// it after each level.
    /// </summary>
    int LevelNumber = 1;
    /// <summary>
    /// Ordinary spots are removed from PossibleSpots once used, so within one Generate run no
    /// "CarSpot" object is used twice, and the scene needs enough of them for every level.
    /// </summary>
    List<GameObject> PossibleSpots = new List<GameObject>();
    List<GameObject> PossibleCoinSpots = new List<GameObject>();
    List<GameObject> PossibleTruckSpots = new List<GameObject>();
    GameObject ParkingSpots;
    /// <summary>
    /// Ticking this in the Inspector triggers Generate from OnDrawGizmos; Generate clears it at
    /// once, so one tick makes one run.
    /// </summary>
    public bool CreateLevelsNOW;
    /// <summary>
    /// Rebuilds the candidate lists from the tags; the coin and truck lists are filled only when
    /// level objects are requested and otherwise stay empty.
    /// </summary>
    void SearchForPossibleSpots()
    {
        PossibleSpots.Clear();
        PossibleCoinSpots.Clear();
        PossibleTruckSpots.Clear();
        GameObject[] ObjectWithTag = GameObject.FindGameObjectsWithTag("CarSpot");
        for(int i=0;i<ObjectWithTag.Length;i++)
        {
            PossibleSpots.Add(ObjectWithTag[i]);
        }

        if(CreateLevelObjectsAswell)
        {
            GameObject[] ObjectWithTag2 = GameObject.FindGameObjectsWithTag("CoinSpot");
            for (int i = 0; i < ObjectWithTag2.Length; i++)
            {
                PossibleCoinSpots.Add(ObjectWithTag2[i]);
            }
            GameObject[] ObjectWithTag3 = GameObject.FindGameObjectsWithTag("TruckSpot");
            for (int i = 0; i < ObjectWithTag3.Length; i++)
            {
                PossibleTruckSpots.Add(ObjectWithTag3[i]);
            }
        }
    }

    /// <summary>
    /// Returns true when any of the first loop entries of Spots lies closer than min to the
    /// candidate Possibles[ran] without being at (approximately) the same position. The equality
    /// test stops the slot just written with the candidate's own position from counting against it.
    /// Example: Spots {(0,0,0),(30,0,0)}, candidate (10,0,0), min 40, loop 2 gives distances 10 and
    /// 20, both under 40, so the result is true.
    /// </summary>
    bool CheckIfClose(Vector3[] Spots,int ran,int loop, int min,List<GameObject> Possibles)
    {
        bool check = false;
        for (int j = 0; j < loop; j++)
        {
            if (Vector3.Distance(Spots[j], Possibles[ran].transform.position) < min && Spots[j] != Possibles[ran].transform.position)
            {
                check = true;
            }
        }
        return check;
    }

    /// <summary>
    /// Builds one level: optionally a truck and coins, then TimesToPark + 1 parking spots. Every
    /// Random.Range(0, Count) draw needs a non-empty list; with an empty candidate list, index 0 is
    /// out of range and the indexing throws.
    /// </summary>
    void AddLevel(int LevelNumber)
    {
        int CurrentlyAddedSpots = 0;

        // Slot 0 holds the truck position and slot 1 the candidate for the truck parking spot, so
        // the later CheckIfClose call with loop 2 compares the two.
        Vector3[] TruckPositions = new Vector3[2];
        if (CreateLevelObjectsAswell)
        {
            // A new GameObject sits at the world origin, so the truck's local height set below is
            // effectively its world height.
            GameObject ParentObject = new GameObject();
            ParentObject.name = "LevelObjects_" + LevelNumber;

            for (int i = 0; i < 1; i++) // Create Truck
            {

                GameObject Truck = (GameObject)Instantiate(Resources.Load("Cars/TruckTrailerPrefab", typeof(GameObject)));
                TruckTrailer = Truck;
                Truck.transform.parent = ParentObject.transform;
                // Random.Range with int arguments excludes the upper bound, so ran is a valid
                // index whenever the list is non-empty.
                int ran = Random.Range(0, PossibleTruckSpots.Count);
                TruckPositions[0] = PossibleTruckSpots[ran].transform.position;

                // Each nested level redraws ran and overwrites slot 0; whichever index is drawn
                // last places the truck, after at most six draws.
                if(!CheckIfClose(TruckPositions,ran,1,MaximumDistanceForTruckSpawn,PossibleTruckSpots))
                {
                    ran = Random.Range(0, PossibleTruckSpots.Count);
                    TruckPositions[0] = PossibleTruckSpots[ran].transform.position;
                    if (!CheckIfClose(TruckPositions, ran, 1, MaximumDistanceForTruckSpawn, PossibleTruckSpots))
                    {
                        ran = Random.Range(0, PossibleTruckSpots.Count);
                        TruckPositions[0] = PossibleTruckSpots[ran].transform.position;
                        if (!CheckIfClose(TruckPositions, ran, 1, MaximumDistanceForTruckSpawn, PossibleTruckSpots))
                        {
                            ran = Random.Range(0, PossibleTruckSpots.Count);
                            TruckPositions[0] = PossibleTruckSpots[ran].transform.position;
                            if (!CheckIfClose(TruckPositions, ran, 1, MaximumDistanceForTruckSpawn, PossibleTruckSpots))
                            {
                                ran = Random.Range(0, PossibleTruckSpots.Count);
                                TruckPositions[0] = PossibleTruckSpots[ran].transform.position;
                                if (!CheckIfClose(TruckPositions, ran, 1, MaximumDistanceForTruckSpawn, PossibleTruckSpots))
                                {
                                    ran = Random.Range(0, PossibleTruckSpots.Count);
                                    TruckPositions[0] = PossibleTruckSpots[ran].transform.position;
                                }
                            }
                        }
                    }
                }
                Truck.transform.position = PossibleTruckSpots[ran].transform.position;
                Truck.transform.rotation = PossibleTruckSpots[ran].transform.rotation;
                // Keeps the spot's x and z but forces the truck to a fixed height.
                Truck.transform.localPosition = new Vector3(Truck.transform.localPosition.x,0.8333f,Truck.transform.localPosition.z);
                CurrentlyAddedSpots++;
            }

            // Positions of the coins placed so far in this level. CheckIfClose is asked about all
            // slots, and slots not yet written still hold the zero vector.
            Vector3[] CoinPositions = new Vector3[AmmountOfCoinsToSpawn];
            int LoopCountCoins = 0; // the loop count for the array above, for collision checking.

            for (int i = 0; i < AmmountOfCoinsToSpawn; i++) // Create Coins
            {
                
                GameObject coin = (GameObject)Instantiate(Resources.Load("CoinPrefab", typeof(GameObject)));
                coin.name = "Coin";
                coin.transform.parent = ParentObject.transform;
                int ran = Random.Range(0, PossibleCoinSpots.Count);
                CoinPositions[LoopCountCoins] = PossibleCoinSpots[ran].transform.position;

                // Same redraw pattern as the truck, but it continues while the draw is too close:
                // up to six draws, and the last one is kept even if it is still too close.
                if (CheckIfClose(CoinPositions, ran, AmmountOfCoinsToSpawn, MinimumDistance, PossibleCoinSpots))
                {
                    ran = Random.Range(0, PossibleCoinSpots.Count);
                    CoinPositions[LoopCountCoins] = PossibleCoinSpots[ran].transform.position;
                    if (CheckIfClose(CoinPositions, ran, AmmountOfCoinsToSpawn, MinimumDistance, PossibleCoinSpots))
                    {
                        ran = Random.Range(0, PossibleCoinSpots.Count);
                        CoinPositions[LoopCountCoins] = PossibleCoinSpots[ran].transform.position;
                        if (CheckIfClose(CoinPositions, ran, AmmountOfCoinsToSpawn, MinimumDistance, PossibleCoinSpots))
                        {
                            ran = Random.Range(0, PossibleCoinSpots.Count);
                            CoinPositions[LoopCountCoins] = PossibleCoinSpots[ran].transform.position;
                            if (CheckIfClose(CoinPositions, ran, AmmountOfCoinsToSpawn, MinimumDistance, PossibleCoinSpots))
                            {
                                ran = Random.Range(0, PossibleCoinSpots.Count);
                                CoinPositions[LoopCountCoins] = PossibleCoinSpots[ran].transform.position;
                                if (CheckIfClose(CoinPositions, ran, AmmountOfCoinsToSpawn, MinimumDistance, PossibleCoinSpots))
                                {
                                    ran = Random.Range(0, PossibleCoinSpots.Count);
                                    CoinPositions[LoopCountCoins] = PossibleCoinSpots[ran].transform.position;
                                }
                            }
                        }
                    }
                }
                
                // The coin takes the last drawn spot; coin spots stay in their list, unlike
                // ordinary parking spots.
                coin.transform.position = PossibleCoinSpots[ran].transform.position;
                coin.transform.rotation = PossibleCoinSpots[ran].transform.rotation;
                LoopCountCoins++;
            }
        }

        int spotsCreated = 0;
        // One slot per parking spot of this level, indexed by spotsCreated; the truck branches for
        // indices 1 and 2 never write here, so those slots stay at the zero vector.
        Vector3[] positions = new Vector3[TimesToPark + 1];

        // spotsCreated advances by one in every branch, so it always equals i and selects which
        // special case applies.
        for (int i = 0; i < TimesToPark + 1;i++) // Create Parking Spots
        {
            GameObject parkingspot = (GameObject)Instantiate(Resources.Load("ParkingSpotPrefab", typeof(GameObject)));
            parkingspot.name = "parking_spot_" + LevelNumber + "_" + spotsCreated;
            parkingspot.transform.parent = ParkingSpots.transform;
            
            // Spot 1 copies the truck's rotation and position, then Translate moves it 2.3 units
            // backwards along the truck's own axes, because Translate uses local space by default.
            if(SecondParkingInsideTruck && CreateLevelObjectsAswell && spotsCreated == 1)
            {

                    parkingspot.transform.rotation = TruckTrailer.transform.rotation;
                    parkingspot.transform.position = TruckTrailer.transform.position;
                    parkingspot.transform.Translate(Vector3.back * 2.3f);
                    // The prefab needs a child named "Size" with a MeshRenderer; otherwise Find
                    // returns null and this line throws.
                    parkingspot.transform.Find("Size").gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Parking Spot Air");
                    spotsCreated++;



            }

            else if(thirdParkingForTruck && CreateLevelObjectsAswell && spotsCreated == 2)
            {
                int ran = Random.Range(0, PossibleTruckSpots.Count);
                TruckPositions[1] = PossibleTruckSpots[ran].transform.position;
                // The first check runs CheckIfClose with the truck in slot 0; the later retries
                // compare the direct distance to the truck. Example: with a minimum of 400, a
                // candidate 250 units from the truck is redrawn, while one 450 away is kept.
                if (CheckIfClose(TruckPositions, ran, 2, MinimumTruckParkDistance , PossibleTruckSpots))
                {
                    ran = Random.Range(0, PossibleTruckSpots.Count);
                    TruckPositions[1] = PossibleTruckSpots[ran].transform.position;

                    if (Vector3.Distance(TruckPositions[0], TruckPositions[1]) < MinimumTruckParkDistance){

                        ran = Random.Range(0, PossibleTruckSpots.Count);
                        TruckPositions[1] = PossibleTruckSpots[ran].transform.position;
                        if (Vector3.Distance(TruckPositions[0], TruckPositions[1]) < MinimumTruckParkDistance)
                        {

                            ran = Random.Range(0, PossibleTruckSpots.Count);
                            TruckPositions[1] = PossibleTruckSpots[ran].transform.position;
                            if (Vector3.Distance(TruckPositions[0], TruckPositions[1]) < MinimumTruckParkDistance)
                            {

                                ran = Random.Range(0, PossibleTruckSpots.Count);
                                TruckPositions[1] = PossibleTruckSpots[ran].transform.position;
                                if (Vector3.Distance(TruckPositions[0], TruckPositions[1]) < MinimumTruckParkDistance)
                                {

                                    ran = Random.Range(0, PossibleTruckSpots.Count);
                                    TruckPositions[1] = PossibleTruckSpots[ran].transform.position;
                                    if (Vector3.Distance(TruckPositions[0], TruckPositions[1]) < MinimumTruckParkDistance)
                                    {

                                        ran = Random.Range(0, PossibleTruckSpots.Count);
                                        TruckPositions[1] = PossibleTruckSpots[ran].transform.position;
                                    }
                                }
                            }
                        }
                    }
                }
                // Logs the final truck-to-spot distance, which can still be under the minimum
                // after the last draw.
                Debug.Log(Vector3.Distance(TruckPositions[0], TruckPositions[1]));
                parkingspot.transform.position = PossibleTruckSpots[ran].transform.position;
                parkingspot.transform.rotation = PossibleTruckSpots[ran].transform.rotation;
                spotsCreated++;
            }

            else
            {
                int ran = Random.Range(0, PossibleSpots.Count);
                positions[spotsCreated] = PossibleSpots[ran].transform.position;

                if (CheckIfClose(positions, ran, TimesToPark + 1, MinimumDistance, PossibleSpots))
                {
                    ran = Random.Range(0, PossibleSpots.Count);
                    positions[spotsCreated] = PossibleSpots[ran].transform.position;
                    if (CheckIfClose(positions, ran, TimesToPark + 1, MinimumDistance, PossibleSpots))
                    {
                        ran = Random.Range(0, PossibleSpots.Count);
                        positions[spotsCreated] = PossibleSpots[ran].transform.position;
                        if (CheckIfClose(positions, ran, TimesToPark + 1, MinimumDistance, PossibleSpots))
                        {
                            ran = Random.Range(0, PossibleSpots.Count);
                            positions[spotsCreated] = PossibleSpots[ran].transform.position;
                            if (CheckIfClose(positions, ran, TimesToPark + 1, MinimumDistance, PossibleSpots))
                            {
                                ran = Random.Range(0, PossibleSpots.Count);
                                positions[spotsCreated] = PossibleSpots[ran].transform.position;
                                if (CheckIfClose(positions, ran, TimesToPark + 1, MinimumDistance, PossibleSpots))
                                {
                                    ran = Random.Range(0, PossibleSpots.Count);
                                    positions[spotsCreated] = PossibleSpots[ran].transform.position;
                                }
                            }
                        }
                    }
                }
                parkingspot.transform.Find("Size").gameObject.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Parking Spot Air");
                parkingspot.transform.position = PossibleSpots[ran].transform.position;
                parkingspot.transform.rotation = PossibleSpots[ran].transform.rotation;

                // Removal happens after the position has been copied into positions and onto the
                // spot, so the stored values stay valid even though list indices shift.
                PossibleSpots.RemoveAt(ran);

                spotsCreated++;
            }

        }
    }

    /// <summary>
    /// Reuses an existing "ParkingSpots" root so repeated runs add to it, then refreshes the
    /// candidates once for all levels of this run.
    /// </summary>
    void Generate()
    {
        if(GameObject.Find("ParkingSpots") == null)
        {
            ParkingSpots = new GameObject();
            ParkingSpots.name = "ParkingSpots";

        }else
        {
            ParkingSpots = GameObject.Find("ParkingSpots");
        }

         CreateLevelsNOW = false;
         SearchForPossibleSpots();
         LevelNumber = StartCreatingFromLevel;
         // Example: StartCreatingFromLevel 5 with LevelsToCreate 3 builds levels 5, 6 and 7.
         for(int i=0;i<LevelsToCreate;i++)
         {
            AddLevel(LevelNumber);
            LevelNumber++;
         }
        
    }

    
    /// <summary>
    /// The editor calls OnDrawGizmos while drawing gizmos, so generation works without entering
    /// Play mode; the flag check keeps it from running on every redraw.
    /// </summary>
    void OnDrawGizmos()
    {
        if(CreateLevelsNOW)
            Generate();
    }
}
