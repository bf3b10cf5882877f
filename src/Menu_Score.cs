/*
 * Shows a round's result. It gives the point to the metal with the lower stored time and displays
 * the score. It either stores the score for the next round or, once a side reaches 5, resets both
 * scores and names the winner. After one second, any of four buttons loads game_scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class Menu_Score : MonoBehaviour {

	public Text msgLabel;
	public Text score;

	public Text metal1Time;
	public Text metal2Time;
	
	public Image replayImage;
	public Image nextImage;

	public Text nextText;
	protected float blockInput = 1;
	
// Use this for initialization
	public void Start () 
	{
		Time.timeScale = 1f;
		float m1time = PlayerPrefs.GetFloat("metalTime1");
		float m2time = PlayerPrefs.GetFloat("metalTime2");

		metal1Time.text = m1time.ToString("0.00");
		metal2Time.text = m2time.ToString("0.00");

		int m1 = PlayerPrefs.GetInt("metal1Score");
		int m2 = PlayerPrefs.GetInt("metal2Score");


		// The lower time wins the point, and equal times go to metal 1. For example, times of 12.3
		// and 9.8 raise m2.
		if (m1time > m2time)
		{
			m2++;
		}
		else
		{
			m1++;
		}

		score.text = m1 + ":" + m2;

		if (m2 >= 5 || m1 >=5)
		{
			PlayerPrefs.SetInt("metal1Score",0);
			PlayerPrefs.SetInt("metal2Score",0);
			
			replayImage.enabled = true;
			nextImage.enabled = false;
			nextText.enabled = false;
			// Stored scores stay below 5, so only one side can reach 5 in a round and the label
			// names that side.
			msgLabel.text = m1 > m2 ? "Metal 1  WON!" : "METAL 2  WON!";
		}
		else
		{
			PlayerPrefs.SetInt("metal1Score",m1);
			PlayerPrefs.SetInt("metal2Score",m2);
			
			replayImage.enabled = false;
			nextImage.enabled = true;
			nextText.enabled = true;
		}
	
		
	}
	// Update is called once per frame
	public void Update () 
	{
		blockInput -= Time.deltaTime;	
		if (blockInput <= 0)
		{
			if (Input.GetButtonDown("Attack_Metal") || Input.GetButtonDown("Action_Chicken") || Input.GetButtonDown("Attack_Chicken") || Input.GetButtonDown("Action_Metal"))
			{
				Application.LoadLevel("game_scene");
			}
		}
	}
}
