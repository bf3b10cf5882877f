/*
 * Counts character deaths down from maxScore and stores each side's score in PlayerPrefs,
 * announcing changes through the static OnScoreChanged event. Start announces the opening values:
 * 0 for metal and maxScore for chicken.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    public int maxScore = 10;
    private int score;
    private int metalScoreVal;
    private int chickenScoreVal;

    public delegate void EndGameEvent(int score);
    public static EndGameEvent OnEndGame;

    public delegate void ScoreEvent(int score, int maxScore);
    public static ScoreEvent OnScoreChanged;

    private void Start()
    {
        if (OnScoreChanged != null)
            OnScoreChanged(metalScoreVal, chickenScoreVal);

    }
    public void OnEnable()
    {
        Character.OnCharacterDie += DecrementScore;
        score = maxScore;
        chickenScoreVal = score;
    }
    public void OnDisable()
    {
        Character.OnCharacterDie -= DecrementScore;
    }

    private void DecrementScore(bool isPlayer)
    {
        score--;
        // Each death moves one point from chicken to metal: with maxScore 10, three deaths leave
        // score 7, chickenScoreVal 7 and metalScoreVal 3.
        metalScoreVal = maxScore - score;
        chickenScoreVal = score;

        PlayerPrefs.SetInt("metalScore", metalScoreVal);
        PlayerPrefs.SetInt("chickenScore", chickenScoreVal);
        // Scores are still saved when the player dies or score runs out, but no change event is
        // raised.
        if (isPlayer || score <= 0)
            return;

        if (OnScoreChanged != null)
            OnScoreChanged(metalScoreVal, chickenScoreVal);
    }

    private void EndGame()
    {
        if (OnEndGame != null)
            OnEndGame(score);
    }
}
