using UnityEngine;

/// <summary>
/// Food that expires after ttl seconds or after three actions; attacks remove it at once.
/// </summary>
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
			// Listeners are told only on expiry. Destroy by attack or by action skips
			// OnFoodDestroy, so spawners waiting for it stay blocked.
			if (OnFoodDestroy != null)
			{
				OnFoodDestroy();
			}
			Destroy(this.gameObject);
		}
	}
	
	public void OnAttack()
	{
		Destroy(this.gameObject);
	}
	
	public void OnAction()
	{
		tryCount --;
		DisplayCount();
		if (tryCount <= 0)
		{
			Destroy(this.gameObject);
		}
	}
	
	public void DisplayCount()
	{
		countText.gameObject.SetActive(true);
		countText.text = tryCount.ToString();
	}
}
