/*
 * A list of floats read from repeated data elements, indexed by upgrade level.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Assets.Scripts.Model.Vo
{
    public class PropertyListVo
    {
        [XmlElement("data")]
        public List<float> List = new List<float>();
    }
}
