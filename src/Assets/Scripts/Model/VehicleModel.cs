/*
 * Holds the vehicle definitions loaded from an XML resource and tracks which one is selected. It
 * also applies upgrade values and camera settings to the vehicle GameObject in the scene. LoadData
 * turns each vehicle node into a VehicleVo and registers it through AddVehicle, which keeps a list
 * and an id map in step. SetById, PreVehicle and NextVehicle change CurrentVehicle and dispatch
 * VehicleChanged. The scene methods need Vehicle to be assigned first and read components from
 * Camera.main.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Assets.Scripts.Behaviour;
using Assets.Scripts.Config;
using Assets.ScriptableObjects;
using Assets.Scripts.Event;
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using DG.Tweening;
using EVP;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class VehicleModel : IVehicleModel
    {
        #region Private Fields

        /// <summary>
        /// The list keeps load order, which PreVehicle and NextVehicle step through by index. The
        /// map keys the same vehicles by Id, which AddVehicle uses to reject duplicates.
        /// </summary>
        private List<VehicleVo> _list;
        private Dictionary<int, VehicleVo> _map;

        #endregion

        #region Injections

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        #region IVehicleModel Members

        public Dictionary<string, AssetBundle> BundleMap { get; set; }

        #endregion

        #endregion

        #region IVehicleModel Members

        public VehicleColor Color { get; set; }

        #endregion

        public float DragAmount { get; set; }
        public float GripAmount { get; set; }
        /// <summary>
        /// AddVehicle sets this to the first vehicle added, and it stays null until then.
        /// </summary>
        public VehicleVo CurrentVehicle { get; private set; }

        #region State Methods

        /// <summary>
        /// Runs after injection. It creates the collections so that vehicles can be added, and
        /// starts in Follow camera mode.
        /// </summary>
        [PostConstruct]
        public void OnPostConstruct()
        {
            _list = new List<VehicleVo>();
            _map = new Dictionary<int, VehicleVo>();
            BundleMap = new Dictionary<string, AssetBundle>();
            CameraMode = CameraMode.Follow;
        }

        #endregion

        #region IVehicleModel Members

        /// <summary>
        /// A kinematic Rigidbody ignores physics forces, so the car stays put while its controller
        /// and audio are off. There is no null check here, unlike in Enable.
        /// </summary>
        public void Disable()
        {
            VehicleController controller = Vehicle.GetComponent<VehicleController>();
            controller.enabled = false;
            Vehicle.GetComponent<Rigidbody>().isKinematic = true;
            VehicleAudio audio = Vehicle.GetComponent<VehicleAudio>();
            audio.enabled = false;
            //Stop Engine Sound
            audio.newEngineSound.StopEngineAudio();
        }

    

        public void Enable()
        {
            if (Vehicle == null) return;

            VehicleController controller = Vehicle.GetComponent<VehicleController>();
            controller.enabled = true;
            Vehicle.GetComponent<Rigidbody>().isKinematic = false;
            VehicleAudio audio = Vehicle.GetComponent<VehicleAudio>();
            audio.enabled = true;
            //Start Engine Sound
            audio.newEngineSound.StartEngineAudio();
        }

        /// <summary>
        /// Dispatches only when the id differs from the current one. An unknown id sets
        /// CurrentVehicle to null through GetVehicleById.
        /// </summary>
        public void SetById(int id)
        {
            if (CurrentVehicle.Id == id)
                return;

            CurrentVehicle = GetVehicleById(id);
            dispatcher.Dispatch(GameEvent.VehicleChanged);
        }

        public void PreVehicle()
        {
            // Wraps around. With 3 vehicles and the current one at index 0, the index becomes -1
            // and wraps to 2.
            int currentIndex = _list.IndexOf(CurrentVehicle);
            currentIndex--;
            if (currentIndex < 0)
                currentIndex = _list.Count - 1;

            // With a single vehicle the wrapped index points at the same entry, so no event is
            // sent.
            if (CurrentVehicle != _list[currentIndex])
            {
                CurrentVehicle = _list[currentIndex];
                dispatcher.Dispatch(GameEvent.VehicleChanged);
            }
        }

        public void NextVehicle()
        {
            // With 3 vehicles and the current one at index 2, the index becomes 3 and wraps to 0.
            int currentIndex = _list.IndexOf(CurrentVehicle);
            currentIndex++;
            if (currentIndex > _list.Count - 1)
                currentIndex = 0;

            if (CurrentVehicle != _list[currentIndex])
            {
                CurrentVehicle = _list[currentIndex];
                dispatcher.Dispatch(GameEvent.VehicleChanged);
            }
        }

        /// <summary>
        /// A repeated Id only logs a warning and leaves both collections unchanged.
        /// </summary>
        public void AddVehicle(VehicleVo vehicle)
        {
            if (_map.ContainsKey(vehicle.Id))
            {
                Debug.LogWarning("Vehicle already added with id :" + vehicle.Id);
                return;
            }

            _map.Add(vehicle.Id, vehicle);
            _list.Add(vehicle);

            if (CurrentVehicle == null)
            {
                CurrentVehicle = vehicle;
            }
        }

        /// <summary>
        /// Takes index 3 of the last loaded vehicle's first value list for this type. That value
        /// serves as the top of the range for every vehicle.
        /// </summary>
        public float UpgradeMaxValueByType(UpgradeType type)
        {
            var max = _list.Last().UpdrageMap[type].PropertyValues[0].List;
            return max[3];
        }

        public float CurrentVehicleUpgradeBaseValueByType(UpgradeType type)
        {
            return CurrentVehicle.UpdrageMap[type].PropertyValues[0].List[0];
        }

        /// <summary>
        /// The saved level indexes the value list. For example, Engine at level 2 returns List[2].
        /// </summary>
        public float CurrentVehicleUpgradeValueByType(UpgradeType type, VehicleStateVo status)
        {
            return CurrentVehicle.UpdrageMap[type].PropertyValues[0].List[status.Updrages[type]];
        }

        public VehicleVo GetVehicleById(int id)
        {
            return _map.ContainsKey(id) ? _map[id] : null;
        }

        public GameObject Vehicle { get; set; }

        public CameraMode CameraMode { get; set; }

        public bool IsReverseCameraOn { get; set; }

        /// <summary>
        /// When there is no main camera, nothing changes, not even IsReverseCameraOn.
        /// </summary>
        public void SetReverseCamera(bool IsOn)
        {
            if (Camera.main != null)
            {
                IsReverseCameraOn = IsOn;
                VehicleCameraController cameraController = Camera.main.gameObject.GetComponent<VehicleCameraController>();
                if (cameraController != null)
                {
                    cameraController.smoothFollow.followVelocity = IsOn;
                }
            }
        }

        /// <summary>
        /// Top orbits the vehicle and LookAt only switches mode. Any other mode, Follow included,
        /// uses smooth follow with the framing values from the vehicle's own VehicleViewConfig.
        /// </summary>
        public void SetCamera(CameraMode mode)
        {
            VehicleCameraController cameraController = Camera.main.gameObject.GetComponent<VehicleCameraController>();
            var controller = Vehicle.GetComponent<VehicleController>();
            var config = Vehicle.GetComponent<VehicleViewConfig>();
            switch (mode)
            {
                case CameraMode.Top:
                    cameraController.mode = VehicleCameraController.Mode.MouseOrbit;
                    cameraController.target = Vehicle.transform;
                    break;
                case CameraMode.LookAt:
                    cameraController.mode = VehicleCameraController.Mode.LookAt;
                    break;
                default:
                    cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
                    cameraController.smoothFollow.Distance = config.viewDistance;
                    cameraController.smoothFollow.height = config.viewHeight;
                    cameraController.smoothFollow.rotationDamping = config.viewDamping;
                    cameraController.smoothFollow.viewHeightRatio = config.ViewHeightRatio;
                    cameraController.smoothFollow.heightDamping = config.HeightDamping;
                    // This comes after the viewDamping assignment above, so RotationDamping is the
                    // value that takes effect.
                    cameraController.smoothFollow.rotationDamping = config.RotationDamping;
                    cameraController.smoothFollow.mDefaultDistance = config.defaultDistance;
                    cameraController.smoothFollow.mDefaultHeight = config.defaultHeight;
                    cameraController.smoothFollow.mNosDistance = config.nosDistance;
                    cameraController.smoothFollow.mNosHeight = config.nosHeight;
                    cameraController.target = Vehicle.transform;
                    break;
            }
        }

        /// <summary>
        /// Feeds the current vehicle's values for the saved levels into the controller: engine sets
        /// top speed, brakes set brake force, tires set friction and fuel tank sets nos capacity.
        /// </summary>
        public void SetUpgrades(VehicleStateVo state)
        {
            VehicleController controller = Vehicle.GetComponent<VehicleController>();
            controller.maxSpeedForward = CurrentVehicleUpgradeValueByType(UpgradeType.Engine, state);
            controller.maxBrakeForce = CurrentVehicleUpgradeValueByType(UpgradeType.Brakes, state);
            controller.tireFriction = CurrentVehicleUpgradeValueByType(UpgradeType.Tires, state);
            controller.nosTankCapacity = CurrentVehicleUpgradeValueByType(UpgradeType.FuelTank, state);
        }

        public int Count
        {
            get { return _list.Count; }
            private set { }
        }

        /// <summary>
        /// Reads Resources/Data/&lt;path&gt;. Any failure, including a missing asset that leaves
        /// the document empty, is rethrown as a new Exception that keeps only the original message.
        /// </summary>
        public void LoadData(string path)
        {
            try
            {
                TextAsset textAsset = Resources.Load("Data/" + path) as TextAsset;
                var xmlDoc = new XmlDocument();
                // No resolver is set, so DTDs or external entities referenced by the text are not
                // fetched.
                xmlDoc.XmlResolver = null;
                if (textAsset != null)
                    xmlDoc.LoadXml(textAsset.text);

                // Index 1 skips the first top-level node and takes the element after it. Each
                // child of that element is one vehicle.
                XmlNodeList nodeList = xmlDoc.ChildNodes[1].ChildNodes;

                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlNode item = nodeList.Item(i);
                    VehicleVo vehicle = ConvertNode<VehicleVo>(item, "Vehicle");

                    // UpdrageMap is not serialized, so it is rebuilt here. A repeated Type makes
                    // Add throw, which ends loading.
                    foreach (UpgradeVo upgradeVo in vehicle.UpdrageList)
                    {
                        vehicle.UpdrageMap.Add(upgradeVo.Type, upgradeVo);
                    }

                    this.AddVehicle(vehicle);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Car Data xml Loading Problem : " + e.Message);
            }
        }

        /// <summary>
        /// Places the camera 10 units behind and 10 above the start point, looking at it, then
        /// resets the car to the start pose. For example, a start at the origin facing +z puts the
        /// camera at (0,10,-10).
        /// </summary>
        public void ResetPositions(Transform startPoint)
        {
            SuccessCameraController cameraController = Camera.main.GetComponent<SuccessCameraController>();
            cameraController.enabled = false;

            VehicleCameraController vehicleCameraController = Camera.main.gameObject.GetComponent<VehicleCameraController>();
            Vector3 position = (startPoint.position + startPoint.forward * -10) + Vector3.up * 10;
            vehicleCameraController.transform.position = position;
            vehicleCameraController.transform.LookAt(startPoint.position);
            vehicleCameraController.enabled = true;

            Vehicle.transform.position = startPoint.position;
            Vehicle.transform.rotation = startPoint.rotation;
            VehicleController controller = Vehicle.GetComponent<VehicleController>();
            controller.ResetVehicle(startPoint.position, startPoint.eulerAngles);
        }

        /// <summary>
        /// Writes the node's outer XML to a memory stream and deserializes it with rootName as the
        /// root element. Rewinding to 0 is needed, or the reader would start at the end. Returns
        /// null if the result is not a T.
        /// </summary>
        private static T ConvertNode<T>(XmlNode node, string rootName) where T : class
        {
            MemoryStream stm = new MemoryStream();

            StreamWriter stw = new StreamWriter(stm);
            stw.Write(node.OuterXml);
            stw.Flush();

            stm.Position = 0;

            System.Xml.Serialization.XmlRootAttribute rootAttr = new System.Xml.Serialization.XmlRootAttribute();
            rootAttr.ElementName = rootName;
            rootAttr.IsNullable = true;
            var ser = new System.Xml.Serialization.XmlSerializer(typeof(T), rootAttr);

            return ser.Deserialize(stm) as T;
        }

        #endregion
    }
}
