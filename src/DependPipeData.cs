using UnityEngine;

/// <summary>
/// One element placed relative to a pipe piece: its pool index and local pose.
/// </summary>
public class DependPipeData
{
	public int m_iElemIndex;
	public Vector3 m_vtLocalPos;
	public Vector3 m_vtLocalEuler;
	public Vector3 m_vtLocalScale;
}
