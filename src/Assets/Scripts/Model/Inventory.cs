/*
 * Keeps a serializable list of owned items, each identified by item type and id and carrying a
 * count. The list is created lazily on first use.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Facebook.Unity;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model
{
    [Serializable]
    public class Inventory
    {
        public List<InventoryItem> Items { get; set; }

        /// <summary>
        /// Always appends a new entry. Adding the same type and id twice gives two entries, and
        /// their counts are not merged.
        /// </summary>
        public void AddItem(Service.ItemType itemType, string itemId, int count = 1)
        {
            if (Items == null)
                Items = new List<InventoryItem>();

            InventoryItem item = new InventoryItem();
            item.ItemType = itemType;
            item.ItemId = itemId;
            item.Count = count;

            Items.Add(item);
        }

        /// <summary>
        /// Looks only at the first entry with a matching type and id. With entries (X, 2) and (X,
        /// 3), asking for 3 of X returns false, because Find stops at the count of 2.
        /// </summary>
        public bool HaveItem(Service.ItemType itemType, string itemId, int count = 1)
        {
            if (Items == null)
                Items = new List<InventoryItem>();

            InventoryItem item = Items.Find(i => (i.ItemType == itemType && i.ItemId == itemId));
            if (item != null)
            {
                if (item.Count >= count)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One inventory entry. It is not checked for a positive count or a non-null id.
    /// </summary>
    [Serializable]
    public class InventoryItem
    {
        public Service.ItemType ItemType;
        public string ItemId;
        public int Count;
    }
}
