/*
 * The lamps of a car. Each light group is a child object of the car named after the group
 * ("BrakeLamps", "FrontLamps", "RearLamps"), holding that group's lights and lit lamp meshes;
 * switching a group shows or hides that object. A car without some group leaves it out.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class CarLights : EventView
    {
        private static readonly string[] Groups = { "BrakeLamps", "FrontLamps", "RearLamps" };

        public void Switch(string group, bool on)
        {
            Transform lamps = FindGroup(transform, group);
            if (lamps != null)
            {
                lamps.gameObject.SetActive(on);
            }
        }

        public void SwitchAll(bool on)
        {
            foreach (string group in Groups)
            {
                Switch(group, on);
            }
        }

        private static Transform FindGroup(Transform parent, string group)
        {
            foreach (Transform child in parent)
            {
                if (child.name == group)
                {
                    return child;
                }

                Transform found = FindGroup(child, group);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
