/*
 * A cage falls at fallSpeed for toReady seconds, then plays its sound once. After that, an attack
 * or action opens it: it raises OnCageDestroy, destroys itself and spawns numberOfChickens
 * chickens under chickenParent. If toFree reaches zero first, the cage is removed and no chickens
 * are released.
 */
using UnityEngine;

public class Cage : MonoBehaviour, IAttackable, IActionable 
{

	public delegate void DestroyEvent();
	public DestroyEvent OnCageDestroy;
	
	public int numberOfChickens = 5;
	
	public GameObject chickenPrefab;
	public GameObject chickenParent;
	
	public PolygonCollider2D sceneCollider;

	public float fallSpeed;
	
	public float toReady;

	public float toFree = 15;

	protected bool soundPlayed;

	private void Update() 
	{
		toFree -= Time.deltaTime;
		toReady -= Time.deltaTime;
		if (toFree <= 0)
		{
			this.Remove();
		}
		if (toReady > 0)
		{
			transform.position = new Vector2(transform.position.x,transform.position.y - fallSpeed * Time.deltaTime);
		}
		else if(!soundPlayed)
		{
			GetComponent<AudioSource>().Play();
			soundPlayed = true;
		}
	}
	
	private void FreeChickens()
	{
		for(int n =0; n< numberOfChickens; n++)
		{
			Vector2 pos = transform.position;
			// Each chicken is offset by up to 0.1 units on each axis so the chickens do not spawn
			// exactly on top of one another.
			pos.x +=Random.Range(-0.1f,0.1f);
			pos.y +=Random.Range(-0.1f,0.1f);
			GameObject chickenObj = (GameObject) Instantiate(chickenPrefab, pos,Quaternion.identity);
			chickenObj.transform.parent = chickenParent.transform;
		}
	}
	
	private void Remove()
	{
		if (OnCageDestroy != null)
		{
			OnCageDestroy();
		}
		Destroy(this.gameObject);
	}
	
	public void OnAttack()
	{
		if (toReady <=0)
		{
			// Destroy takes effect at the end of the frame, so FreeChickens still runs after
			// Remove. While the cage is still falling, a hit does nothing.
			this.Remove();
			this.FreeChickens();
		}
	}
	
	public void OnAction()
	{
		if (toReady <=0)
		{
			this.Remove();
			this.FreeChickens();
		}
	}

	private void OnCollisionStay2D (Collision2D collision)
	{
	
	}


}
