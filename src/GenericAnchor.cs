/*
 * Empty component marking an anchor object; GameScene gives one to each push-queue anchor.
 */
using UnityEngine;

[System.Serializable]
public class GenericAnchor : MonoBehaviour {
}
