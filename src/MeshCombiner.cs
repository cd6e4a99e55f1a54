/*
 * Empty component marked to also run in edit mode; it has no members.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshCombiner : MonoBehaviour
{
}
