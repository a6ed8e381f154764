/*
 * Computes the final score once on load from the static quiz counters and settings, and shows each
 * input, its multiplier and the total.
 */
using TMPro;
using UnityEngine;

public class Results : MonoBehaviour
{
    public TMP_Text questionsAnsweredDisplayer;
    public TMP_Text correctDisplayer;
    public TMP_Text startingTimeDisplayer;
    public TMP_Text incrementDisplayer;
    public TMP_Text decrementDisplayer;
    public TMP_Text maxDisplayer;
    public TMP_Text questionsAnsweredMultiplierDisplayer;
    public TMP_Text correctMultiplierDisplayer;
    public TMP_Text startingTimeMultiplierDisplayer;
    public TMP_Text incrementMultiplierDisplayer;
    public TMP_Text decrementMultiplierDisplayer;
    public TMP_Text maxMultiplierDisplayer;
    public TMP_Text totalScoreDisplayer;

    private float questionsAnswered;
    private float correctMultiplier;
    private float startingTimeMultiplier;
    private float incrementMultiplier;
    private float decrementMultiplier;
    private float maxMultiplier;
    private float totalScore;

    // Start is called before the first frame update
    void Start()
    {
        // Guards against the 0/0 division when no question was answered, which leaves a score of
        // zero.
        if (QuestionManager.totalQuestions != 0) 
        {
            questionsAnswered = QuestionManager.totalQuestions;
            // questionsAnswered is a float, so the int counter divides as a float: 8 of 10 gives
            // 0.8² × 100 = 64.
            correctMultiplier = Mathf.Pow(QuestionManager.questionsCorrect / questionsAnswered, 2) * 100; //this isn't an actual exponential equation, but it's close enough.
        }
        else 
        {
            questionsAnswered = 0;
            correctMultiplier = 0;
        }
        startingTimeMultiplier = 1 / (GameManager.startingTime / 30f); //This should never be 0
        // Simplifies to 4 / (increment + 1): +1 s gives 2x and +3 s gives 1x.
        incrementMultiplier = -4 * (GameManager.increment / (GameManager.increment + 1)) + 4;
        decrementMultiplier = 0.7500188f * Mathf.Pow(GameManager.decrement/2,2) + 0.25f;
        // Equals 8 × 0.2856 / (maxTime + 0.2856), so a one-minute cap gives about 1.78x.
        maxMultiplier = -8 * (GameManager.maxTime / (GameManager.maxTime + 0.28555554f)) + 8; //this should never be 0 either, you can't set max to less than 1 anyways
        // For example, 10 answered with 64, start 60 s (0.5x), +1 (2x), -2 (about 1.00x) and max 1
        // (1.78x) gives 10 × 100 × 0.64 × 0.5 × 2 × 1.00 × 1.78, which rounds to about 1137.
        totalScore = Mathf.Round(questionsAnswered * 100 * (correctMultiplier/100) * startingTimeMultiplier * incrementMultiplier * decrementMultiplier * maxMultiplier);

        questionsAnsweredDisplayer.text = QuestionManager.totalQuestions.ToString();
        correctDisplayer.text = QuestionManager.questionsCorrect.ToString();
        startingTimeDisplayer.text = GameManager.startingTime.ToString();
        incrementDisplayer.text = "+" + GameManager.increment.ToString() + "s";
        decrementDisplayer.text = "-" + GameManager.decrement.ToString() + "s";
        maxDisplayer.text = GameManager.maxTime.ToString();

        questionsAnsweredMultiplierDisplayer.SetText(questionsAnswered.ToString() + " x 100");
        // Shows the square root back as a percentage, so 64 reads 80.00²%. The "#.00" format drops
        // a leading zero, so 0.5 shows as .50.
        correctMultiplierDisplayer.SetText((Mathf.Sqrt(correctMultiplier/100f) * 100f).ToString("#.00") + "<sup>2</sup>%");
        startingTimeMultiplierDisplayer.SetText(startingTimeMultiplier.ToString("#.00") + "x");
        incrementMultiplierDisplayer.SetText(incrementMultiplier.ToString("#.00") + "x");
        decrementMultiplierDisplayer.SetText(decrementMultiplier.ToString("#.00") + "x");
        maxMultiplierDisplayer.SetText(maxMultiplier.ToString("#.00")+"x");

        totalScoreDisplayer.text = string.Format("{0} points", totalScore);
    }
}
