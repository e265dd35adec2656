/*
 * Holds a reference to a DecorationPicker object and has no behaviour of its own.
 */
using UnityEngine;

public class DecorationBaseSelector : MonoBehaviour
{
    public GameObject DecorationPicker;
}
