/*
 * XML schema for a level layout: <LevelData> holds FinishTime and a Pieces list of <ps> items,
 * each with position p, rotation r, prefab name n and time t.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LevelDataManager
{
    public class PieceData
    {
        [XmlElement("p")]
        public Vector3 position;

        [XmlElement("r")]
        public Quaternion rotation;

        [XmlElement("n")]
        public string name;

        [XmlElement("t")]
        public float transitTime;
    }

    [System.Serializable]
    [XmlRoot("LevelData")]
    public class LevelData
    {
        [XmlElement("FinishTime")]
        public float totalTransitTime;

        [XmlArrayItem("ps")]
        public List<PieceData> Pieces = new List<PieceData>();
    }
}
