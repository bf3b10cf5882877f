/*
 * A killable character. The first OnAttack marks it dead and plays the death animation, which
 * broadcasts OnKill, shows the ChickenView death object and raises the static OnCharacterDie with
 * isPlayer. It then puts any ChickenAI to sleep. Later attacks do nothing.
 */
using UnityEngine;

public class Character : MonoBehaviour, IAttackable 
{
	public delegate void DieEvent(bool isPlayer);
	public static DieEvent OnCharacterDie;
	public bool isPlayer;
	
	public bool isAlive = true;
	
	public void OnAttack()
	{
		if (isAlive)
		{
			this.isAlive= false;
			this.PlayDeathAnimation();
			if (GetComponent<ChickenAI>())
			{
				GetComponent<ChickenAI>().state = ChickenAI.States.Sleeping;
			}
		}
	}
	
	private void PlayDeathAnimation()
	{
		BroadcastMessage("OnKill",null,SendMessageOptions.DontRequireReceiver);
		this.GetComponentInChildren<Animations.ChickenView>().OnDeath();
		this.OnDeathAnimationEnded();
	}
	
	private void OnDeathAnimationEnded()
	{
		if (OnCharacterDie !=null)
		{
			OnCharacterDie(isPlayer);
		}
	}

}
