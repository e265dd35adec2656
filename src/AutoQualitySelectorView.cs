/*
 * Shows the benchmark score text; UpdateText skips the write when no Text is assigned.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class AutoQualitySelectorView : EventView {
    public Text benchmarkScoreText;

    public void UpdateText(string str) {
        if (benchmarkScoreText)
        {
            benchmarkScoreText.text = str;
        }
    }
}
