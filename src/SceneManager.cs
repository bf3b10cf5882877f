/*
 * Runs the round loop of the scene. It spawns the chickens, one player chicken and the metal
 * player inside the scene polygon, then restarts or ends the game when a player dies. BuildScene
 * starts each round and registers CharacterDied. A player death freezes time and sets paused.
 * Update turns that into a new round on a button press after an odd round, or into loading
 * EndScene after an even one. Every frame Update also refreshes the timer and power texts and sets
 * the draw order by height.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PolygonCollider2D))]

public class SceneManager : MonoBehaviour {

    public GameObject playerChickenPrefab;
    public GameObject playerMetalPrefab;
    public GameObject chickenPrefab;
    public Transform chickenParent;
    /// <summary>
    /// Static so GetRandomScenePoint can test points without an instance; it is only assigned in
    /// Start.
    /// </summary>
    public static PolygonCollider2D sceneCollider;

    public int chickenCount = 20; 
    public GameObject roundEndText, timeText, powerText;

    protected GameObject metal;

    protected bool paused = false;
    protected int roundNumber = 0;
    protected float timeElapsed = 0;

    public void Start() {
        sceneCollider = GetComponent<PolygonCollider2D>();
        
        smallestVect = GetPoint(sceneCollider.points.ToList(), true);
        biggestVect = GetPoint(sceneCollider.points.ToList(), false);

        Time.timeScale = 1;
        BuildScene();
    }

    private static Vector2 smallestVect, biggestVect;
    /// <summary>
    /// Returns a corner of the points' bounding box, built from separate sorts on x and y. For
    /// example, points (0,2), (3,-1) and (1,5) give (0,-1) as smallest and (3,5) as biggest. An
    /// empty list throws.
    /// </summary>
    private static Vector2 GetPoint(List<Vector2> points, bool isSmallest)
    {
        var ys = points.OrderBy(p => p.y).ToList();
        var xs = points.OrderBy(p => p.x).ToList();

        if (isSmallest)
        {
            return new Vector2(xs[0].x, ys[0].y);
        }
        else
        {
            return new Vector2(xs[points.Count - 1].x, ys[points.Count - 1].y);
        }
    }
    /// <summary>
    /// Draws uniform points in a disc of radius 4.5 around the world origin until one lies inside
    /// sceneCollider, so the collider must overlap that disc or the loop never ends.
    /// </summary>
    public static Vector2 GetRandomScenePoint(GameObject owner)
    {
        Vector2 objectRadius = (owner.GetComponent<BoxCollider2D>().size / 2);
        Vector2 point;

        do
        {
            point = Random.insideUnitCircle * 4.5f;
        } while (!sceneCollider.OverlapPoint(point));

        return point;
    }

    /// <summary>
    /// Odd rounds write metalTime1 and even rounds write metalTime2.
    /// </summary>
    private void SaveData()
    {
        int round = roundNumber % 2 == 0 ? 2 : 1;

        PlayerPrefs.SetFloat("metalTime" + round, timeElapsed);
    }
	// Update is called once per frame
	void Update () {
		if(paused)
        {
            // While paused, timeScale is 0, so Time.deltaTime is 0 and timeElapsed stays frozen at
            // the value written here each frame.
            SaveData();

            // After an odd round the next round waits for any of the four buttons; after an even
            // round the game ends.
            if(roundNumber % 2 != 0)
            {
                if (Input.GetButtonDown("Attack_Metal") || Input.GetButtonDown("Action_Chicken")
                    || Input.GetButtonDown("Attack_Chicken") || Input.GetButtonDown("Action_Metal"))
                {
                    paused = false;
                    Time.timeScale = 1;
                    roundEndText.SetActive(false);
                    BuildScene();
                    // SaveData has already stored the finished round's time earlier in this frame,
                    // so resetting here loses nothing.
                    timeElapsed = 0;
                }
            }
            else
            {
                Application.LoadLevel("EndScene");
            }
        }

        timeElapsed += Time.deltaTime;
        timeText.GetComponent<Text>().text = timeElapsed.ToString("0.00");
        powerText.GetComponent<Text>().text = metal.GetComponent<MetalControlls>().power.ToString("0");

        var list = new List<GameObject>();
        foreach (Transform t in chickenParent)
        {
            list.Add(t.gameObject);
        }
        list.Add(metal);
        // Sorted from highest y to lowest, so objects lower on screen get larger indices; y values
        // 2, 0 and -1 get 0, 1 and 2.
        list = list.OrderBy(ch => -ch.transform.position.y).ToList();

        int i = 0;
        foreach(var c in list)
        {
            int id = i;

            // Dead characters all get -1 regardless of position.
            if(c.GetComponent<Character>() && !c.GetComponent<Character>().isAlive)
            {
                id = -1;
            }

            c.GetComponentInChildren<Animations.CharacterView>().SortingIndex = id;

            i++;
        }
    }

    public void BuildScene()
    {
        // The parity of this counter decides the controllData swap below and what happens when a
        // player dies.
        roundNumber++;
        foreach(Transform t in chickenParent)
        {
            Destroy(t.gameObject);
        }
        if(metal)
        {
            Destroy(metal);
        }

        Vector3 pos;
        GameObject playerChicken = null;
        // Integer Random.Range excludes the upper bound, so the player chicken's index is 0 to
        // chickenCount - 1 among the chickenCount + 1 spawns.
        int count = Random.Range(0, chickenCount);
        for(int i = 0; i < chickenCount + 1; i++)
        {
            pos = GetRandomScenePoint(playerChickenPrefab);
            if (i == count)
            {
                playerChicken = Instantiate(playerChickenPrefab, pos, Quaternion.identity) as GameObject;
                playerChicken.transform.parent = chickenParent;
                // Removing before adding keeps a single subscription across rounds, so
                // CharacterDied runs once per death.
                Character.OnCharacterDie -= CharacterDied;
                Character.OnCharacterDie += CharacterDied;
            }
            else
            {
                var newChicken = Instantiate(chickenPrefab, pos, Quaternion.identity) as GameObject;
                newChicken.transform.parent = chickenParent;
            }
        }
        pos = GetRandomScenePoint(playerMetalPrefab);
        metal = Instantiate(playerMetalPrefab, pos, Quaternion.identity) as GameObject;

        // Even rounds swap the controllData of the player chicken and the metal.
        if(roundNumber % 2 == 0)
        {
            var c = playerChicken.GetComponent<ChickenControlls>().controllData;
            playerChicken.GetComponent<ChickenControlls>().controllData = metal.GetComponent<MetalControlls>().controllData;
            metal.GetComponent<MetalControlls>().controllData = c;
        }

        if (playerChicken.GetComponent<ChickenControlls>().chickenFire)
        {
            metal.GetComponent<MetalControlls>().GetComponentInChildren<Animations.MetalView>().metal.chickenFire = playerChicken.GetComponent<ChickenControlls>().chickenFire;
        }
    }

    public void CharacterDied(bool isPlayer)
    {
        if (isPlayer)
        {
            // A zero timeScale halts time-based updates until Update restarts the round or loads
            // EndScene.
            Time.timeScale = 0;
            paused = true;

            // The round-end text appears only between the two rounds of a pair; an even round goes
            // straight to EndScene.
            if(roundNumber % 2 != 0)
            {
                roundEndText.SetActive(true);
            }
        }
    }

    public void OnEnable()
    {
        Score.OnEndGame += EndGame;
    }
    public void OnDisable()
    {
        Score.OnEndGame -= EndGame;
    }
    public void OnDestroy()
    {
        // OnCharacterDie is static, so without this the destroyed manager would stay attached.
        Character.OnCharacterDie -= CharacterDied;
    }
    private void EndGame(int score)
    {
        Application.LoadLevel("EndScene");
    }
}
