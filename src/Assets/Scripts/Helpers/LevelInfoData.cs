/*
 * XML schema for a level list: the root <Levels> holds a LevelInfoElements wrapper whose
 * <LevelInfo> items map to LevelInfoElement, each field read from a short element name.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Assets.Scripts.Helpers
{
    // Class that we want to serialize to XML
    [System.Serializable]
    [XmlRoot("Levels")]
    public class LevelInfoData
    {
        [XmlArrayItem("LevelInfo")]
        public List<LevelInfoElement> LevelInfoElements = new List<LevelInfoElement>();
    }

    /// <summary>
    /// Fields missing from the XML keep their defaults: zero for numbers, null for levelName, and
    /// an empty string for environment.
    /// </summary>
    public class LevelInfoElement
    {
        [XmlElement("i")]
        public int levelIndex;

        [XmlElement("n")]
        public string levelName;

        [XmlElement("gt")]
        public float goodTime;

        [XmlElement("bt")]
        public float bestTime;

        [XmlElement("ccc")]
        public int collectibleCoinCount;

        [XmlElement("scc")]
        public int successCoinCount;

        [XmlElement("pcc")]
        public int perfectCoinCount;

        [XmlElement("cpc")]
        public int checkPointCount;

        [XmlElement("env")]
        public string environment = string.Empty;
    }
}
