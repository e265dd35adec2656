/*
 * Records the player's car each physics step and replays a stored run as a ghost. On Start in
 * "LevelScene" it reads the level's saved run from persistentDataPath, or from Resources when no
 * file exists, and, if one is found and enabled, spawns a ghost prefab from the vehicles bundle
 * and feeds it the recorded frames through GhostCarMovement. SaveValues then decides whether the
 * new recording replaces the stored one and writes it with GhostCarTools. instance holds the most
 * recently awakened view.
 */
using System.Collections.Generic;
using DG.Tweening;
using EVP;
using System.IO;
using AssetBundles;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;

namespace GhostCar
{
    public class GhostCarView : EventView
    {
        public static GhostCarView instance;
        public GameObject powEffect;
        public GhostInfo ghostInfo;     // current ghost info

        private Rigidbody rBody;
        private GameObject ghostCar;    // for instantiated
        /// <summary>
        /// Filled by GetValues; SaveValues compares against it and SpawnGhostCar replays it.
        /// </summary>
        private GhostInfo oldValues;    // get from file if exist
        private GhostCarMovement ghostCarMovement;
        VehicleController vehicleController;

        [Inject]
        public ILevelModel levelModel { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        private bool isRecording;

        /// <summary>
        /// Serialized run: car name for loading "&lt;carName&gt;Ghost", failure flag, travelled
        /// distance, elapsed time and one GhostTransform per recorded physics step; isFirst marks a
        /// placeholder saved by the first run.
        /// </summary>
        [HideInInspector]
        public class GhostInfo
        {
            public int levelIndex;
            public string carName;
            public bool isFirst = false;

            public bool isEnabled = true;
            public bool isFailed = false;
            public float distance;
            public float elapsedTime;
            public List<GhostTransform> ghostTransform = new List<GhostTransform>();
        }

        /// <summary>
        /// One physics step: p position, r rotation, v and av linear and angular velocity, i steer
        /// input, s speed, as captured in FixedUpdate.
        /// </summary>
        [System.Serializable]
        public class GhostTransform
        {
            public Vector3 p;
            public Quaternion r;
            public Vector3 v;
            public Vector3 av;
            public float i;
            public float s;
        }

        protected override void Awake()
        {
            // Destroy on a component removes only the older view component, not its GameObject.
            if (instance != null)
            {
                Destroy(instance);
            }

            instance = this;
        }

        protected override void Start()
        {
            if (SceneManager.GetActiveScene().name.Equals("LevelScene"))
            {
                rBody = GetComponent<Rigidbody>();

                vehicleController = GetComponent<EVP.VehicleController>();

                // The return value is ignored; the check below uses oldValues, which the Resources
                // fallback can also fill.
                GetValues();

                if (oldValues != null && oldValues.isEnabled)
                {
                    SpawnGhostCar();
                }

                ghostInfo = new GhostInfo();
                // Drops the last seven characters, so "Car(Clone)" becomes "Car"; names shorter
                // than seven characters throw.
                ghostInfo.carName = name.Substring(0, name.Length - 7);

                isRecording = false;
                StartRecording();
            }
        }

        public void StartRecording()
        {
            isRecording = true;
        }

        public void StopRecording()
        {
            isRecording = false;
        }

        void FixedUpdate()
        {
            if (isRecording)
            {
                ghostInfo.ghostTransform.Add(
                    new GhostTransform()
                    {
                        p = transform.position,
                        r = transform.rotation,
                        v = rBody.velocity,
                        av = rBody.angularVelocity,
                        i = vehicleController.steerInput,
                        s = vehicleController.speed
                    });
            }
        }

        public void SaveValues(bool IsFail, float ElapsedTime)
        {
            // One file per level id, e.g. id 3 is saved as <persistentDataPath>/ghost3.
            string saveFilePath = Application.persistentDataPath + "/ghost" + levelModel.CurrentLevel.Id;

            float distance = CalculateDistance();

            // bu fazda oldvalues a ihtiyacimiz var
            if (oldValues != null)
            {
                // eskiden yoksa fail olarak yaz (first)
                if (oldValues.isFirst)
                {
                    // The second run is again stored as a failed placeholder with distance -1 and
                    // isFirst cleared; since any distance is at least 0, the following run always
                    // replaces it.
                    ghostInfo.elapsedTime = 99999;
                    ghostInfo.distance = -1;
                    ghostInfo.isFailed = true;
                    ghostInfo.isFirst = false;

                    GhostCarTools.SerializeGhost(saveFilePath, ghostInfo);
                }
                // eskide fail varsa ve yenide de fail varsa distance daha fazla ise yaz
                // distance karsilastirilacak
                else if (oldValues.isFailed && IsFail)
                {
                    // E.g. stored 120 and new 150 is saved; new 90 keeps the stored run.
                    if (distance > oldValues.distance)
                    {
                        ghostInfo.elapsedTime = 99999;
                        ghostInfo.distance = distance;
                        ghostInfo.isFailed = true;

                        GhostCarTools.SerializeGhost(saveFilePath, ghostInfo);
                    }
                }
                // eskide fail varsa ve yenide fail yoksa her zaman kaydet
                else if (oldValues.isFailed && !IsFail)
                {
                    ghostInfo.elapsedTime = ElapsedTime;
                    ghostInfo.distance = distance;
                    ghostInfo.isFailed = false;

                    GhostCarTools.SerializeGhost(saveFilePath, ghostInfo);
                }
                // eskide fail yoksa ve yenide de fail yoksa zamani daha az ise kaydet
                else if (!oldValues.isFailed && !IsFail)
                {
                    // Stored 42.5 s and new 40.1 s is saved. A failed run after a successful
                    // record matches no branch and is not saved.
                    if (ElapsedTime < oldValues.elapsedTime)
                    {
                        ghostInfo.elapsedTime = ElapsedTime;
                        ghostInfo.distance = distance;
                        ghostInfo.isFailed = false;

                        GhostCarTools.SerializeGhost(saveFilePath, ghostInfo);
                    }
                }
            }
            else
            {
                // With no previous run, the recording is saved as a failed placeholder flagged
                // isFirst.
                ghostInfo.elapsedTime = 99999;
                ghostInfo.distance = -1;
                ghostInfo.isFailed = true;
                ghostInfo.isFirst = true;

                GhostCarTools.SerializeGhost(saveFilePath, ghostInfo);
            }

            HideGhostCar();
        }

        public void HideGhostCar()
        {
            // Unity's bool check is also false once the ghost is destroyed; here the ghost is only
            // deactivated, not destroyed.
            if (ghostCar)
            {
                Instantiate(powEffect, new Vector3(ghostCar.transform.position.x, ghostCar.transform.position.y + 0.4f, ghostCar.transform.position.z), Quaternion.identity);
                ghostCar.SetActive(false);
            }
        }

        public GhostInfo GetValues()
        {
            string saveFilePath = Application.persistentDataPath + "/ghost" + levelModel.CurrentLevel.Id;

            // A found file is deserialized into oldValues and returned; otherwise the Resources
            // copy for the level id is tried and null is returned even if oldValues was filled.
            if (File.Exists(saveFilePath))
            {
                GhostCarTools.DeserializeGhost(saveFilePath, ref oldValues);
                return oldValues;
            }
            else
            {
                // try to load file from resources
                GhostCarTools.DeserializeFromResources(levelModel.CurrentLevel.Id, ref oldValues);
                return null;
            }
        }

        public void SpawnGhostCar()
        {
            // Expects oldValues non-null, as Start checks; an empty carName skips spawning.
            if (oldValues.carName != string.Empty)
            {
                var bundleLocation = Utility.GetAssetBundlePath("vehicles");
                // The vehicles bundle must already be in BundleMap, otherwise the dictionary
                // lookup throws KeyNotFoundException.
                var bundle = vehicleModel.BundleMap[bundleLocation];
                GameObject ghost = bundle.LoadAsset<GameObject>(oldValues.carName + "Ghost");
                ghostCar = Instantiate(ghost);

                // workaround for physics reset
                ghostCar.GetComponent<Rigidbody>().isKinematic = false;
                ghostCar.GetComponent<Rigidbody>().isKinematic = true;

                // ghost material change
                MeshRenderer[] meshRenderers = ghostCar.GetComponentsInChildren<MeshRenderer>();
                // Reading materials gives this renderer its own material instances, so the ghost
                // shader is set on copies rather than the shared material assets.
                foreach (var item in meshRenderers)
                {
                    for (int i = 0; i < item.materials.Length; i++)
                    {
                        item.materials[i].shader = Shader.Find("Dalvenia/GhostShader");
                    }
                }

                ghostCarMovement = ghostCar.GetComponent<GhostCarMovement>();
                ghostCarMovement.ghostTransform = oldValues.ghostTransform;
                ghostCarMovement.playerObject = gameObject;
                ghostCarMovement.StartGhostMovement();
            }
        }

        private float CalculateDistance()
        {
            // Sums straight-line gaps between consecutive recorded positions; e.g. (0,0,0),
            // (3,4,0), (3,4,12) gives 5 + 12 = 17, and fewer than two frames give 0.
            float distance = 0;

            for (int i = 1; i < ghostInfo.ghostTransform.Count; i++)
            {
                distance += Vector3.Distance(ghostInfo.ghostTransform[i - 1].p, ghostInfo.ghostTransform[i].p);
            }

            return distance;
        }
    }
}
