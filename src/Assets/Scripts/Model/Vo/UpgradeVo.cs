/*
 * XML-mapped upgrade definition holding a value list per property, a price list and the upgrade
 * type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.Scripts.Enum;
using Assets.Scripts.View.Menu.Garage;

namespace Assets.Scripts.Model.Vo
{
    public class UpgradeVo
    {
        [XmlArray("PropertyValues"), XmlArrayItem("item")]
        public List<PropertyListVo> PropertyValues = new List<PropertyListVo>();

        [XmlArray("PriceList"), XmlArrayItem("data")]
        public List<int> PriceList = new List<int>();

        [XmlIgnore]
        public UpgradeType Type { get; set; }

        /// <summary>
        /// The type is stored in XML by enum name. An empty value becomes Engine, and a name that
        /// matches no UpgradeType makes Enum.Parse throw.
        /// </summary>
        [XmlElement("Type")]
        public string TypeAsString
        {
            get { return Type.ToString(); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    Type = UpgradeType.Engine;
                else
                    Type = (UpgradeType)System.Enum.Parse(typeof(UpgradeType), value);
            }
        }
    }
}
