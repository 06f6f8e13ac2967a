using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ScoresTextScript : MonoBehaviour {
	
	public float Speed; //speed of the text
	public float Lifetime; //lifetime before the text is released
	public int Scores; //the player's score. will be shown through the text
	private float currentLifetime;
	
	// Initializing the text
	void Start () 
	{
		currentLifetime = 0;
		string s = string.Empty;
		// Positive scores get a leading "+"; negatives already carry "-", zero shows "0".
		if (Scores > 0)
			s += "+";
		s += Scores.ToString();
		GetComponent<GUIText>().text = s;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Lifetime is in seconds; the popup lasts at least one frame past it.
		if (currentLifetime > Lifetime)
		{
			//after lifetime, release the text (and the gameobject)
			Destroy(this);
			// Destroying the GameObject removes the text too; destruction happens at frame end.
			Destroy(gameObject);
		}
		else
		{
			currentLifetime += Time.deltaTime;
			// moves upward
			transform.position = transform.position + new Vector3(0, Speed*Time.deltaTime, 0);
		}
	}
}
