/*
 * Runs a two-lap race between the player car and the bots. Awake fills static arrays from the
 * children of the nav and checkpoint parents, which CarPlayer.Start reads, and may swap in the
 * garage-chosen car; Start then builds lap records for each bot and the player. Once the player
 * reaches two laps, NextPlayerLap ends the race as a win or a loss.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    //Prefabs
    public Transform navPoints;
    public Transform checkPoints;
    public Transform[] botCars;  
    
    //Players
    public Transform playerCar;
	
	public GUIStyle style;
    
    private playerCar player;
    private botCar[] bots;
    
    /// <summary>
    /// Static so cars can read them without a reference; filled in Awake, before any Start runs.
    /// </summary>
    public static Transform[] NavPoints;
    public static Transform[] CheckPoints;

    void Awake()
    {
        NavPoints = GetPositions(navPoints);
        CheckPoints = GetPositions(checkPoints);
        // The car chosen in the garage takes the placed car's place and joins; with none chosen
        // the placed car stays.
        if (Garage.SelectedCar != null)
        {
            CarPlayer placed = playerCar.GetComponent<CarPlayer>();
            GameObject chosen = (GameObject)Instantiate(Garage.SelectedCar, playerCar.position, playerCar.rotation);
            chosen.GetComponent<CarPlayer>().gc = placed.gc;
            chosen.GetComponent<CarPlayer>().arrow = placed.arrow;
            Destroy(playerCar.gameObject);
            playerCar = chosen.transform;
        }
    }

    void Start()
    {
        bots = new botCar[botCars.Length];
        for (int i = 0; i < botCars.Length; i++)
        {
            bots[i].tform = botCars[i];
            bots[i].ai = botCars[i].GetComponent<CarAI>();
            bots[i].lap = 0;
        }        
        
        player.tform = playerCar;
        player.cp = playerCar.GetComponent<CarPlayer>();
        player.lap = 0;
    }
    
    //Returns all child transforms skipping the parent
    Transform[] GetPositions(Transform parent)
    {
        // The parent itself comes back first, so index 0 is skipped; a parent with no children
        // yields an empty array.
        Transform[] allChildren = parent.GetComponentsInChildren<Transform>();
        Transform[] result = new Transform[allChildren.Length - 1];
        for (int i = 1; i < allChildren.Length; i++)
            result[i - 1] = allChildren[i];
        return result;
    }

    public void NextBotLap(Transform tform)
    {
        for (int i = 0; i < botCars.Length; i++)
        {
            // Bots are matched by exact position, and a lap counts only while the bot's cnp is
            // below 2.
            if (tform.position == bots[i].tform.position && bots[i].ai.cnp < 2)
            {
                bots[i].lap++;
            }
        }
    }

    public void NextPlayerLap()
    {
        // Counts only once the player's checkpoint index has wrapped back to 0.
        if (player.cp.ccp == 0)
        {
            player.lap++;
            if (player.lap >= 2)
            {
                bool win = true;
                for (int i = 0; i < botCars.Length; i++)
                {
                    // A bot with equal laps also makes the player lose.
                    if (bots[i].lap >= player.lap)
                        win = false;
                }
                if (win)
                {
                    UserInterface.Instance.Mode = InterfaceMode.Win;
					Garage.money += 1000;
					PlayerPrefsPlus.SetInt("money", Garage.money);
					SoundPlayer.PlaySound("win", false);
                }
                else
                {
                    UserInterface.Instance.Mode = InterfaceMode.Loose;
					SoundPlayer.PlaySound("loose", false);
                }
            }
        }
    }
    
    void OnGUI () {
		
        // Shows the lap being driven; once two laps are done it stays at 2 / 2 instead of 3.
        if (player.lap < 2)
        {
            GUILayout.Label("Runde: " + (player.lap+1) + " / 2", style);
        }
        else
        {
            GUILayout.Label("Runde: " + player.lap + " / 2",style);
        }
	}
}
