/*
 * Base player controller. Update calls ManageInput unless ignoreInput is set, then calls the
 * OnUpdate hook. ManageInput moves the character by axis × movementSpeed × deltaTime only if the
 * moved feetPoint stays inside the scene collider. It also flips the sprite to face the motion and
 * calls the Attack and DoAction hooks that subclasses override.
 */
using UnityEngine;

[System.Serializable]
public class ControllData
{
	public string MoveVertical;
	public string MoveHorizontal;
	public string Attack;
	public string Action;
}
	
public class Controlls : MonoBehaviour
{
	
	public ControllData controllData;
	
	public float movementSpeed = 1f;
	[SerializeField]
	private float movementOffset = 1f;
	
	public Transform feetPoint;
	
	private float xDest;
	private float yDest;
	
	public Vector2 velocity;

	
	public float hitRange;
	public LayerMask hitMask;

	protected bool invertedSprite;

	protected bool ignoreInput;
	
	public void ManageInput()
	{
		float deltaX = Input.GetAxis(controllData.MoveHorizontal) * movementSpeed * Time.deltaTime;
		float deltaY = Input.GetAxis(controllData.MoveVertical) * movementSpeed * Time.deltaTime;
		
		Vector2 newPos = new Vector2(transform.position.x + deltaX,transform.position.y + deltaY);
		Vector2 feetPos = new Vector2(feetPoint.position.x + deltaX,feetPoint.position.y + deltaY);
		// velocity holds the intended step even when the move is blocked, so OnUpdate still sees
		// motion while the character pushes against an edge.
		velocity = newPos - (Vector2)transform.position;
		if (SceneManager.sceneCollider.OverlapPoint(feetPos))
		{
			// Without invertedSprite, a positive scale.x faces left; invertedSprite reverses that
			// rule.
			if ((!invertedSprite && ((newPos.x > transform.position.x && transform.localScale.x > 0)|| (newPos.x < transform.position.x && transform.localScale.x < 0)))
			   || 
			     (invertedSprite && ((newPos.x > transform.position.x && transform.localScale.x < 0)|| (newPos.x < transform.position.x && transform.localScale.x > 0))))
			{
				transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,transform.localScale.z);
			}
			transform.position = newPos;

		}

		// Attack fires on every frame the axis is held above 0, while DoAction fires once when the
		// button is released.
		if (controllData.Attack != string.Empty && Input.GetAxis(controllData.Attack) > 0)
		{
			this.Attack();
		}

		if (controllData.Action != string.Empty && Input.GetButtonUp(controllData.Action))
		{
			this.DoAction();
		}

	
	}
	
	public void ManageInput2()
	{
		if (Input.GetButtonUp(controllData.MoveHorizontal))
		{
			xDest+= movementOffset;
		}
		
		if (Input.GetButtonUp(controllData.MoveVertical))
		{
			yDest+= movementOffset;
		}
		
		if (Input.GetButtonUp(controllData.Attack))
		{
			this.Attack();
		}

		if (Input.GetButtonUp(controllData.Action))
		{
			this.DoAction();
		}
		
		// A Lerp with t = deltaTime × speed eases toward the destination. At 60 fps and speed 1,
		// it closes about 1/60 of the gap per frame.
		transform.position = new Vector2((Mathf.Lerp(transform.position.x,xDest,Time.deltaTime * movementSpeed)),(Mathf.Lerp(transform.position.y,yDest,Time.deltaTime * movementSpeed)));
		
	}
	
	public void Update()
	{
		if (!ignoreInput)
		{
			this.ManageInput();
		}
		this.OnUpdate();
	}

	protected virtual void OnUpdate()
	{

	}
	
	protected virtual void Attack()
	{
		
	}

	protected virtual void DoAction()
	{

	}
}
