/*
 * Stores editor settings as XML in SILEd/EditorSettings/Config.xml, relative to the working
 * directory. LoadEditorSettings returns null when that file does not exist, so callers must handle
 * that case. SaveEditorSettings creates the folder if needed and overwrites the file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

[Serializable, XmlRoot("LevelEditorSettings")]
public class EditorSettingsData
{
    [XmlElement("LevelInfo")] public string levelInfo;

    [XmlElement("PlacementMode")] public PlacementMode placementMode;

    [XmlElement("RoadCategory")] public RoadCategories roadCategory;

    [XmlElement("RoadVariantIndex")] public int roadVariantIndex;

    [XmlElement("GridSnap")] public float gridSnap;
}

public class EditorSettings
{
    private static string mainFolder = "SILEd/EditorSettings/";
    private static string settingsPath = mainFolder + "Config.xml";

    public static EditorSettingsData LoadEditorSettings()
    {
        EditorSettingsData data = null;

        if (File.Exists(settingsPath))
        {
            // Replaced by the result below; the as cast yields null if the XML does not
            // deserialize to EditorSettingsData.
            data = new EditorSettingsData();
            
            var serializer = new XmlSerializer(typeof(EditorSettingsData));
            using (var stream = new StreamReader(settingsPath))
            {
                data = serializer.Deserialize(stream) as EditorSettingsData;
            }
        }

        return data;
    }

    public static void SaveEditorSettings(EditorSettingsData settingsData)
    {
        if (!Directory.Exists(mainFolder))
        {
            Directory.CreateDirectory(mainFolder);
        }

        // StreamWriter truncates an existing Config.xml, so the file holds only the new settings.
        using (var stream = new StreamWriter(settingsPath))
        {
            var serializer = new XmlSerializer(typeof(EditorSettingsData));
            serializer.Serialize(stream, settingsData);
        }
    }
}
