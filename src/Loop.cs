/*
 * Holds a public array of Unity Vector3 points, with no behavior.
 */
using UnityEngine;

public class Loop {

	/// <summary>
	/// Starts null until assigned, so check it before reading elements.
	/// </summary>
	public Vector3[] m_Vertices;
}
