/*
 * Holds a list of game objects that attached pieces are added to.
 */
using System.Collections.Generic;
using UnityEngine;
public class ForceController : MonoBehaviour
{
    public List<GameObject> objectsToChild = new List<GameObject>();
}
