/*
 * Base view for animated characters. Awake calls Init, which caches every child SpriteRenderer and
 * the Renderer of every child ParticleSystem. The SortingIndex setter then writes one sorting
 * order to all of them. Subclasses override Init and call base.Init first, or SortingIndex would
 * read null arrays.
 */
using UnityEngine;

namespace Animations
{
public class CharacterView : MonoBehaviour 
{
	private int sortingIndex  = 0;

	private SpriteRenderer[] sprites;

	private Renderer[] particlesRenderer;

	void Awake() 
	{
		Init();
	}
	
	public virtual void Init() 
	{
		sprites = this.GetComponentsInChildren<SpriteRenderer>();
		ParticleSystem[] particles = this.GetComponentsInChildren<ParticleSystem>();
		particlesRenderer = new Renderer[particles.Length];
		for (int n=0; n< particles.Length; n++)
		{
			particlesRenderer[n] = particles[n].GetComponent<Renderer> ();
		}
	}
	
	public int SortingIndex 
	{
		get {return sortingIndex;}
		set
		{
			// Assigning the current value does nothing. Because sortingIndex starts at 0, setting
			// 0 first leaves renderers at their scene order.
			if (value != sortingIndex)
			{
				sortingIndex = value;

				for (int n = 0; n < sprites.Length;n++)
				{
					sprites[n].sortingOrder = value;
				}

				for (int n = 0; n < particlesRenderer.Length; n++)
				{
					particlesRenderer[n].sortingOrder = value;
				}

			}
		}
	}

	private void Update() 
	{
	
	}


	
}
}
