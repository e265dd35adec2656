/*
 * Fills the sky with cloudCount clones of randomly chosen prefabs, all parented to the level's
 * StartPoint. Each clone gets a random size and a position offset that climbs with its index. A
 * SkyCloudsMoverView with a random drift speed is then added to each clone, and that component
 * moves the cloud from then on.
 */
using System.Collections.Generic;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SkyCloudsGeneratorView : EventView
{
    [Inject]
    public ILevelModel levelModel { get; set; }
    [SerializeField] List<GameObject> cloudPrefabs;
    private GameObject levelRoot;
    public int cloudCount = 100;

    public void GenerateClouds()
    {
        var p = 0f;
        for (var i = 0; i < cloudCount; i++)
        {
            // The integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be
            // picked.
            var cloudPrefab = cloudPrefabs[Random.Range(0, cloudPrefabs.Count)];
            var cloud = Instantiate(cloudPrefab, levelModel.LevelView.StartPoint);
            cloud.transform.localPosition = Vector3.zero;
            cloud.transform.localScale = Vector3.one * Random.Range(1.2f, 2.5f);

            var realDistance = Mathf.Lerp(levelModel.LevelView.FinishPoint.transform.position.y, 
                levelModel.LevelView.StartPoint.transform.position.y, p);

            // Offset along the cloud's own axes: x is an integer from -35 to 29, y rises 3.3 per
            // cloud, and z is 6.4 to 14. With the default 100 clouds, the last one sits 326.7
            // units up.
            cloud.transform.Translate(Random.Range(-35, 30), p * 3.3f,Random.Range(6.4f, 14f));
            p ++;
            
            var skyCloudsMover = cloud.AddComponent<SkyCloudsMoverView>();
            // Drift speed in units per second, used by the mover's Update.
            skyCloudsMover.moveCoeff = Random.Range(0.4f, 3.8f);
        }
    }
}
