/*
 * Previews each settings multiplier every frame, using the same formulas Results uses for scoring.
 */
using TMPro;
using UnityEngine;

public class ShowMult : MonoBehaviour
{
    public GameManager gameM;
    float startTime;
    float gains;
    float losses;
    float maxes;

    public TMP_Text startMult;
    public TMP_Text gainMult;
    public TMP_Text loseMult;
    public TMP_Text maxMult;

    void Start()
    {
        
    }

    void Update()
    {
        // TryParse keeps the last readable value, so a partial or empty entry leaves the preview
        // unchanged; before any valid entry the value is 0.
        startTime = float.TryParse(gameM.startingTimeField.text, out float newStart) ? newStart : startTime;
        float newStartMult = 1 / (startTime / 30f);
        startMult.SetText("\n" + newStartMult.ToString("#.00") + "x");

        gains = float.TryParse(gameM.incrementField.text, out float newGains) ? newGains : gains;
        // With 3 typed, -4 × 3/4 + 4 gives 1.00x.
        float newGainMult = -4 * (gains / (gains + 1)) + 4;
        gainMult.SetText("\n" + newGainMult.ToString("#.00") + "x");

        losses = float.TryParse(gameM.decrementField.text, out float newLosses) ? newLosses : losses;
        // The double literal 0.25 makes this sum a double.
        double newLoseMult = 0.7500188f * Mathf.Pow(losses / 2, 2) + 0.25;
        loseMult.SetText("\n" + newLoseMult.ToString("#.00") + "x");

        maxes = float.TryParse(gameM.maxTimeField.text, out float newMaxes) ? newMaxes : maxes;
        float newMaxMult = -8 * (maxes / (maxes + 0.28555554f)) + 8;
        maxMult.SetText("\n" + newMaxMult.ToString("#.00") + "x");
    }
}
