/*
 * On start, hides the five BoxHolder children of this object and shows one picked at random.
 */
using UnityEngine;

public class ForkLiftRandomPackage : MonoBehaviour {
	
	Transform RC2;
	
	GameObject Package_1;
	GameObject Package_2;
	GameObject Package_3;
	GameObject Package_4;
	GameObject Package_5;

	// Use this for initialization
	void Start () 
	{
		Package_1 = this.transform.Find ("BoxHolder_1").gameObject;
		Package_2 = this.transform.Find ("BoxHolder_2").gameObject;
		Package_3 = this.transform.Find ("BoxHolder_3").gameObject;
		Package_4 = this.transform.Find ("BoxHolder_4").gameObject;
		Package_5 = this.transform.Find ("BoxHolder_5").gameObject;
		
		Package_1.SetActive(false);
		Package_2.SetActive(false);
		Package_3.SetActive(false);
		Package_4.SetActive(false);
		Package_5.SetActive(false);
		
		// Integer Range excludes its upper bound, giving 0 to 5. A roll of 0 falls through to the
		// last branch and also shows BoxHolder_1. So BoxHolder_1 appears with chance 2 in 6, and
		// each of the other holders with chance 1 in 6.
		int RandomP = UnityEngine.Random.Range (0, 6);
		if (RandomP == 1)
		{
			Package_1.SetActive(true);
		}
		else if (RandomP == 2)
		{
			Package_2.SetActive(true);
		}
		else if (RandomP == 3)
		{
			Package_3.SetActive(true);
		}
		else if (RandomP == 4)
		{
			Package_4.SetActive(true);
		}
		else if (RandomP == 5)
		{
			Package_5.SetActive(true);
		}
		else 
		{
			Package_1.SetActive(true);
		}
	}
}
