/*
 * The level editor's camera, shared across contexts: EditorCameraView stores its camera here.
 */
using UnityEngine;

public class CameraModel
{
    public Camera camera;
}
