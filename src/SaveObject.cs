/*
 * Serializable save data: snappable objects, names, positions and rotations, plus objects to child
 * and their positions.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class SaveObject
{
    public List<GameObject> SnappableObjs = new List<GameObject>();
    public List<string> SnappableNames = new List<string>();
    public Vector3[] Snappables;
    public Quaternion[] SnappablesRots;
    public List<GameObject> ObjectsToChild;
    public List<Vector3> ObjectsToChildPositions = new List<Vector3>();
}
