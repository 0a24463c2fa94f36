/*
 * Declares an edit-mode component with no fields or methods of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CleanDico : MonoBehaviour {
}
