/*
 * Serializable pair of a callout label and its threshold value.
 */
using UnityEngine;

[System.Serializable]
public class SwipeCallout {
  public string label;
  public int threshold;
}
