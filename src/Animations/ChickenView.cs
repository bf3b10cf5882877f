/*
 * The chicken's visual: a live object with an Animator and a separate death object, swapped by
 * OnDeath. SetAnimation drives the Animator through triggers named after the AnimStates values.
 */
using UnityEngine;

namespace Animations
{
public class ChickenView : CharacterView 
{
	public enum AnimStates
	{
		NONE,
		IDLE,
		WALK,
		EAT
	}
	
	[SerializeField]
	private GameObject chicken;
	
	[SerializeField]
	private GameObject death;

	private AnimStates lastState;

	private Animator chickenAnim;
	

	public override void Init() 
	{
		base.Init();
		// Init runs from Awake, so every chicken starts in its live look.
		chicken.SetActive(true);
		death.SetActive(false);
		chickenAnim = chicken.GetComponent<Animator>();
	}

	public void OnDeath()
	{
		chicken.SetActive(false);
		death.SetActive(true);
	}

	public void SetAnimation(AnimStates state , float speed = 1)
	{
		if (chickenAnim)
		{
			chickenAnim.speed = speed;
		}
		// All state triggers are cleared before one is set, so a trigger still pending from an
		// earlier call cannot fire afterwards. For example, SetAnimation(EAT) leaves only "EAT"
		// set.
		chickenAnim.ResetTrigger(AnimStates.IDLE.ToString());
		chickenAnim.ResetTrigger(AnimStates.WALK.ToString());
		chickenAnim.ResetTrigger(AnimStates.EAT.ToString());
		chickenAnim.SetTrigger(state.ToString());
		lastState = state;
	}
}

}
