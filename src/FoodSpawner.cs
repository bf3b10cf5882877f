using UnityEngine;

/// <summary>
/// One food item per ready cycle; the spawner frees up when the item goes.
/// </summary>
public class FoodSpawner : Spawner
{
	public GameObject foodPrefab;
	
	protected override void Spawn()
	{
		Vector2 pos = SceneManager.GetRandomScenePoint(foodPrefab);
		GameObject food = (GameObject) Instantiate(foodPrefab,pos, Quaternion.identity);
		Food foodScript = food.GetComponent<Food>();
		foodScript.OnFoodDestroy += this.SetReady;
	}
}
