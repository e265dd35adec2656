/*
 * Builds a level from XML. LoadLevel opens the "levels" bundle in StreamingAssets/<platform>,
 * picks the XML asset name from GameConfig, deserializes it into LevelData and unloads the bundle,
 * then instantiates each piece's prefab from Resources/Mountains under levelContainerRoot. While
 * placing pieces it counts coins, retags untagged pieces as "Road" and gives start and finish
 * lines the mountain materials for the current environment. Any exception is logged, and the coin
 * count is still stored and LevelLoaded dispatched.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using AssetBundles;
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace LevelDataManager
{
    public class LevelDataManagerView : EventView
    {
        [Inject]
        public IGameModel gameModel { get; set; }
        [Inject]
        public ILevelModel levelModel { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public IPlayerModel playerModel { get; set; }
       
        public Transform environmentRoot;
        public Transform levelContainerRoot;

        /// <summary>
        /// Indexed by gameModel.LastEnvironment, so each array needs an entry at that index for
        /// start and finish pieces.
        /// </summary>
        public Material[] dagEtegiMaterials;
        public Material[] dagBulutuUstMaterials;
        public Material[] dagBulutuAltMaterials;
        
        const string levelFolder = "Levels";
        const string baseFileName = "Level";
        const string extension = ".xml";

        private AssetBundle levelAssetBundle;

        public void LoadLevel(string levelName)
        {
            var collectableCoinCount = 0;
            string pieceName = null;

            levelContainerRoot.gameObject.isStatic = true;

            var environment = 0;
            try
            {
                var supportedEnvironments = new string[] { "Night" };

                // The environment index is reset to 0 only when no checkpoint is stored; otherwise
                // the previous LastEnvironment is kept.
                if (gameModel.LastCheckPoint == null)
                {
                    gameModel.LastEnvironment = environment;
                }

                var levelData = new LevelData();

                var fileLocation = Path.Combine(Path.Combine(Application.streamingAssetsPath, Utility.GetPlatformName()), "levels");

                levelAssetBundle = AssetBundle.LoadFromFile(fileLocation);
                var levelnames = levelAssetBundle.GetAllAssetNames();

                var levelPrefix = GameConfig.LevelPrefix;

                int levelNameAsInt = -1;
                // LevelABMinMax is "min:max", e.g. "5:10" gives 5 and 10; a value without a colon
                // throws and is caught below.
                var LevelAbMin = int.Parse(GameConfig.LevelABMinMax.Split(':')[0]);
                var LevelAbMax = int.Parse(GameConfig.LevelABMinMax.Split(':')[1]);

                // With prefix "CG" or a name outside the range, the asset is "Level" + name +
                // ".xml"; otherwise the prefix is inserted, e.g. prefix "B", range 5:10: "7" gives
                // "LevelB7.xml", "12" gives "Level12.xml".
                if (levelPrefix.Equals("CG"))
                {
                    LoadFromAssetBundle(ref levelData, baseFileName + levelName + extension);
                }
                else if (int.TryParse(levelName, out levelNameAsInt) && levelNameAsInt >= LevelAbMin && levelNameAsInt <= LevelAbMax)
                {
                    LoadFromAssetBundle(ref levelData, baseFileName + levelPrefix + levelName + extension);
                }
                else
                {
                    LoadFromAssetBundle(ref levelData, baseFileName + levelName + extension);
                }

                // Unload(true) also drops the TextAsset, no longer needed once levelData is
                // filled; pieces are loaded from Resources, not from this bundle.
                levelAssetBundle.Unload(true);

                var numberOfPiecesLoaded = 0;

                Dictionary<string, GameObject> loadedResources = new Dictionary<string, GameObject>();

                foreach (var piece in levelData.Pieces)
                {
                    pieceName = piece.name;

                    var res = Resources.Load("Mountains/" + piece.name) as GameObject;

                    // A missing prefab is skipped with a warning and is not counted.
                    if (res == null)
                    {
                        Debug.LogWarning("Piece not found : " + piece.name);
                        continue;
                    }

                    if (!loadedResources.ContainsKey(piece.name))
                    {
                        loadedResources.Add(piece.name, res);
                    }

                    var newPiece = Instantiate(loadedResources[piece.name], levelContainerRoot);
                    newPiece.transform.position = piece.position;
                    newPiece.transform.rotation = piece.rotation;

                    var anims = newPiece.GetComponentsInChildren<Animator>();
                    foreach (var item in anims)
                    {
                        // Animators stop updating entirely while their renderers are off-screen.
                        item.cullingMode = AnimatorCullingMode.CullCompletely;
                    }

                    // Tags are checked in order; a coin is only counted, untagged pieces become
                    // "Road", and other tags are left as they are.
                    if (newPiece.CompareTag("Coin"))
                    {
                        collectableCoinCount++;
                    }
                    else if (newPiece.CompareTag("Untagged"))
                    {
                        newPiece.tag = "Road";
                    }
                    else if (
                        newPiece.CompareTag("StartLine") ||
                        newPiece.CompareTag("FinishLine"))
                    {
                        // Start and finish prefabs must have DagEtegi, DagBulutuUst and
                        // DagBulutuAlt children with Renderers; otherwise this throws and the
                        // remaining pieces are not built.
                        var dagEtegi = newPiece.transform.Find("DagEtegi").GetComponent<Renderer>();
                        var dagBulutuUst = newPiece.transform.Find("DagBulutuUst").GetComponent<Renderer>();
                        var dagBulutuAlt = newPiece.transform.Find("DagBulutuAlt").GetComponent<Renderer>();

                        dagEtegi.material = dagEtegiMaterials[gameModel.LastEnvironment];
                        dagBulutuUst.material = dagBulutuUstMaterials[gameModel.LastEnvironment];
                        dagBulutuAlt.material = dagBulutuAltMaterials[gameModel.LastEnvironment];
                    }

                    numberOfPiecesLoaded++;
                }

                loadedResources.Clear();
                loadedResources = null;
            }
            catch (System.Exception exc)
            {
                // Releases levelAssetBundle when it was opened, so a failed XML read does not
                // leave it loaded.
                if (levelAssetBundle != null)
                {
                    levelAssetBundle.Unload(true);
                }
                Debug.LogError("Error while loading level : " + exc.Message + "  Piece :" + pieceName);
            }

            // Runs even after an error, e.g. 3 coins placed before a failing piece store 3.
            levelModel.CurrentLevel.CollectableCoinCount = collectableCoinCount;
            dispatcher.Dispatch(LevelEvents.LevelLoaded);
        }

        /// <summary>
        /// Places a FixItem prefab on a piece: at the piece's position, shifted one unit left or
        /// right when the PercentChanceRoll calls decide so, then flipped 180 degrees about X and
        /// raised 1.3 units in world space.
        /// </summary>
        private void CreateFixItem(GameObject newPiece)
        {
            var fixPrefab = Resources.Load("Mountains/FixItem");
            var newFixItem = (GameObject)Instantiate(fixPrefab, newPiece.transform);

            newFixItem.transform.position = newPiece.transform.position;

            if (RandomHelper.PercentChanceRoll(80))
            {
                if (RandomHelper.PercentChanceRoll(50))
                {
                    newFixItem.transform.Translate(Vector3.left);
                }
                else
                {
                    newFixItem.transform.Translate(Vector3.right);
                }
            }

            newFixItem.transform.rotation = Quaternion.Euler(180f, 0f, 0f);
            newFixItem.transform.Translate(Vector3.up * 1.3f, Space.World);
        }

        /// <summary>
        /// Requires levelAssetBundle to be open; an unknown asset name leaves textAsset null and
        /// throws, which LoadLevel catches.
        /// </summary>
        private void LoadFromAssetBundle<T>(ref T data, string levelName)
        {
            var textAsset = levelAssetBundle.LoadAsset<TextAsset>(levelName);
            var serializer = new XmlSerializer(typeof(T));
            var strReader = new StringReader(textAsset.ToString());

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(textAsset.text);

            data = (T)serializer.Deserialize(strReader);
        }

        /// <summary>
        /// Reads from Resources instead; the direct cast throws InvalidCastException for a
        /// non-TextAsset asset.
        /// </summary>
        private void Load<T>(ref T data, string path)
        {
            var textAsset = (TextAsset)Resources.Load(path);
            var serializer = new XmlSerializer(typeof(T));
            var strReader = new StringReader(textAsset.ToString());

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(textAsset.text);

            data = (T)serializer.Deserialize(strReader);
        }
    }
}
