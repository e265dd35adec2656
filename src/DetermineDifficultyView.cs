/*
 * The editor's difficulty read-out: shows or hides its area and lists the levels by how often
 * players failed them, from the recorded fails in the heatmap data (the file InputView shows as
 * the heatmap), counting apart the fails where the time ran out.
 */
using System.Linq;
using System.Text;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class DetermineDifficultyView : EventView
{
    public GameObject difficultyArea;
    public Text difficultyTextField;

    public void DetermineDifficulty()
    {
        difficultyArea.SetActive(!difficultyArea.activeSelf);

        InputView.HeatmapData heatmapData = InputView.LoadHeatmapData();

        StringBuilder text = new StringBuilder();
        foreach (var level in heatmapData.rows.GroupBy(row => row.level_id).OrderByDescending(rows => rows.Count()))
        {
            int timeUps = level.Count(row => row.rem_time <= 0d);
            text.AppendLine("Level " + level.Key + " : " + level.Count() + " fails, " + timeUps + " time ups");
        }

        difficultyTextField.text = text.ToString();
    }
}
