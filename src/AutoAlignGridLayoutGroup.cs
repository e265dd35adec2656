/*
 * Deals items round-robin into vertical layout columns, filling them row by row; RemoveItems calls
 * ClearChilds on each column and restarts at column 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class AutoAlignGridLayoutGroup : MonoBehaviour
{
    public List<VerticalLayoutGroup> verticalLayouts;
    public int layoutIterator = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddItem(GameObject item)
    {
        item.transform.SetParent(verticalLayouts[layoutIterator].transform);
        layoutIterator++;
        // This wraps the index, so with three columns the items go to columns 0, 1, 2, 0, 1.
        layoutIterator %= verticalLayouts.Count;
    }

    public void RemoveItems()
    {
        foreach (var layout in verticalLayouts)
        {
            layout.transform.ClearChilds();
        }
        Reset();
    }

    private void Reset()
    {
        layoutIterator = 0;
    }
}
