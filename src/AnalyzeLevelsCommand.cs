/*
 * Builds a summary of every level the editor lists and writes it to LevelInfo/LevelInfo.xml.
 * Execute asks for the level names and then loads each level in turn. For each loaded level,
 * OnLevelLoaded reads the scene's tagged objects into one LevelInfoElement, appends it to
 * levelInfoData and clears the level again. The loop depends on the dispatcher calling listeners
 * synchronously: the names must arrive before the foreach, and each LevelLoaded must fire before
 * currentLevelName moves on. The listeners are removed before SaveLevelInfo serializes the
 * collected data.
 */
using System.IO;
using System.Xml.Serialization;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class AnalyzeLevelsCommand : EventCommand
{
    private const string levelInfoFolder = "LevelInfo";
    private const string levelInfoFileName = "LevelInfo.xml";

    private LevelInfoData levelInfoData;

    private string[] allLevelNames;
    private string currentLevelName;

    private const float GOOD_TIME_FACTOR = 1.5f;
    private const float SUCCESS_COIN_FACTOR = 1.2f;
    private const float PERFECT_COIN_FACTOR = 1.5f;

    public AnalyzeLevelsCommand()
    {
    }


    public override void Execute()
    {
        levelInfoData = new LevelInfoData();
        dispatcher.AddListener(EditorEvents.ResponseLevelNames, OnLevelNamesResponse);
        dispatcher.AddListener(EditorEvents.LevelLoaded, OnLevelLoaded);
        dispatcher.Dispatch(EditorEvents.RequestLevelNames);
        dispatcher.Dispatch(EditorEvents.ClearLevel);

        // If no listener answered RequestLevelNames, allLevelNames is still null here and the
        // foreach throws a NullReferenceException.
        foreach (var levelName in allLevelNames)
        {
            // Set before the load request so that OnLevelLoaded, which runs during that dispatch,
            // knows which file produced the scene.
            currentLevelName = levelName;
            dispatcher.Dispatch(EditorEvents.RequestLoadFromPath, levelName);
        }

        dispatcher.RemoveListener(EditorEvents.ResponseLevelNames, OnLevelNamesResponse);
        dispatcher.RemoveListener(EditorEvents.LevelLoaded, OnLevelLoaded);

        SaveLevelInfo();
    }

    private void OnLevelNamesResponse(IEvent payload)
    {
        allLevelNames = (string[]) payload.data;
    }


    private void OnLevelLoaded(IEvent payload)
    {
        LevelInfoElement info = new LevelInfoElement();
        info.levelName = Path.GetFileNameWithoutExtension(currentLevelName);
        // Drops the first five characters and parses the rest, so "Level12" gives 12. A
        // non-numeric rest leaves levelIndex at 0, and a name shorter than five characters makes
        // Remove throw.
        int.TryParse(info.levelName.Remove(0, 5), out info.levelIndex);
        info.environment = "clouds";

        GameObject[] roads = GameObject.FindGameObjectsWithTag("Road");
        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
        GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("CheckPoint");

        // Each road adds 0.3 * 2 = 0.6 to bestTime, so 10 roads give 6.0 and goodTime becomes 6.0
        // * 1.5 = 9.0.
        foreach (var road in roads)
        {
            RoadProperties cashedRoad = road.AddComponent<RoadProperties>();
            cashedRoad.crossingValue = 0.3f;
            RoadProperties roadAsSerializable = road.GetComponent<RoadProperties>();
            info.bestTime += (roadAsSerializable.crossingValue * 2);
        }

        info.goodTime = info.bestTime * GOOD_TIME_FACTOR;

        foreach (var coin in coins)
        {
            info.collectibleCoinCount++;
        }

        // With 4 coins, successCoinCount = 4 * 15 + 5 = 65 and perfectCoinCount = 4 * 5 = 20.
        info.successCoinCount = (info.collectibleCoinCount * 15) + 5;
        info.perfectCoinCount = (info.collectibleCoinCount * 5);

        foreach (var check in checkpoints)
        {
            info.checkPointCount++;
        }

        levelInfoData.LevelInfoElements.Add(info);

        // Empties the scene so the next level loads into a clean scene and its tag searches do not
        // also count this level's objects.
        dispatcher.Dispatch(EditorEvents.ClearLevel);
    }

    /// <summary>
    /// Any exception from creating the folder, deleting the file or writing it is logged and
    /// swallowed, so Execute completes without rethrowing.
    /// </summary>
    private void SaveLevelInfo()
    {
        try
        {
            string path = levelInfoFolder + "/" + levelInfoFileName;

            if (!Directory.Exists(levelInfoFolder))
            {
                Directory.CreateDirectory(levelInfoFolder);
            }

            if (File.Exists(path)) File.Delete(path);

            Save(levelInfoData, path);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Error while saving level info : " + e.Message);
            return;
        }
    }

    /// <summary>
    /// Serializes data as XML of type T into path, overwriting any existing file; the writer is
    /// disposed even if serialization throws.
    /// </summary>
    private void Save<T>(T data, string path)
    {
        var serializer = new XmlSerializer(typeof(T));

        using (var stream = new StreamWriter(path))
        {
            serializer.Serialize(stream, data);
        }
    }

    /// <summary>
    /// Reads the XML file at path back into data through the ref parameter; a missing file makes
    /// StreamReader throw.
    /// </summary>
    private void Load<T>(ref T data, string path)
    {
        var serializer = new XmlSerializer(typeof(T));
        using (var stream = new StreamReader(path))
        {
            data = (T) serializer.Deserialize(stream);
        }
    }
}
