/*
 * At startup, reads a Base64 string stored in PlayerPrefs under the application identifier and
 * deserializes it with BinaryFormatter. Every type lookup goes through a nested binder. That
 * binder admits only primitives, enums, strings, decimals and DateTimes, arrays and
 * System.Collections.Generic or Nullable generics built from allowed types, and types declared in
 * this script's own assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class VersionUpdater : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // A string that is not valid Base64 makes Convert.FromBase64String throw a FormatException
        // before deserialization starts.
        byte[] array = Convert.FromBase64String(PlayerPrefs.GetString(Application.identifier));
        object deserialized = FromByteArray(array);
    }

    protected object FromByteArray(byte[] array)
    {
        using (var memStream = new MemoryStream(array))
        {
            var binForm = new BinaryFormatter();
            // The binder must be set before Deserialize so that every type named in the stream
            // passes through BindToType.
            binForm.Binder = new RestrictedBinder();
            try
            {
                return binForm.Deserialize(memStream);
            }
            catch (Exception e)
            {
                throw new SerializationException("Keep backing fields! " + e.Message);
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    internal sealed class RestrictedBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // throwOnError is false, so a name that cannot be resolved yields null and is rejected
            // the same way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                // Arrays are judged recursively by their element type, so int[][] passes and
                // object[] does not.
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }
            if (type.IsGenericType)
            {
                // A generic type passes only if it comes from System.Collections.Generic or is
                // Nullable<>, and only when every type argument is itself allowed. List<string>
                // passes; List<object> fails.
                if (type.Namespace != "System.Collections.Generic" && type.GetGenericTypeDefinition() != typeof(Nullable<>))
                {
                    return false;
                }
                return type.GetGenericArguments().All(IsAllowed);
            }
            // Anything else is admitted only if it is declared in the same assembly as
            // VersionUpdater.
            return type.Assembly == typeof(VersionUpdater).Assembly;
        }
    }

}
