/*
 * Orders notes by their position in Chord.NOTES, so a sort follows that array's order.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
class NoteSorter : IComparer
{
    public virtual int Compare(object a, object b) 
    {
        return System.Array.IndexOf(Chord.NOTES, a) - System.Array.IndexOf(Chord.NOTES, b);
    }
}
