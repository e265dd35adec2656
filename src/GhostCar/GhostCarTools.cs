/*
 * Saves and loads ghost car recordings with BinaryFormatter. The view's GhostInfo is copied into
 * private [Serializable] mirror classes: header fields copy one to one, and each GhostTransform
 * sample is flattened into a 15-float array. SerializeGhost writes this to a file.
 * DeserializeGhost reads it back from a file, and DeserializeFromResources reads it from a
 * TextAsset named after the level id. Both loaders pass the result to _DeserializeInner, which
 * builds a new GhostInfo from it.
 */
namespace GhostCar
{
    using GhostTransform = GhostCarView.GhostTransform;


    using System;
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;
    using System.Runtime.Serialization.Formatters.Binary;

    public class GhostCarTools
    {
        [Serializable]
        class GhostTransformSerializable
        {
            /// <summary>
            /// Slot layout: 0-2 position, 3-6 rotation x, y, z, w, 7-9 velocity, 10-12 angular
            /// velocity, 13 i, 14 s. The writer and the reader must keep this same order.
            /// </summary>
            public float[] transformPack = new float[15];
        }

        [Serializable]
        class GhostInfoSerializable
        {
            public string carName;
            /// <summary>
            /// These defaults apply only to newly created objects; on load the stored values
            /// replace them.
            /// </summary>
            public bool isFirst = true;
            public bool isEnabled = true;
            public bool isFailed;
            public float distance;
            public float elapsedTime;
            public List<GhostTransformSerializable> ghostTransform = new List<GhostTransformSerializable>();
        }

        public static void SerializeGhost(string path, GhostCarView.GhostInfo ghostInfo)
        {
            using FileStream stream = new FileStream(path, FileMode.Create);
            // FileMode.Create above replaces any existing file at path.
            BinaryFormatter bf = new BinaryFormatter();

            GhostInfoSerializable sGhost = new GhostInfoSerializable();
            sGhost.carName = ghostInfo.carName;
            sGhost.isFirst = ghostInfo.isFirst;
            sGhost.isEnabled = ghostInfo.isEnabled;
            sGhost.isFailed = ghostInfo.isFailed;
            sGhost.distance = ghostInfo.distance;
            sGhost.elapsedTime = ghostInfo.elapsedTime;

            // Each sample becomes one GhostTransformSerializable, and an empty list saves a ghost
            // with no samples.
            for (int i = 0; i < ghostInfo.ghostTransform.Count; i++)
            {
                GhostTransformSerializable st = new GhostTransformSerializable();
                st.transformPack[0] = ghostInfo.ghostTransform[i].p.x;
                st.transformPack[1] = ghostInfo.ghostTransform[i].p.y;
                st.transformPack[2] = ghostInfo.ghostTransform[i].p.z;
                st.transformPack[3] = ghostInfo.ghostTransform[i].r.x;
                st.transformPack[4] = ghostInfo.ghostTransform[i].r.y;
                st.transformPack[5] = ghostInfo.ghostTransform[i].r.z;
                st.transformPack[6] = ghostInfo.ghostTransform[i].r.w;
                st.transformPack[7] = ghostInfo.ghostTransform[i].v.x;
                st.transformPack[8] = ghostInfo.ghostTransform[i].v.y;
                st.transformPack[9] = ghostInfo.ghostTransform[i].v.z;
                st.transformPack[10] = ghostInfo.ghostTransform[i].av.x;
                st.transformPack[11] = ghostInfo.ghostTransform[i].av.y;
                st.transformPack[12] = ghostInfo.ghostTransform[i].av.z;
                st.transformPack[13] = ghostInfo.ghostTransform[i].i;
                st.transformPack[14] = ghostInfo.ghostTransform[i].s;
                sGhost.ghostTransform.Add(st);
            }

            // The whole object graph, sample list included, is written in this single Serialize
            // call.
            bf.Serialize(stream, sGhost);
            stream.Close();
        }

        public static void DeserializeFromResources(int LevelId, ref GhostCarView.GhostInfo oldValues)
        {
            // Loads a Resources asset named "ghost" plus the id; level 7 loads ghost7. A missing
            // asset leaves oldValues untouched.
            var textAsset = (TextAsset)Resources.Load("ghost" + LevelId);
            if (textAsset != null)
            {
                var bf = new BinaryFormatter();
                var memoryStream = new MemoryStream(textAsset.bytes);
                var sGhost = bf.Deserialize(memoryStream) as GhostInfoSerializable;
                _DeserializeInner(sGhost, ref oldValues);
            }
        }

        public static void DeserializeGhost(string path, ref GhostCarView.GhostInfo oldValues)
        {
            using FileStream stream = new FileStream(path, FileMode.Open);
            // FileMode.Open above throws if no file exists at path.
            BinaryFormatter bf = new BinaryFormatter();

            GhostInfoSerializable sGhost = bf.Deserialize(stream) as GhostInfoSerializable;
            stream.Close();
            _DeserializeInner(sGhost, ref oldValues);
        }

        private static void _DeserializeInner(GhostInfoSerializable sGhost, ref GhostCarView.GhostInfo oldValues)
        {
            // The caller's GhostInfo is replaced by a fresh object rather than merged; ref lets
            // the caller's variable see the new one.
            oldValues = new GhostCarView.GhostInfo();
            oldValues.carName = sGhost.carName;
            oldValues.isFirst = sGhost.isFirst;
            oldValues.isEnabled = sGhost.isEnabled;
            oldValues.isFailed = sGhost.isFailed;
            oldValues.distance = sGhost.distance;
            oldValues.elapsedTime = sGhost.elapsedTime;

            for (int i = 0; i < sGhost.ghostTransform.Count; i++)
            {
                // Writing p.x through the list element compiles only because the element is a
                // reference type, so each value lands in the stored sample.
                oldValues.ghostTransform.Add(new GhostTransform());

                oldValues.ghostTransform[i].p.x = sGhost.ghostTransform[i].transformPack[0];
                oldValues.ghostTransform[i].p.y = sGhost.ghostTransform[i].transformPack[1];
                oldValues.ghostTransform[i].p.z = sGhost.ghostTransform[i].transformPack[2];
                oldValues.ghostTransform[i].r.x = sGhost.ghostTransform[i].transformPack[3];
                oldValues.ghostTransform[i].r.y = sGhost.ghostTransform[i].transformPack[4];
                oldValues.ghostTransform[i].r.z = sGhost.ghostTransform[i].transformPack[5];
                oldValues.ghostTransform[i].r.w = sGhost.ghostTransform[i].transformPack[6];
                oldValues.ghostTransform[i].v.x = sGhost.ghostTransform[i].transformPack[7];
                oldValues.ghostTransform[i].v.y = sGhost.ghostTransform[i].transformPack[8];
                oldValues.ghostTransform[i].v.z = sGhost.ghostTransform[i].transformPack[9];
                oldValues.ghostTransform[i].av.x = sGhost.ghostTransform[i].transformPack[10];
                oldValues.ghostTransform[i].av.y = sGhost.ghostTransform[i].transformPack[11];
                oldValues.ghostTransform[i].av.z = sGhost.ghostTransform[i].transformPack[12];
                oldValues.ghostTransform[i].i = sGhost.ghostTransform[i].transformPack[13];
                oldValues.ghostTransform[i].s = sGhost.ghostTransform[i].transformPack[14];
            }
        }
    }
}
