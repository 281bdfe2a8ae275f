/*
 * An empty component; Update does nothing each frame.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class Popup : MonoBehaviour {
	public virtual void Update (){

		
	}
}
