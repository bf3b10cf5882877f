/*
 * The metal character's view. Init finds the Animator on the MetalAnimation object. SetAnimation
 * stops the fire, clears all four state triggers and sets the one named by the requested state.
 */
using UnityEngine;
namespace Animations
{
public class MetalView : CharacterView 
{
	public enum AnimStates
	{
		NONE,
		IDLE,
		WALK,
		ATTACK,
		POWER
	}
	
	public MetalAnimation metal;
	
	private AnimStates lastState;
	
	private Animator metalAnim;

	public override void Init() 
	{
		base.Init();
		metalAnim = metal.GetComponent<Animator>();
	}
	
	public void SetAnimation(AnimStates state , float speed = 1)
	{
		if (metalAnim)
		{
			metalAnim.speed = speed;
		}
		// Every state change ends the fire, so fire from a power animation does not carry into the
		// next state.
		metal.StopFire();
		metalAnim.ResetTrigger(AnimStates.IDLE.ToString());
		metalAnim.ResetTrigger(AnimStates.WALK.ToString());
		metalAnim.ResetTrigger(AnimStates.ATTACK.ToString());
		metalAnim.ResetTrigger(AnimStates.POWER.ToString());
		metalAnim.SetTrigger(state.ToString());
		lastState = state;
	}

	private void Update() 
	{
	
	}
}

}
