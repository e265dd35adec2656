/*
 * Deserializes a Resources TextAsset at path into T by XML. A missing asset leaves textAsset null
 * and throws NullReferenceException; malformed XML throws from LoadXml before deserializing.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public static class LevelInfoLoaer
    {
        // level info load :)))
        public static void Load<T>(ref T data, string path)
        {
            var textAsset = Resources.Load(path) as TextAsset;
            var serializer = new XmlSerializer(typeof(T));
            var strReader = new StringReader(textAsset.ToString());

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(textAsset.text);

            data = (T)serializer.Deserialize(strReader);
        }
    }
}
