/*
 * Empty marker; SecretOverlay uses it to find the upgrade sprite it hides.
 */
using UnityEngine;

public class Pickupable : MonoBehaviour {
}
