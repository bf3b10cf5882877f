/*
 * Food lasts ttl seconds and is removed at once by an attack. Each action lowers tryCount and
 * shows it. For example, starting from 3, actions show 2, then 1, then 0, and the food is removed
 * on that third action.
 */
using UnityEngine;

public class Food : MonoBehaviour, IAttackable,  IActionable
{
	public delegate void DestroyEvent();
	public DestroyEvent OnFoodDestroy;
	
	public float ttl = 10f;

	private int tryCount = 3;

	public TextMesh countText;

	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update () 
	{
		ttl -= Time.deltaTime;
		if (ttl <= 0)
		{
			this.Remove();
		}
	}
	
	// However the food goes, its listeners are told.
	private void Remove()
	{
		if (OnFoodDestroy != null)
		{
			OnFoodDestroy();
		}
		Destroy(this.gameObject);
	}
	
	public void OnAttack()
	{
		this.Remove();
	}
	
	public void OnAction()
	{
		tryCount --;
		DisplayCount();
		if (tryCount <= 0)
		{
			this.Remove();
		}
	}
	
	public void DisplayCount()
	{
		countText.gameObject.SetActive(true);
		countText.text = tryCount.ToString();
	}
}
