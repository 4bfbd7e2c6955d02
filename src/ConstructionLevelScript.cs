/*
 * Shows a stage of road building that grows with the player's level. Start turns
 * Save_score.Instance.current_lvl into a starting count in StreetConstruction and then calls
 * UpdateStreets. UpdateStreets adds one to the count and maps it to a set index from 0 to 4 for
 * each of the six road objects. ChangeObject applies an index to one road: it moves the child
 * named Set_N into place and moves the other four children out to -100. It works on the z axis
 * when Save_score.Instance.PlayArea is 1 and on the y axis otherwise. The count is the only state
 * the methods share, and each call to UpdateStreets moves it forward by one.
 */
using UnityEngine;

public class ConstructionLevelScript : MonoBehaviour {

    /// <summary>
    /// Each of the six roads must have direct children named Set_0 to Set_4. ChangeObject looks
    /// these up by name on every call, and Transform.Find returns null for a name it cannot find,
    /// so a missing child throws a NullReferenceException.
    /// </summary>
    public GameObject Road_1;
    public GameObject Road_2;
    public GameObject Road_3;
    public GameObject Road_4;
    public GameObject Road_5;
    public GameObject Road_6;

    /// <summary>
    /// Counts finished road steps. UpdateStreets adds one before reading it, so Start stores one
    /// less than the stage it wants shown. Because the field is public, Unity serializes it. For a
    /// level outside 1 to 16, Start leaves the inspector value (0 by default) in place, which gives
    /// stage 1 after the increment. Only stages 0 to 24 have a layout; any other value changes no
    /// road.
    /// </summary>
    public int StreetConstruction;

    // Use this for initialization
    void Start () {
        // Levels 1 and 2 both store -1, so both show stage 0 with every road on Set_0. From level
        // 3 to 8 each level adds one road, for example level 3 stores 0 and shows stage 1.
        if(Save_score.Instance.current_lvl == 1)
            StreetConstruction = -1;
        if(Save_score.Instance.current_lvl == 2)
            StreetConstruction = -1;
        if(Save_score.Instance.current_lvl == 3)
            StreetConstruction = 0;
        if(Save_score.Instance.current_lvl == 4)
            StreetConstruction = 1;
        if(Save_score.Instance.current_lvl == 5)
            StreetConstruction = 2;
        if(Save_score.Instance.current_lvl == 6)
            StreetConstruction = 3;
        if(Save_score.Instance.current_lvl == 7)
            StreetConstruction = 4;
        if(Save_score.Instance.current_lvl == 8)
            StreetConstruction = 5;
        // From level 9 on, each level adds two roads. Level 8 gives stage 6, and level 9 stores 7,
        // which becomes stage 8, so stage 7 is never a starting layout. Levels 9 to 16 give even
        // stages 8 to 22.
        if(Save_score.Instance.current_lvl == 9)
            StreetConstruction = 7;
        if(Save_score.Instance.current_lvl == 10)
            StreetConstruction = 9;
        if(Save_score.Instance.current_lvl == 11)
            StreetConstruction = 11;
        if(Save_score.Instance.current_lvl == 12)
            StreetConstruction = 13;
        if(Save_score.Instance.current_lvl == 13)
            StreetConstruction = 15;
        if(Save_score.Instance.current_lvl == 14)
            StreetConstruction = 17;
        if(Save_score.Instance.current_lvl == 15)
            StreetConstruction = 19;
        if(Save_score.Instance.current_lvl == 16)
            StreetConstruction = 21;
            // Runs for every level, not only level 16, because the if above covers just the
            // assignment. The indentation does not make this call part of that branch.
            UpdateStreets();
	}

    /// <summary>
    /// Selects set LVL (0 to 4) on one road. The child named Set_LVL moves to its shown offset and
    /// the other four move to -100, and each child keeps its other two coordinates. A LVL outside 0
    /// to 4 matches no branch and leaves the road unchanged. Every coordinate is read through a
    /// fresh Find on the same names, so all five children must exist.
    /// </summary>
    public void ChangeObject(GameObject OBJ,int LVL)
    {
        // When PlayArea is 1, children move along z; for any other value they move along y and z
        // stays as it was.
        if(Save_score.Instance.PlayArea==1)
        {
            // In this branch the chosen child goes to z -0.2 for sets 0 to 2 and to z 0 for sets 3
            // and 4, and the other children go to z -100.
            if(LVL == 0)
            {
                // x and y are read back from the same child, so only z changes.
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, OBJ.transform.Find ("Set_0").transform.localPosition.y, -0.2f);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, OBJ.transform.Find ("Set_1").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, OBJ.transform.Find ("Set_2").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, OBJ.transform.Find ("Set_3").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, OBJ.transform.Find ("Set_4").transform.localPosition.y, -100f);
            }

            if(LVL == 1)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, OBJ.transform.Find ("Set_0").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, OBJ.transform.Find ("Set_1").transform.localPosition.y, -0.2f);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, OBJ.transform.Find ("Set_2").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, OBJ.transform.Find ("Set_3").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, OBJ.transform.Find ("Set_4").transform.localPosition.y, -100f);
            }

            if(LVL == 2)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, OBJ.transform.Find ("Set_0").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, OBJ.transform.Find ("Set_1").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, OBJ.transform.Find ("Set_2").transform.localPosition.y, -0.2f);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, OBJ.transform.Find ("Set_3").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, OBJ.transform.Find ("Set_4").transform.localPosition.y, -100f);
            }

            if(LVL == 3)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, OBJ.transform.Find ("Set_0").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, OBJ.transform.Find ("Set_1").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, OBJ.transform.Find ("Set_2").transform.localPosition.y, -100f);
                // Set 3 uses z 0, not the -0.2 used by sets 0 to 2.
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, OBJ.transform.Find ("Set_3").transform.localPosition.y,0);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, OBJ.transform.Find ("Set_4").transform.localPosition.y, -100f);
            }

            if(LVL == 4)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, OBJ.transform.Find ("Set_0").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, OBJ.transform.Find ("Set_1").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, OBJ.transform.Find ("Set_2").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, OBJ.transform.Find ("Set_3").transform.localPosition.y, -100f);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, OBJ.transform.Find ("Set_4").transform.localPosition.y, 0);
            }
        }
        else
        {
            // In this branch the chosen child's y is -1 for sets 0 and 1, -0.5 for set 2 and 0 for
            // sets 3 and 4. The other children go to y -100, and x and z are kept.
            if(LVL == 0)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, -1, OBJ.transform.Find ("Set_0").transform.localPosition.z);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, -100, OBJ.transform.Find ("Set_1").transform.localPosition.z);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, -100, OBJ.transform.Find ("Set_2").transform.localPosition.z);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, -100, OBJ.transform.Find ("Set_3").transform.localPosition.z);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, -100, OBJ.transform.Find ("Set_4").transform.localPosition.z);
            }

            if(LVL == 1)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, -100, OBJ.transform.Find ("Set_0").transform.localPosition.z);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, -1, OBJ.transform.Find ("Set_1").transform.localPosition.z);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, -100, OBJ.transform.Find ("Set_2").transform.localPosition.z);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, -100, OBJ.transform.Find ("Set_3").transform.localPosition.z);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, -100, OBJ.transform.Find ("Set_4").transform.localPosition.z);
            }

            if(LVL == 2)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, -100, OBJ.transform.Find ("Set_0").transform.localPosition.z);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, -100, OBJ.transform.Find ("Set_1").transform.localPosition.z);
                // Set 2 sits at y -0.5, between the -1 of sets 0 and 1 and the 0 of sets 3 and 4.
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, -0.5f, OBJ.transform.Find ("Set_2").transform.localPosition.z);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, -100, OBJ.transform.Find ("Set_3").transform.localPosition.z);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, -100, OBJ.transform.Find ("Set_4").transform.localPosition.z);
            }

            if(LVL == 3)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, -100, OBJ.transform.Find ("Set_0").transform.localPosition.z);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, -100, OBJ.transform.Find ("Set_1").transform.localPosition.z);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, -100, OBJ.transform.Find ("Set_2").transform.localPosition.z);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, 0, OBJ.transform.Find ("Set_3").transform.localPosition.z);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, -100, OBJ.transform.Find ("Set_4").transform.localPosition.z);
            }

            if(LVL == 4)
            {
                OBJ.transform.Find ("Set_0").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_0").transform.localPosition.x, -100, OBJ.transform.Find ("Set_0").transform.localPosition.z);
                OBJ.transform.Find ("Set_1").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_1").transform.localPosition.x, -100, OBJ.transform.Find ("Set_1").transform.localPosition.z);
                OBJ.transform.Find ("Set_2").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_2").transform.localPosition.x, -100, OBJ.transform.Find ("Set_2").transform.localPosition.z);
                OBJ.transform.Find ("Set_3").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_3").transform.localPosition.x, -100, OBJ.transform.Find ("Set_3").transform.localPosition.z);
                OBJ.transform.Find ("Set_4").transform.localPosition = new Vector3 (OBJ.transform.Find ("Set_4").transform.localPosition.x, 0, OBJ.transform.Find ("Set_4").transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Advances the count by one and applies the matching layout to all six roads. Roads fill in
    /// order from Road_1 to Road_6, one road per stage. At stage s, road i (1 to 6) gets set (s -
    /// i) / 6 + 1 with integer division when s is at least i, and set 0 otherwise. For example,
    /// stage 10 gives Road_1 to Road_4 set 2 and Road_5 and Road_6 set 1. Each branch sets all six
    /// roads, so the result does not depend on what the roads showed before.
    /// </summary>
    public void UpdateStreets()
    {
        // The increment comes first, which is why Start stores one less than the stage it wants.
        // Past 24 the count keeps rising, but no branch matches, so the roads stay as they were.
        StreetConstruction++;
        // Stage 0 puts every road on Set_0; Start reaches it for levels 1 and 2.
        if(StreetConstruction == 0)
        {
            ChangeObject (Road_1, 0);
            ChangeObject (Road_2, 0);
            ChangeObject (Road_3, 0);
            ChangeObject (Road_4, 0);
            ChangeObject (Road_5, 0);
            ChangeObject (Road_6, 0);
        }

        // Stages 1 to 6 each move one more road onto Set_1, starting from Road_1.
        if(StreetConstruction == 1)
        {
            ChangeObject (Road_1, 1);
            ChangeObject (Road_2, 0);
            ChangeObject (Road_3, 0);
            ChangeObject (Road_4, 0);
            ChangeObject (Road_5, 0);
            ChangeObject (Road_6, 0);
        }

        if(StreetConstruction == 2)
        {
            ChangeObject (Road_1, 1);
            ChangeObject (Road_2, 1);
            ChangeObject (Road_3, 0);
            ChangeObject (Road_4, 0);
            ChangeObject (Road_5, 0);
            ChangeObject (Road_6, 0);
        }

        if(StreetConstruction == 3)
        {
            ChangeObject (Road_1, 1);
            ChangeObject (Road_2, 1);
            ChangeObject (Road_3, 1);
            ChangeObject (Road_4, 0);
            ChangeObject (Road_5, 0);
            ChangeObject (Road_6, 0);
        }

        if(StreetConstruction == 4)
        {
            ChangeObject (Road_1, 1);
            ChangeObject (Road_2, 1);
            ChangeObject (Road_3, 1);
            ChangeObject (Road_4, 1);
            ChangeObject (Road_5, 0);
            ChangeObject (Road_6, 0);
        }

        if(StreetConstruction == 5)
        {
            ChangeObject (Road_1, 1);
            ChangeObject (Road_2, 1);
            ChangeObject (Road_3, 1);
            ChangeObject (Road_4, 1);
            ChangeObject (Road_5, 1);
            ChangeObject (Road_6, 0);
        }

        if(StreetConstruction == 6)
        {
            ChangeObject (Road_1, 1);
            ChangeObject (Road_2, 1);
            ChangeObject (Road_3, 1);
            ChangeObject (Road_4, 1);
            ChangeObject (Road_5, 1);
            ChangeObject (Road_6, 1);
        }

        // Stage 7 starts the next round: Road_1 moves to Set_2 while the rest stay on Set_1.
        // Stages 7 to 12 repeat the pattern of stages 1 to 6 one set higher.
        if(StreetConstruction == 7)
        {
            ChangeObject (Road_1, 2);
            ChangeObject (Road_2, 1);
            ChangeObject (Road_3, 1);
            ChangeObject (Road_4, 1);
            ChangeObject (Road_5, 1);
            ChangeObject (Road_6, 1);
        }

        if(StreetConstruction == 8)
        {
            ChangeObject (Road_1, 2);
            ChangeObject (Road_2, 2);
            ChangeObject (Road_3, 1);
            ChangeObject (Road_4, 1);
            ChangeObject (Road_5, 1);
            ChangeObject (Road_6, 1);
        }

        if(StreetConstruction == 9)
        {
            ChangeObject (Road_1, 2);
            ChangeObject (Road_2, 2);
            ChangeObject (Road_3, 2);
            ChangeObject (Road_4, 1);
            ChangeObject (Road_5, 1);
            ChangeObject (Road_6, 1);
        }

        if(StreetConstruction == 10)
        {
            ChangeObject (Road_1, 2);
            ChangeObject (Road_2, 2);
            ChangeObject (Road_3, 2);
            ChangeObject (Road_4, 2);
            ChangeObject (Road_5, 1);
            ChangeObject (Road_6, 1);
        }

        if(StreetConstruction == 11)
        {
            ChangeObject (Road_1, 2);
            ChangeObject (Road_2, 2);
            ChangeObject (Road_3, 2);
            ChangeObject (Road_4, 2);
            ChangeObject (Road_5, 2);
            ChangeObject (Road_6, 1);
        }

        if(StreetConstruction == 12)
        {
            ChangeObject (Road_1, 2);
            ChangeObject (Road_2, 2);
            ChangeObject (Road_3, 2);
            ChangeObject (Road_4, 2);
            ChangeObject (Road_5, 2);
            ChangeObject (Road_6, 2);
        }

        // Stages 13 to 18 carry the roads from Set_2 to Set_3 in the same order.
        if(StreetConstruction == 13)
        {
            ChangeObject (Road_1, 3);
            ChangeObject (Road_2, 2);
            ChangeObject (Road_3, 2);
            ChangeObject (Road_4, 2);
            ChangeObject (Road_5, 2);
            ChangeObject (Road_6, 2);
        }

        if(StreetConstruction == 14)
        {
            ChangeObject (Road_1, 3);
            ChangeObject (Road_2, 3);
            ChangeObject (Road_3, 2);
            ChangeObject (Road_4, 2);
            ChangeObject (Road_5, 2);
            ChangeObject (Road_6, 2);
        }

        if(StreetConstruction == 15)
        {
            ChangeObject (Road_1, 3);
            ChangeObject (Road_2, 3);
            ChangeObject (Road_3, 3);
            ChangeObject (Road_4, 2);
            ChangeObject (Road_5, 2);
            ChangeObject (Road_6, 2);
        }

        if(StreetConstruction == 16)
        {
            ChangeObject (Road_1, 3);
            ChangeObject (Road_2, 3);
            ChangeObject (Road_3, 3);
            ChangeObject (Road_4, 3);
            ChangeObject (Road_5, 2);
            ChangeObject (Road_6, 2);
        }

        if(StreetConstruction == 17)
        {
            ChangeObject (Road_1, 3);
            ChangeObject (Road_2, 3);
            ChangeObject (Road_3, 3);
            ChangeObject (Road_4, 3);
            ChangeObject (Road_5, 3);
            ChangeObject (Road_6, 2);
        }

        if(StreetConstruction == 18)
        {
            ChangeObject (Road_1, 3);
            ChangeObject (Road_2, 3);
            ChangeObject (Road_3, 3);
            ChangeObject (Road_4, 3);
            ChangeObject (Road_5, 3);
            ChangeObject (Road_6, 3);
        }

        // Stages 19 to 24 carry the roads to Set_4. The highest stage Start sets for levels 1 to
        // 16 is 22 (level 16), so stages 23 and 24 need a larger starting value or more calls to
        // UpdateStreets.
        if(StreetConstruction == 19)
        {
            ChangeObject (Road_1, 4);
            ChangeObject (Road_2, 3);
            ChangeObject (Road_3, 3);
            ChangeObject (Road_4, 3);
            ChangeObject (Road_5, 3);
            ChangeObject (Road_6, 3);
        }

        if(StreetConstruction == 20)
        {
            ChangeObject (Road_1, 4);
            ChangeObject (Road_2, 4);
            ChangeObject (Road_3, 3);
            ChangeObject (Road_4, 3);
            ChangeObject (Road_5, 3);
            ChangeObject (Road_6, 3);
        }

        if(StreetConstruction == 21)
        {
            ChangeObject (Road_1, 4);
            ChangeObject (Road_2, 4);
            ChangeObject (Road_3, 4);
            ChangeObject (Road_4, 3);
            ChangeObject (Road_5, 3);
            ChangeObject (Road_6, 3);
        }

        if(StreetConstruction == 22)
        {
            ChangeObject (Road_1, 4);
            ChangeObject (Road_2, 4);
            ChangeObject (Road_3, 4);
            ChangeObject (Road_4, 4);
            ChangeObject (Road_5, 3);
            ChangeObject (Road_6, 3);
        }

        if(StreetConstruction == 23)
        {
            ChangeObject (Road_1, 4);
            ChangeObject (Road_2, 4);
            ChangeObject (Road_3, 4);
            ChangeObject (Road_4, 4);
            ChangeObject (Road_5, 4);
            ChangeObject (Road_6, 3);
        }

        // Stage 24 puts every road on Set_4, which is the last layout, since ChangeObject has no
        // branch above 4.
        if(StreetConstruction == 24)
        {
            ChangeObject (Road_1, 4);
            ChangeObject (Road_2, 4);
            ChangeObject (Road_3, 4);
            ChangeObject (Road_4, 4);
            ChangeObject (Road_5, 4);
            ChangeObject (Road_6, 4);
        }
    }
}
