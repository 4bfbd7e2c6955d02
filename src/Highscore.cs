using UnityEngine;

public class Highscore : MonoBehaviour {
    private GameObject UI_target;
    // The sprite you want to be cropped
    public UISprite yourSprite;

    public int num1,num2,num3,num4,current_score;
	// Use this for initialization
	void Start () {
        get_scores();
	}

    private void get_scores()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
