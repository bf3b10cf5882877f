/*
 * Player-controlled chicken. DoAction casts a ray over hitRange on hitMask in the facing
 * direction, calls OnAction on every IActionable it hits (such as a Cage or Food), then plays the
 * eat animation. OnUpdate switches between walk and idle only when movement starts or stops.
 */
using UnityEngine;

public class ChickenControlls : Controlls 
{
	public ParticleSystem chickenFire;

	protected bool walkAnimationPlaying = false;
	protected override void Attack ()
	{
		
	}
	
	protected override void DoAction ()
	{
		// A positive scale.x faces left, as Controlls turns the chicken.
		float direction = transform.localScale.x > 0 ? -1 : 1;
		// RaycastAll returns every collider along the ray, so one press can act on several
		// targets.
		RaycastHit2D[] colliders = Physics2D.RaycastAll(transform.position,new Vector2(direction, 0),hitRange,hitMask);
		Debug.DrawLine(transform.position,new Vector2(Mathf.Abs(transform.position.x) * direction * hitRange,transform.position.y),Color.red);
		for (int n=0 ; n< colliders.Length; n++)
		{
			if (!colliders[n].collider)
			{
				continue;
			}
			IActionable actionTarget = colliders[n].collider.gameObject.GetComponent<IActionable>();
			
			if (actionTarget!=null)
			{
				
				actionTarget.OnAction();
			}
		}
		GetComponentInChildren<Animations.ChickenView>().SetAnimation(Animations.ChickenView.AnimStates.EAT);
	}
	
	protected override void OnUpdate ()
	{
		// The walkAnimationPlaying flag makes each trigger fire once per change instead of every
		// frame.
		if (this.velocity.x != 0 || this.velocity.y !=0)
		{
			if(!walkAnimationPlaying)
			{
				GetComponentInChildren<Animations.ChickenView>().SetAnimation(Animations.ChickenView.AnimStates.WALK);
				walkAnimationPlaying = true;
			}
		}
		else if (walkAnimationPlaying)
		{
			GetComponentInChildren<Animations.ChickenView>().SetAnimation(Animations.ChickenView.AnimStates.IDLE);
			walkAnimationPlaying = false;
		}
	}
}
