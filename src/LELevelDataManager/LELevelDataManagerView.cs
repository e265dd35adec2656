/*
 * Saves and loads editor levels as XML in a fixed folder and rebuilds the scene from level data. A
 * load resolves a file path and deserializes it into LevelData. It then instantiates each piece
 * prefab from Resources under the container root and links consecutive pieces through
 * ItemOriginComponent. It also feeds piece positions to the container's LineRenderer and announces
 * each piece and the final coin count. A save walks the container's children back into LevelData
 * and either orders the pieces by distance from the start line before writing XML, or writes
 * unsorted XML through GZip into a .bytes file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using Assets.Scripts.Config;

namespace LELevelDataManager
{
    public class LELevelDataManagerView : EventView
    {
        public Transform levelContainerRoot;

        /// <summary>
        /// This path is relative, so it resolves against the process working directory.
        /// </summary>
        private const string levelFolder = "Assets/ExternalAssets/Levels";
        private const string baseFileName = "Level";
        private const string extension = ".xml";

        /// <summary>
        /// Set to each piece's name as it is built, so that a load error can report the last piece
        /// reached.
        /// </summary>
        private string pieceName = string.Empty;

        /// <summary>
        /// Returns relative file paths including folder and extension, not bare level names.
        /// </summary>
        public string[] GetLevelNames()
        {
            if (!Directory.Exists(levelFolder))
            {
                Debug.LogError("Levels folder does not exists.");
                return null;
            }

            return Directory.GetFiles(levelFolder, "*" + extension);
        }

        public void LoadLevel(string levelName)
        {
            // A numeric name can get GameConfig.LevelPrefix inserted. For example, with
            // LevelABMinMax "10:20", prefix "B" and name "15", the file is LevelB15.xml, while
            // name "25" or prefix "CG" gives Level25.xml. LevelABMinMax must be "min:max" with
            // integer parts, or int.Parse throws here, outside any catch. An empty name passes All
            // and makes int.Parse throw as well.
            if (!levelName.Equals("TestLevel") && levelName.All(char.IsDigit))
            {
                LevelEditorSettings.LevelInfo = levelName;
                var levelPrefix = GameConfig.LevelPrefix;
                LevelEditorSettings.LevelInfo = levelName;
                var levelId = int.Parse(levelName);
                var minLevelRange = int.Parse(GameConfig.LevelABMinMax.Split(':')[0]);
                var maxLevelRange = int.Parse(GameConfig.LevelABMinMax.Split(':')[1]);
                if (!levelPrefix.Equals("CG") && (levelId >= minLevelRange && levelId <= maxLevelRange))
                {
                    LoadLevelInternal(levelFolder + "/" + baseFileName + levelPrefix + levelName + extension);
                }
                else
                {
                    LoadLevelInternal(levelFolder + "/" + baseFileName + levelName + extension);
                }
                return;
            }

            LevelEditorSettings.LevelInfo = levelName;
            // Names that are not all digits, TestLevel included, map straight to Level<name>.xml;
            // for example, TestLevel becomes LevelTestLevel.xml.
            LoadLevelInternal(levelFolder + "/" + baseFileName + levelName + extension);
        }

        public void LoadLevelFromPath(string path)
        {
            LoadLevelInternal(path);
        }

        void LoadLevelInternal(string path)
        {
            try
            {
                LevelData levelData = new LevelData();
                Load(ref levelData, path);
                LoadLevelFromLevelData(levelData);
            }
            catch(Exception e)
            {
                // If reading the file itself fails, pieceName still holds the name from the
                // previous load or is empty.
                Debug.LogError("Error while loading level at piece : " + pieceName + ". Message : " + e.Message);
            }

            // LevelLoaded is dispatched even after a failed load, but only when LeftMenuView has
            // set isSendFromEditor.
            if (LevelEditorSettings.isSendFromEditor)
            {
                dispatcher.Dispatch(EditorEvents.LevelLoaded);
            }
        }

        public void LoadLevelFromLevelData(LevelData levelData)
        {
            int coinCount = 0;
            GameObject lastPiece = null;

            // The container root must carry a LineRenderer. The renderer is disabled here and this
            // method does not re-enable it.
            var lineRenderer = levelContainerRoot.GetComponent<LineRenderer>();
            lineRenderer.enabled = false;
            int index = 0;
            List<Vector3> points = new List<Vector3>();
            // The point count is sized to every listed piece, but index advances only for pieces
            // whose prefab is found.
            lineRenderer.positionCount = levelData.Pieces.Count;
            foreach (var pieceData in levelData.Pieces)
            {
                pieceName = pieceData.name;
                // Prefabs are looked up by name under a Resources/Mountains folder. Pieces with an
                // unknown name are skipped and left out of the chain of links.
                var prefab = Resources.Load("Mountains/" + pieceData.name);
                if (prefab == null)
                {
                    Debug.LogWarning("Piece not found : " + pieceData.name);
                    continue;
                }
                GameObject newObject = Instantiate(prefab, levelContainerRoot) as GameObject;
                newObject.transform.position = pieceData.position;
                newObject.transform.rotation = pieceData.rotation;

                // Links the previous placed piece forward to this one; the backward link is set
                // below through previousPiece.
                if (lastPiece != null)
                {
                    ItemOriginComponent element = lastPiece.GetComponent<ItemOriginComponent>();

                    if (element != null)
                    {
                        element.nextPiece = newObject;
                    }
                }

                ItemOriginComponent newComponent = newObject.GetComponent<ItemOriginComponent>();

                // Added when the prefab lacks the component, so every placed piece can be linked
                // and saved by SaveLevelToLevelData.
                if (newComponent == null)
                {
                    newComponent = newObject.AddComponent<ItemOriginComponent>();

                }
                newObject.AddComponent<RoadTraverseComponent>();

                // Only pieces tagged Coin count toward the total sent in UpdateCoinCountText.
                if (newObject.CompareTag("Coin"))
                {
                    coinCount++;
                }
                points.Add(newObject.transform.position);
                lineRenderer.SetPosition(index, newObject.transform.position);
                index++;
                newComponent.prefabName = pieceData.name;
                newComponent.previousPiece = lastPiece;

                // Listeners receive each instantiated GameObject once, in file order.
                dispatcher.Dispatch(EditorEvents.CreatePieceRequest, newObject);

                lastPiece = newObject;
            }

            dispatcher.Dispatch(EditorEvents.UpdateCoinCountText, coinCount);
        }

        public LevelData SaveLevelToLevelData()
        {
            LevelData levelData = new LevelData();

            // Iterates only the container's direct children, in hierarchy order. Each child needs
            // an ItemOriginComponent, or reading prefabName throws NullReferenceException.
            foreach (Transform item in levelContainerRoot.transform)
            {
                PieceData pieceData = new PieceData();
                pieceData.position = item.position;
                pieceData.rotation = item.rotation;
                pieceData.name = item.GetComponent<ItemOriginComponent>().prefabName;
                // Transit times are always written as 0, and totalTransitTime keeps its default of
                // 0.
                pieceData.transitTime = 0;
                levelData.Pieces.Add(pieceData);
            }

            return levelData;
        }

        public void SaveLevelToFile(string levelName)
        {
            try
            {
                bool exists = System.IO.Directory.Exists(levelFolder);

                if (!exists)
                {
                    System.IO.Directory.CreateDirectory(levelFolder);
                }
                // Only this XML path sorts the pieces; SaveLevelAsGZipFile writes them in
                // hierarchy order.
                LevelData levelData = SortPieces(SaveLevelToLevelData());
                Save(levelData, levelFolder + "/" + baseFileName + levelName + extension);
            }
            catch (Exception e)
            {
                Debug.LogError("Error while saving level : " + e.Message);
            }
        }

        private LevelData SortPieces(LevelData rawData)
        {
            // Without a piece named StartLine, the pieces are ordered by distance from the world
            // origin.
            var startPoint = Vector3.zero;
            foreach (var piece in rawData.Pieces)
            {
                if (piece.name.Equals("StartLine"))
                {
                    startPoint = piece.position;
                    break;
                }
            }

            // Orders by straight-line distance, so with the start at (0,0,0), a piece at (3,4,0)
            // at distance 5 comes before one at (10,0,0) at distance 10. OrderBy is stable, so
            // equal distances keep their child order. The list is replaced on the same LevelData
            // instance that is returned.
            rawData.Pieces = rawData.Pieces.OrderBy(piece => Vector3.Distance(piece.position, startPoint)).ToList();

            return rawData;
        }

        public void SaveLevelAsGZipFile(string levelName)
        {
            try
            {
                bool exists = System.IO.Directory.Exists(levelFolder);

                if (!exists)
                {
                    System.IO.Directory.CreateDirectory(levelFolder);
                }

                LevelData levelData = SaveLevelToLevelData();
                string dataString;
                // The XML is built in memory, round-tripped through a temporary file to get its
                // bytes, and the temporary file is deleted afterwards.
                XmlSerializer serializer = new XmlSerializer(typeof(LevelData));
                using (StringWriter textWriter = new StringWriter())
                {
                    serializer.Serialize(textWriter, levelData);
                    dataString = textWriter.ToString();
                }

                string tempPath = Path.GetTempFileName();

                File.WriteAllText(tempPath, dataString);
                byte[] rawData;

                using (FileStream rawFileStream = new FileStream(tempPath, FileMode.Open))
                {
                    rawData = new byte[rawFileStream.Length];
                    rawFileStream.Read(rawData, 0, (int)rawFileStream.Length);
                }
                File.Delete(tempPath);

                // The .bytes extension means GetLevelNames, which lists only .xml files, does not
                // return these files.
                using (FileStream fStream = new FileStream(levelFolder + "/" + baseFileName + levelName + ".bytes", FileMode.Create))
                {
                    // The GZip stream is disposed before the file stream, so its final compressed
                    // block and footer are written to the file.
                    using (GZipStream zipStream = new GZipStream(fStream, CompressionMode.Compress))
                    {
                        zipStream.Write(rawData, 0, rawData.Length);
                    }
                }

            }
            catch (Exception e)
            {
                Debug.LogError("Error while saving level as GZip : " + e.Message);
            }
        }

        private void Save<T>(T data, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // StreamWriter creates the file or overwrites an existing one.
            using (StreamWriter streamWriter = new StreamWriter(path))
            {
                serializer.Serialize(streamWriter, data);

            }
        }

        /// <summary>
        /// The instance passed by ref is replaced by the deserialized object, not filled in.
        /// </summary>
        private void Load<T>(ref T data, string path)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            using (StreamReader streamReader = new StreamReader(path))
            using (XmlReader xmlReader = XmlReader.Create(streamReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                data = (T)deserializer.Deserialize(xmlReader);
            }
        }
    }
}
