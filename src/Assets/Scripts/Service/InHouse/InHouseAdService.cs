/*
 * Loads a server-side list of in-house promo ads and picks which one to show. Init starts a
 * download of an XML file named after the application identifier. Each child of the root becomes
 * an AdEntry, and the root's counter and active attributes set how often ads appear and whether
 * they appear at all. LoadAd then chooses the current entry, in order or at random, and downloads
 * its image. Show counts calls and acts only on every Counter-th one while the service is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service.InHouse
{
    /// <summary>
    /// Image and IsReady are set only after the entry's image has downloaded without error.
    /// </summary>
    public class AdEntry
    {
        [System.Xml.Serialization.XmlElement("id")]
        public int Id { get; set; }

        [System.Xml.Serialization.XmlElement("title")]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElement("image")]
        public string ImagePath { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Sprite Image { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsReady { get; set; }

        [System.Xml.Serialization.XmlElement("link")]
        public string Link { get; set; }
    }

    public class InHouseAdService : IInHouseAdService

    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public InHouseAdShowStyle Style { get; set; }

        public int Counter { get; set; }

        private List<AdEntry> _adList;
        private string _serverUrl;
        private bool _isInited;
        private bool _isActive;
        private int _currentCounter;
        /// <summary>
        /// Starts at -1 so the first InOrder step selects index 0. CurrentAd throws until LoadAd
        /// has set a valid index.
        /// </summary>
        private int _currentIndex = -1;

        private AdEntry CurrentAd
        {
            get
            {
                return _adList[_currentIndex];
            }
        }


        public void Init(string serverUrl)
        {
            // _isInited is set only after a successful load, so calling Init again before then
            // makes a new list and starts another download.
            if (_isInited) return;

            _adList = new List<AdEntry>();
            _serverUrl = serverUrl;
            contextView.GetComponent<MonoBehaviour>().StartCoroutine(LoadInfo());
        }

        IEnumerator LoadInfo()
        {
            // The URL is the server address plus the application identifier plus ".xml". On a
            // download error nothing is parsed and the service stays uninitialised.
            using (WWW www = new WWW(_serverUrl + Application.identifier + ".xml"))
            {
                yield return www;

                if (www.error == null)
                {
                    XmlDocument doc = new XmlDocument();
                    // A null resolver stops the parser from fetching external resources named in
                    // the document.
                    doc.XmlResolver = null;
                    doc.LoadXml(www.text.Trim());
                    // ChildNodes[1] is the document's second top-level node, taken as the root
                    // whose children are the ad entries.
                    XmlNodeList nodeList = doc.ChildNodes[1].ChildNodes;
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        XmlNode node = nodeList.Item(i);
                        _adList.Add(ConvertNode<AdEntry>(node, "ad"));
                    }

                    _isInited = true;

                    // Int32.Parse and Boolean.Parse throw if either attribute is missing or
                    // malformed.
                    Counter = Int32.Parse(doc.ChildNodes[1].Attributes["counter"].Value);
                    _isActive = Boolean.Parse(doc.ChildNodes[1].Attributes["active"].Value);

                    LoadAd();
                }
            }
        }

        IEnumerator LoadImage()
        {
            using (WWW www = new WWW(CurrentAd.ImagePath))
            {
                yield return www;

                if (www.error == null)
                {
                    CurrentAd.Image = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                    CurrentAd.IsReady = true;
                }
            }
        }

        private void LoadAd()
        {
            if (Style == InHouseAdShowStyle.InOrder)
            {
                _currentIndex++;
                // Wraps to the start: with three ads the index goes 0, 1, 2, 0.
                if (_currentIndex == _adList.Count)
                {
                    _currentIndex = 0;
                }

            }
            else if (Style == InHouseAdShowStyle.Random)
            {
                _currentIndex = UnityEngine.Random.Range(0, _adList.Count);
            }

            // An entry whose image is already downloaded is not fetched again. With an empty list,
            // CurrentAd throws here.
            if (CurrentAd.IsReady) return;

            contextView.GetComponent<MonoBehaviour>().StartCoroutine(LoadImage());
        }

        public void Show()
        {
            if (!_isActive) return;

            _currentCounter++;
            // With Counter 3, only the 3rd, 6th, 9th and later multiples pass. A Counter of 0
            // makes the modulo throw.
            if (_currentCounter % Counter != 0) return;

            if (CurrentAd.IsReady)
            {

            }
        }

        private void OnAdClosed()
        {

        }

        private void OnAdClicked()
        {

        }

        /// <summary>
        /// Writes the node's outer XML into a memory stream, rewinds it, and deserializes it with
        /// rootName as the expected root element. The "as" cast yields null if the result is not a
        /// T.
        /// </summary>
        static T ConvertNode<T>(XmlNode node, string rootName) where T : class
        {
            var stm = new System.IO.MemoryStream();
            var stw = new System.IO.StreamWriter(stm);
            stw.Write(node.OuterXml);
            stw.Flush();
            stm.Position = 0;

            var xRoot = new System.Xml.Serialization.XmlRootAttribute();
            xRoot.ElementName = rootName;
            xRoot.IsNullable = true;
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T), xRoot);
            return ser.Deserialize(stm) as T;
        }
    }
}
