/*
 * Shows vinyl decals on six car parts: roof, hood, two mud guards and two doors. Initialize builds
 * a map from category to part and hides every part. Preview, SetVinyls and FocusCameraToPart all
 * read that map, so Initialize must run before any of them. A part shows a decal by being
 * activated with the sprite's texture as its renderer's main texture, and it is hidden with a null
 * texture. SetVinyls resolves saved vinyl ids through the Vinyls list, Preview applies one item,
 * and FocusCameraToPart sends the part's GameObject on the view's dispatcher.
 */
using Assets.Scripts.Event;
using Assets.Scripts.View.Menu.Garage;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.View.Car
{
    public class VehicleDecalController : EventView
    {
        public GameObject Roof;

        public GameObject Hood;

        public GameObject MudGuardFL;

        public GameObject MudGuardFR;

        public GameObject DoorL;

        public GameObject DoorR;

        /// <summary>
        /// Catalog searched by id in GetItem; an id that is not in the list yields null.
        /// </summary>
        public List<VehicleVinyl> Vinyls;

        private Dictionary<VehicleVinylCategories, GameObject> categoryMap;

        public VehicleVinyl GetItem(string id)
        {
            // List.Find returns the first match in list order, so a duplicate id resolves to the
            // earlier entry, and it returns null when nothing matches.
            return Vinyls.Find(x => x.id == id);
        }

        public void Initialize()
        {
            // The capacity is the number of enum members. Dictionary.Add rejects duplicate keys,
            // so a second call to Initialize on the same map would throw, but each call creates a
            // new map first.
            categoryMap = new Dictionary<VehicleVinylCategories, GameObject>(System.Enum.GetValues(typeof(VehicleVinylCategories)).Length);
            categoryMap.Add(VehicleVinylCategories.Roof, Roof);
            categoryMap.Add(VehicleVinylCategories.Hood, Hood);
            categoryMap.Add(VehicleVinylCategories.MudGuardFL, MudGuardFL);
            categoryMap.Add(VehicleVinylCategories.MudGuardFR, MudGuardFR);
            categoryMap.Add(VehicleVinylCategories.DoorL, DoorL);
            categoryMap.Add(VehicleVinylCategories.DoorR, DoorR);
            // Every part starts hidden with no texture until a vinyl is applied; a part left
            // unassigned (null) is skipped by SetDecalTexture.
            foreach (var targets in categoryMap.Values)
            {
                SetDecalTexture(targets, null);
            }
        }

        public void Preview(VehicleVinylItem vinyl)
        {
            // The indexer throws KeyNotFoundException if the category was not mapped by
            // Initialize; a mapped but unassigned part is null, and the preview is then skipped.
            GameObject decalTarget = categoryMap[vinyl.category];
            if (decalTarget != null)
            {
                SetDecalTexture(decalTarget, vinyl.sprite);
            }
        }

        private void SetDecalTexture(GameObject decalTarget, Sprite vinylSprite)
        {
            if (decalTarget != null)
            {
                // A part is active only while it carries a decal.
                decalTarget.SetActive(vinylSprite != null);
                if (vinylSprite != null)
                {
                    // Reading Renderer.material gives this renderer its own material instance, so
                    // the texture change stays on this part.
                    decalTarget.GetComponent<Renderer>().material.mainTexture = vinylSprite.texture;
                    
                }
                else
                {
                    decalTarget.GetComponent<Renderer>().material.mainTexture = null;
                }
            }
        }

        public void SetVinyls(Dictionary<VehicleVinylCategories, string> vinyls)
        {
            // All parts are cleared first so that vinyls missing from the new set do not stay
            // visible; with a null dictionary the car ends up with no decals.
            foreach (var targets in categoryMap.Values)
            {
                SetDecalTexture(targets, null);
            }
            if (vinyls == null)
            {
                return;
            }
            foreach (KeyValuePair<VehicleVinylCategories, string> vinyl in vinyls)
            {
                VehicleVinyl item = GetItem(vinyl.Value);
                // Unknown ids are skipped, so that part stays hidden.
                if (item != null)
                {
                    SetDecalTexture(categoryMap[vinyl.Key], item.decalImage);
                }
            }
        }

        public void FocusCameraToPart(VehicleVinylCategories category)
        {
            // Sent on this view's own dispatcher; VehicleDecalMediator passes it on to the global
            // dispatcher.
            dispatcher.Dispatch(GameEvent.CameraFocus, categoryMap[category]);
        }
    }

    /// <summary>
    /// Data carried by a vinyl preview event: Preview reads only the sprite and the category, which
    /// selects the part.
    /// </summary>
    public class VehicleVinylItem
    {
        public Sprite sprite;
        public VehicleVinylCategories category;
        public string Id;
    }
}
