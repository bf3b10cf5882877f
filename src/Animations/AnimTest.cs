/*
 * A test harness for the metal character. OnGUI draws four buttons, and each one switches
 * MetalView to one animation state. Start subscribes two logging methods to the power-end and
 * attack-end events of the view's MetalAnimation.
 */
using UnityEngine;

namespace Animations
{
public class AnimTest : MonoBehaviour 
{
	[SerializeField]
	private ChickenView chicken;

	[SerializeField]
	private MetalView metal;

	private void Start() 
	{
		// Start runs after every Awake, so MetalView.Init has already cached its Animator before
		// any button can be pressed.
		metal.metal.OnPowerEndHandler += endPower;
		metal.metal.OnAttackEndHandler += endAttack;
	}
	
	private void OnGUI()
	{
		if (GUI.Button(new Rect (10,5,150,20),"IDLE"))
		{
			metal.SetAnimation(MetalView.AnimStates.IDLE);
		}

		if (GUI.Button(new Rect (10,30,150,20),"WALK"))
		{
			metal.SetAnimation(MetalView.AnimStates.WALK);
		}

		if (GUI.Button(new Rect (10,60,150,20),"ATTACK"))
		{
			metal.SetAnimation(MetalView.AnimStates.ATTACK);
		}

		if (GUI.Button(new Rect (10,90,150,20),"POWER"))
		{
			metal.SetAnimation(MetalView.AnimStates.POWER);
		}
	}

	private void endPower()
	{
		Debug.Log("POWER END");
	}

	private void endAttack()
	{
		Debug.Log("ATTACK END");
	}

	private void Update() 
	{
	
	}
}
}
