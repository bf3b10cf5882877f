/*
 * After seconds, Burn plays three particle systems, swaps each normal person for the scary one at
 * the same index and activates the CameraShake object. End then loads game_scene 10 seconds later.
 * Once blockInput has counted down, any of four attack or action buttons loads game_scene early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CutSceneManager : MonoBehaviour {

	public ParticleSystem p1;
	public ParticleSystem p2;
	public ParticleSystem p3;
	public GameObject CameraShake;
	
	public float seconds = 3;
	
	public List<SpriteRenderer> normalPeople = new List<SpriteRenderer>();
	public List<SpriteRenderer> scarryPeople = new List<SpriteRenderer>();
	
	public float blockInput =2;

	// Update is called once per frame
	public void Update () {

	
		blockInput -= Time.deltaTime;	
		if (blockInput <= 0)
		{
			if (Input.GetButtonDown("Attack_Metal") || Input.GetButtonDown("Action_Chicken") || Input.GetButtonDown("Attack_Chicken") || Input.GetButtonDown("Action_Metal"))
			{
				Application.LoadLevel("game_scene");
			}
		}
	}
	
	public void Start()
	{
		StartCoroutine(Burn());
	}
	
	IEnumerator Burn()
	{
		yield return new WaitForSeconds(seconds);
		p1.Play();
		p2.Play();
		p3.Play();
		for (int n=0; n < normalPeople.Count; n++)
		{
			normalPeople[n].enabled = false;
			// scarryPeople needs at least as many entries as normalPeople, since both lists are
			// indexed by n.
			scarryPeople[n].enabled = true;
		}
		
		this.CameraShake.SetActive(true);
		StartCoroutine(End());
		
	}
	
	IEnumerator End()
	{
		yield return new WaitForSeconds(10);
		Application.LoadLevel("game_scene");
	}
	
}
