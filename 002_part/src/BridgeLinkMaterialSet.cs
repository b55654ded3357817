/*
 * Holds two bridge link materials, serializable so Unity can store both fields.
 */
using System;
using UnityEngine;

[Serializable]
public class BridgeLinkMaterialSet {
	public Material MaterialColor;
	public Material VertexColor;
}
