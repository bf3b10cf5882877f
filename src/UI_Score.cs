/*
 * Rewrites both score texts from PlayerPrefs values whenever Score raises OnScoreChanged; the
 * event arguments are not used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Score : MonoBehaviour
{
    public Text metalScore;
    public Text chickenScore;

    public void OnEnable()
    {
        // Subscribed only while enabled, so a disabled display is not refreshed.
        Score.OnScoreChanged += RefreshDisplay;
    }
    public void OnDisable()
    {
        Score.OnScoreChanged -= RefreshDisplay;
    }

    public void RefreshDisplay(int metalScoreVal, int chickenScoreVal)
    {
        chickenScore.text = PlayerPrefs.GetInt("metal1Score").ToString();
        metalScore.text = PlayerPrefs.GetInt("metal2Score").ToString();
    }
}
