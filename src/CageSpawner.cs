/*
 * Spawns a cage at height 4.5 above a random scene point and times its fall to land on that point.
 * For example, a point at y = -0.5 with speed 5 gives a fall time of 5 / 5 = 1 second. SetReady is
 * subscribed to the cage's destroy event.
 */
using UnityEngine;

public class CageSpawner : Spawner
{
	public GameObject cagePrefab;

	public GameObject cageChickenParent;
	public float cageFallSpeed = 5;

	protected override void Spawn()
	{
		Vector2 pos = SceneManager.GetRandomScenePoint(cagePrefab);
		GameObject cage = (GameObject) Instantiate(cagePrefab,new Vector2(pos.x,4.5f), Quaternion.identity);
		Cage cageScript = cage.GetComponent<Cage>();
		float fallDistance =Mathf.Abs(4.5f-pos.y);
		cageScript.toReady = fallDistance/cageFallSpeed;
		cageScript.fallSpeed = cageFallSpeed;
		cageScript.chickenParent = cageChickenParent;
		cageScript.OnCageDestroy += this.SetReady;
	}
}
