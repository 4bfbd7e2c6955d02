/*
 * At start, gives this renderer one of Tex1 to Tex5, fetched by reflection on the field name; a
 * roll of 0 becomes 1.
 */
using UnityEngine;

public class RandomCarTexture : MonoBehaviour {

	public Texture2D Tex1;
	public Texture2D Tex2;
	public Texture2D Tex3;
	public Texture2D Tex4;
	public Texture2D Tex5;

	void Start () {
		int rand = Random.Range(0,6);
		if(rand == 0){rand = 1;}
		if(rand == 6){rand = 5;}
		Debug.Log(rand);
		this.renderer.material.mainTexture = (Texture2D)this.GetType().GetField("Tex"+rand).GetValue(this);
	}
	
}
