/*
 * Declares an empty component; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class ClearAdd : MonoBehaviour
{
 }
