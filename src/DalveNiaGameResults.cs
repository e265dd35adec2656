/*
 * Defines the XML shape of game results. Each DalveNiaGameResultData records one event's outcome,
 * level, vehicle, elapsed time and coin and checkpoint counts. DalveNiaGameResults wraps a list of
 * these records under a Results root and writes each entry as a Result element.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Firebase.Analytics;

public class DalveNiaGameResultData
{
    public enum EventType
    {
        SUCCESS = 0,
        CHECKPOINT,
        FAIL,
        /// <summary>
        /// SIZE comes after the real values, so its numeric value, 3, equals the number of values
        /// before it.
        /// </summary>
        SIZE
    }

    public enum VehicleType
    {
        MONSTER = 0,
        TRUCK,
        VAN,
        CARRIER,
        ARMORED,
        /// <summary>
        /// SIZE follows the five vehicle kinds, so its value is 5.
        /// </summary>
        SIZE
    }

    [XmlElement("EventType")]
    public EventType eventType;

    [XmlElement("LevelInfo")]
    public string LevelInfo;

    [XmlElement("VehicleType")]
    public VehicleType vehicleType;

    [XmlElement("Time")]
    public float time;

    [XmlElement("CollectedCoins")]
    public int collectedCoins;

    [XmlElement("TotalCoins")]
    public int totalCoins;

    [XmlElement("TotalCheckpoints")]
    public int totalCheckpoints;
}

[System.Serializable]
[XmlRoot("Results")]
public class DalveNiaGameResults
{
    [XmlArrayItem("Result")]
    public List<DalveNiaGameResultData> GameResults = new List<DalveNiaGameResultData>();
}
