/*
 * Serializable Unity component whose overridable Main method has an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class Restart : MonoBehaviour {
	public virtual void Main() {
	}
}
