/*
 * Holds the metal character's fire effects, sound and three delegate events. StartFire plays the
 * fire, the audio and, when assigned, the chicken fire. OnPowerEnd stops the main fire before
 * raising its event, while the attack methods only raise theirs. Each raise checks for null, so an
 * event with no subscribers is skipped.
 */
using UnityEngine;

namespace Animations
{
public class MetalAnimation : MonoBehaviour 
{
	public delegate void OnPowerEndEvent();
	public OnPowerEndEvent OnPowerEndHandler;
	
	public delegate void OnAttackEndEvent();
	public OnAttackEndEvent OnAttackEndHandler;

	public delegate void OnAttackStartEvent();
	public OnAttackStartEvent OnAttackStartHandler;

	[SerializeField]
	private ParticleSystem fire;
	
	public ParticleSystem chickenFire;
	
	public AudioSource audioSource;
	
	private void Start() 
	{
	
	}
	
	public void StartFire()
	{
		fire.Play();
		audioSource.Play();
		if (chickenFire)
		{
			chickenFire.Play();
		}
	}
	
	/// <summary>
	/// This stops only the main fire. chickenFire keeps playing until StopChickenFire is called.
	/// </summary>
	public void StopFire()
	{
		fire.Stop();
	}
	
	public void StopChickenFire()
	{
		if (chickenFire)
		{
			chickenFire.Stop();
		}
	}
	
	private void OnPowerEnd()
	{
		this.StopFire();
		if (OnPowerEndHandler != null)
		{
			OnPowerEndHandler();
		}
	}
	
	private void OnAttackEnd()
	{
		if (OnAttackEndHandler != null)
		{
			OnAttackEndHandler();
		}
	}
	
	private void OnAttackStart()
	{
		if (OnAttackStartHandler !=null)
		{
			OnAttackStartHandler();
		}
	}
	
	private void Update() 
	{
	
	}
}
}
