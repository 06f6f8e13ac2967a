/*
 * Counts a lap through the game controller when a collider tagged AI or Player enters this
 * trigger.
 */
using UnityEngine;

public class Finish : MonoBehaviour {

    public GameController gc;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI")
        {
            gc.NextBotLap(col.transform);
        }

        if (col.tag == "Player")
        {
            gc.NextPlayerLap();
        }
    }
}
