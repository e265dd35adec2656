/*
 * Loads a level layout once into static state and builds it under each MapManager. ParseLevelMap
 * reads Levelmap.xml from the "levels" bundle in StreamingAssets/<platform>, unloads the bundle
 * and sets isMapLoaded; each instance's Awake starts a coroutine that polls until then and
 * instantiates the pieces. Prefabs loaded from Resources are cached in a static dictionary shared
 * by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using AssetBundles;
using UnityEngine;

namespace Assets.Scripts.NewMap
{
    public class MapManager : MonoBehaviour
    {
        static AssetBundle levelAssetBundle = null;
        string lastPieceName;

        public MapManager()
        {

        }

        private static LevelDataManager.LevelData levelData;
        private static Dictionary<string, GameObject> loadedResources;
        private static bool isMapLoaded;

        /// <summary>
        /// Runs only while levelData is null, so repeat calls reuse the first parse.
        /// </summary>
        public static void ParseLevelMap()
        {
            if (levelData == null)
            {
                levelData = new LevelDataManager.LevelData();

                var fileLocation = Path.Combine(Path.Combine(Application.streamingAssetsPath, Utility.GetPlatformName()), "levels");

                levelAssetBundle = AssetBundle.LoadFromFile(fileLocation);
                var levelnames = levelAssetBundle.GetAllAssetNames();

                LoadFromAssetBundle(ref levelData, "Levelmap.xml");

                // Unload(true) also releases the TextAsset, which is no longer needed because the
                // XML is already deserialized into levelData.
                levelAssetBundle.Unload(true);

                isMapLoaded = true;
            }
        }

        private void Awake()
        {
            StartCoroutine(WaitForMapLoading());
        }

        private IEnumerator WaitForMapLoading()
        {
            // Polls every 0.1 s; if ParseLevelMap is never called, this coroutine never ends.
            while (!isMapLoaded)
            {
                yield return new WaitForSeconds(0.1f);
            }

            try
            {
                var numberOfPiecesLoaded = 0;

                if (loadedResources == null)
                {
                    loadedResources = new Dictionary<string, GameObject>();
                }

                foreach (var piece in levelData.Pieces)
                {
                    lastPieceName = piece.name;

                    if (!loadedResources.ContainsKey(piece.name))
                    {
                        // A missing prefab stores null, and Instantiate then throws; the catch
                        // logs the last piece name and the remaining pieces are not built.
                        loadedResources.Add(piece.name, Resources.Load("Mountains/" + piece.name) as GameObject);
                    }

                    var newPiece = Instantiate(loadedResources[piece.name], transform);
                    // Local pose, so pieces follow this object's transform.
                    newPiece.transform.localPosition = piece.position;
                    newPiece.transform.localRotation = piece.rotation;

                    numberOfPiecesLoaded++;
                }
            }
            catch (Exception exc)
            {
                Debug.LogError("Error while loading level : " + exc.Message + "  Piece :" + lastPieceName);
            }
        }
        
        /// <summary>
        /// Needs levelAssetBundle still loaded; a missing asset name leaves textAsset null and
        /// throws.
        /// </summary>
        private static void LoadFromAssetBundle<T>(ref T data, string levelName)
        {
            var textAsset = levelAssetBundle.LoadAsset<TextAsset>(levelName);
            var serializer = new XmlSerializer(typeof(T));
            var strReader = new StringReader(textAsset.ToString());

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(textAsset.text);

            data = (T)serializer.Deserialize(strReader);
        }

    }
}
