/*
 * A per-frame state machine for an AI chicken. Sleeping counts down and then picks a random point
 * inside the scene. Walking moves toward that point for the time its distance needs, then sleeps
 * again. Every 5 seconds outside the food states, the chicken may follow a Food object and stay in
 * Eating until that food raises OnFoodDestroy. OnKill, reached by Character's broadcast, plays the
 * death sound and disables the component.
 */
using UnityEngine;

public class ChickenAI : MonoBehaviour
{

	public enum States
	{
		Walking,
		Sleeping,
		FollowingFood,
		Eating,
		Panick,
		Madness
	}
	
	public float speed = 1;
	public float range = 2;
	public float maxSleep = 3;
	public float foodEatChance = 0.2f;
	
	public GameObject kfcPrefab;
	public States state = States.Sleeping;
	
	protected float toMove;
	protected float sleeping;
	protected float toFoodCheck;
	
	protected Vector2 target;
	
	public AudioSource dieSound;
	
	private void Start()
	{
	
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if (state !=States.FollowingFood && state != States.Eating)
		{
			toFoodCheck-= Time.deltaTime; 
		}
		// toFoodCheck starts at 0, so the first check happens on the first frame. Each check
		// restarts the 5-second wait whether food is taken or not. With foodEatChance at 0.2,
		// about one check in five succeeds when food exists.
		if (toFoodCheck <= 0 && state !=States.FollowingFood && state != States.Eating)
		{
			toFoodCheck = 5;
			GameObject food = GameObject.FindWithTag("Food");
			if (food && Random.value < foodEatChance)
			{
				target = food.transform.position;
				target.x += Random.Range(-0.2f,0.2f);
				target.y += Random.Range(-0.2f,0.2f);
				// The chicken leaves Eating only when this food raises OnFoodDestroy.
				food.GetComponent<Food>().OnFoodDestroy+=this.FoodEaten;
				float dist = (((Vector2)food.transform.position) - ((Vector2)transform.position)).magnitude;
				// The walk time uses the distance to the food itself, not to the jittered target.
				toMove = dist/speed;
				state = States.FollowingFood;
			}
		}
		if (state == States.FollowingFood)
		{
			if(toMove > 0)
			{
				Vector2 delta = target - (Vector2)transform.position;
				transform.position += (Vector3)(delta).normalized * Time.deltaTime *speed;
				toMove-= Time.deltaTime;
				// The sprite flips when moving right with a positive scale.x or left with a
				// negative one, so a positive scale.x means facing left.
				if ((delta.x > 0 && transform.localScale.x > 0)|| (delta.x < 0 && transform.localScale.x < 0))
				{
					transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,1);
				}
				// This runs on every frame of the walk, so the WALK trigger is reset and set again
				// each frame.
				this.GetComponentInChildren<Animations.ChickenView>().SetAnimation(Animations.ChickenView.AnimStates.WALK);
			}
			else
			{
				this.state = States.Eating;
				this.GetComponentInChildren<Animations.ChickenView>().SetAnimation(Animations.ChickenView.AnimStates.EAT);
			}

		}
		if (state == States.Sleeping)
		{
			sleeping -= Time.deltaTime;
			if (sleeping <=0)
			{
				this.FindNewTarget();
			}
		}
		if (state == States.Walking)
		{
			if(toMove > 0)
			{
				Vector2 delta = target - (Vector2)transform.position;
				transform.position += (Vector3)(delta).normalized * Time.deltaTime *speed;
				toMove-= Time.deltaTime;
				if ((delta.x > 0 && transform.localScale.x > 0)|| (delta.x < 0 && transform.localScale.x < 0))
				{
					transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,1);
				}
			}
			else
			{
				
				// The pause lasts 0.5 to 0.5 + maxSleep seconds (0.5 to 3.5 with the default), and
				// idle or eat is shown at even odds.
				sleeping = 0.5f + Random.value * maxSleep;
				state = States.Sleeping;
				this.GetComponentInChildren<Animations.ChickenView>().SetAnimation(Random.value> 0.5f ? Animations.ChickenView.AnimStates.IDLE : Animations.ChickenView.AnimStates.EAT );
			}

		}
	}
	
	
	private void FindNewTarget ()
	{
		Vector2 target;
		do
		{
			 // Keeps sampling points within range until one lies inside the scene collider. The
			 // loop continues for as long as no sample lands inside.
			 target = (Vector2)transform.position + Random.insideUnitCircle * range;
		}
		while (!SceneManager.sceneCollider.OverlapPoint(target));
		this.target = target;
		float dist = (this.target - (Vector2)transform.position).magnitude;
		toMove= dist/speed;
		state = States.Walking;
		this.GetComponentInChildren<Animations.ChickenView>().SetAnimation(Animations.ChickenView.AnimStates.WALK);
	}
	
	private void FoodEaten()
	{
		if (state == States.Eating || state == States.FollowingFood)
		{

			// After eating, the pause is 0 to maxSleep seconds, without the 0.5-second minimum
			// used after a walk.
			sleeping = Random.value * maxSleep;
			state = States.Sleeping;
		}
	}
	
	private void OnKill()
	{
		dieSound.Play();
		// About one kill in twenty leaves a kfcPrefab instance at the chicken's position.
		if (Random.value < 0.05)
		{
			Instantiate(kfcPrefab,transform.position,Quaternion.identity);
		}
		// Disabling the component stops Update, so the state machine halts.
		this.enabled =false;
	}
}
