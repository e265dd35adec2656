/*
 * XML-mapped vehicle definition with its id, name, price, color, mass and list of upgrades.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.Scripts.Enum;

namespace Assets.Scripts.Model.Vo
{
    [XmlRoot("Vehicle")]
    public class VehicleVo
    {
        [XmlElement("Id")]
        public int Id;

        [XmlElement("Name")]
        public string Name;

        [XmlElement("Price")]
        public int Price;

        [XmlElement("Color")]
        public string Color;

        [XmlElement("Mass")]
        public int Mass;

        [XmlArray("UpdrageList"), XmlArrayItem("item")]
        public List<UpgradeVo> UpdrageList = new List<UpgradeVo>();

        /// <summary>
        /// Not serialized. VehicleModel fills it from UpdrageList after loading so upgrades can be
        /// found by type.
        /// </summary>
        [XmlIgnore]
        public Dictionary<UpgradeType,UpgradeVo> UpdrageMap = new Dictionary<UpgradeType, UpgradeVo>(); 
    }
}
