/*
 * While shakeDirection is positive, Update offsets the main camera from its start position by
 * Perlin noise and counts CulminationTime down. When the count passes zero, the shake stops and
 * each scary renderer is swapped for the chicken renderer at the same index. Culmination then
 * resets the camera and raises the static OnCulmination.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraShake : MonoBehaviour {

	public delegate void CulminationEvent();
	public static CulminationEvent OnCulmination;
	
	private Vector3 cameraStartPosition;
	
	public List<SpriteRenderer> scarryPeople = new List<SpriteRenderer>();
	public List<SpriteRenderer> chicken = new List<SpriteRenderer>();
	
	public float heightScale = 1f;
	public float xScale = 5.4f;
	public float deltaShakeSpeed = 1.37f;
	public float CulminationTime = 3.5f;
	
	public int shakeDirection = 1;

	public void Start()
	{
		cameraStartPosition = Camera.main.transform.position;
	}
	
	public void Culmination()
	{
		Camera.main.transform.position = cameraStartPosition;
		
		if(OnCulmination != null)
		{
			OnCulmination();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (shakeDirection> 0)
		{
			CulminationTime -= Time.deltaTime;
			// Sampling the noise faster makes the shake quicken. After 2 seconds, xScale is about
			// 5.4 + 2 × 1.37 = 8.14.
			xScale += Time.deltaTime * deltaShakeSpeed * shakeDirection;
			// PerlinNoise returns roughly 0 to 1, so the camera moves only up and right of its
			// start, by at most about heightScale.
			float yNoise = heightScale * Mathf.PerlinNoise(Time.time * xScale, 0f);
			float xNoise = heightScale * Mathf.PerlinNoise(0f, Time.time * xScale);
			Camera.main.transform.position = new Vector3(cameraStartPosition.x + xNoise, cameraStartPosition.y + yNoise, Camera.main.transform.position.z);
				
			// The shake stops when it culminates, so this block and OnCulmination run once.
			if (CulminationTime < 0)
			{
				shakeDirection = 0;
				// chicken needs at least as many entries as scarryPeople, since both lists are
				// indexed by n.
				for (int n=0;n <scarryPeople.Count;n++)
				{
					scarryPeople[n].enabled = false;
					chicken[n].enabled = true;
				}
				this.Culmination();
			}
		}
	}
}
