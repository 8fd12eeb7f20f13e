/*
 * An empty component; Program treats each object holding one as a piece.
 */
using UnityEngine;
public class Snap : MonoBehaviour
{
}
