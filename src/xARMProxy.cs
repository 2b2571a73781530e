/*
 * Declares an empty component marked to run in edit mode; it defines no behavior.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour {
}
