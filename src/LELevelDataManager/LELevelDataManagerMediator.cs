/*
 * Connects the level data view to the editor event bus. Registration creates the undo and redo
 * stacks and lets the view's piece, coin-count and loaded events reach the context. It also routes
 * save, load, level-name and undo/redo requests to view methods. Each undo or redo snapshot is a
 * whole LevelData taken from the scene by SaveLevelToLevelData. Restoring a snapshot dispatches
 * ClearLevel and then rebuilds the scene from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.IO.Compression;
using Assets.Scripts.Config;

namespace LELevelDataManager
{
    /// <summary>
    /// The XML element names are single letters, and deserialization matches elements by these
    /// names, so renaming one stops existing level files from loading that field.
    /// </summary>
    public class PieceData
    {
        [XmlElement("p")]
        public Vector3 position;
        [XmlElement("r")]
        public Quaternion rotation;
        [XmlElement("n")]
        public string name;
        [XmlElement("t")]
        public float transitTime;
    }

    /// <summary>
    /// Root of a level file: the FinishTime element maps to totalTransitTime, and the pieces are
    /// listed in order as ps items.
    /// </summary>
    [System.Serializable]
    [XmlRoot("LevelData")]
    public class LevelData
    {
        [XmlElement("FinishTime")]
        public float totalTransitTime;

        [XmlArrayItem("ps")]
        public List<PieceData> Pieces = new List<PieceData>();
    }

    public class LELevelDataManagerMediator : EventMediator<LELevelDataManagerView>
    {
        /// <summary>
        /// Both stacks hold whole-level snapshots, and undo and redo move entries between them.
        /// </summary>
        Stack<LevelData> undoStack;
        Stack<LevelData> redoStack;

        public override void OnRegister()
        {
            undoStack = new Stack<LevelData>();
            redoStack = new Stack<LevelData>();

            DispatchToContext(EditorEvents.UpdateCoinCountText);
            DispatchToContext(EditorEvents.CreatePieceRequest);
            DispatchToContext(EditorEvents.LevelLoaded);

            dispatcher.AddListener(EditorEvents.RequestLevelNames, OnLevelNamesRequested);
            dispatcher.AddListener(EditorEvents.RequestSave, OnSaveRequested);
            dispatcher.AddListener(EditorEvents.RequestSaveAsGZip, OnSaveAsGZipRequested);
            dispatcher.AddListener(EditorEvents.RequestLoad, OnLoadRequested);
            dispatcher.AddListener(EditorEvents.RequestLoadFromPath, OnLoadFromPathRequested);

            dispatcher.AddListener(EditorEvents.SaveForUndo, OnSaveForUndo);
            dispatcher.AddListener(EditorEvents.Undo, OnUndo);
            dispatcher.AddListener(EditorEvents.Redo, OnRedo);
        }

        private void OnRedo(IEvent payload)
        {
            // The current scene goes onto the undo stack before the redo entry is restored, so
            // undo and redo can alternate. ClearLevel must come first because loading only
            // instantiates pieces and removes none.
            if(redoStack.Count > 0)
            {
                undoStack.Push(view.SaveLevelToLevelData());
                dispatcher.Dispatch(EditorEvents.ClearLevel);
                view.LoadLevelFromLevelData(redoStack.Pop());
            }
        }

        private void OnUndo(IEvent payload)
        {
            // Mirror of OnRedo: the current scene is saved for redo, the scene is cleared, and the
            // popped undo snapshot is rebuilt.
            if(undoStack.Count > 0)
            {
                redoStack.Push(view.SaveLevelToLevelData());
                dispatcher.Dispatch(EditorEvents.ClearLevel);
                view.LoadLevelFromLevelData(undoStack.Pop());
            }
        }

        private void OnSaveForUndo(IEvent payload)
        {
            // Snapshots the scene as it stands when the event arrives and leaves the redo stack
            // unchanged.
            undoStack.Push(view.SaveLevelToLevelData());
        }

        private void OnLoadFromPathRequested(IEvent payload)
        {
            // The payload must be a string path, or the cast throws InvalidCastException.
            view.LoadLevelFromPath((string)payload.data);
        }

        void OnLevelNamesRequested(IEvent payload)
        {
            // GetLevelNames returns null when the levels folder is missing, so the response can
            // carry null.
            dispatcher.Dispatch(EditorEvents.ResponseLevelNames, view.GetLevelNames());
        }

        void OnLoadRequested(IEvent payload)
        {
            view.LoadLevel((string)payload.data);
        }

        void OnSaveRequested(IEvent payload)
        {
            view.SaveLevelToFile((string)payload.data);
        }

        void OnSaveAsGZipRequested(IEvent payload)
        {
            view.SaveLevelAsGZipFile((string)payload.data);
        }
    }
}
