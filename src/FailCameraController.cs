/*
 * Keeps a rolling record of the camera's recent pose so that a failure can rewind to it. While the
 * component is enabled, a coroutine samples position and rotation every 0.5 seconds into a linked
 * list of at most six entries. GetFailPosition returns the oldest sampled position.
 * CreateRewindEffect tweens the camera back to the oldest pose over 2 seconds, and
 * DestroyRewindEffect kills those tweens.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FailCameraController : MonoBehaviour
{
    struct CameraData
    {
        public Vector3 lastPoisition;
        public Quaternion lastRotation;
    };
    Tweener moveTween;
    Tweener rotateTween;
    LinkedList<CameraData> cameraData;
    Coroutine recording;

    // Use this for initialization
    void Start()
    {
        if (cameraData == null)
        {
            cameraData = new LinkedList<CameraData>();
        }
        // Unity calls OnEnable before Start, so recording is normally already set here and no
        // second coroutine starts.
        if (recording == null)
        {
            recording = StartCoroutine(RecordPosition());
        }
    }

    private void OnEnable()
    {
        if (cameraData == null)
        {
            cameraData = new LinkedList<CameraData>();
        }
        recording = StartCoroutine(RecordPosition());

    }

    private void OnDisable()
    {
        StopCoroutine(recording);
    }

    private IEnumerator RecordPosition()
    {
        while (true)
        {
            // A coroutine runs up to its first yield as soon as it starts, so the list holds a
            // sample the moment the component is enabled.
            cameraData.AddLast(new CameraData() { lastPoisition = new Vector3(transform.position.x, transform.position.y, transform.position.z),
                lastRotation = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w) });
            // With samples 0.5 s apart, adding the seventh drops the first; samples at t=0 through
            // t=3 leave t=0.5 through t=3.
            if (cameraData.Count > 6)
            {
                cameraData.RemoveFirst();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    public Vector3 GetFailPosition()
    {
        // The first node is the oldest sample, about 2.5 seconds older than the newest once the
        // list is full.
        return cameraData.First.Value.lastPoisition;
    }

    public void CreateRewindEffect()
    {
        moveTween = transform.DOMove(cameraData.First.Value.lastPoisition, 2);
        rotateTween = transform.DORotateQuaternion(cameraData.First.Value.lastRotation, 2);
    }

    public void DestroyRewindEffect()
    {
        if (moveTween != null)
            moveTween.Kill();
        if (rotateTween != null)
            rotateTween.Kill();
    }
}
