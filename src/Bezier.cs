using UnityEngine;

/// <summary>
/// Quadratic Bezier curve from p0 to p2 pulled towards one control point.
/// </summary>
public class Bezier
{
	private Vector3 m_vtP0;
	private Vector3 m_vtP1;
	private Vector3 m_vtP2;

	public Bezier(Vector3 p0, Vector3 control, Vector3 p2)
	{
		m_vtP0 = p0;
		m_vtP1 = control;
		m_vtP2 = p2;
	}

	// t runs from 0 (p0) to 1 (p2)
	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		return u * u * m_vtP0 + 2f * u * t * m_vtP1 + t * t * m_vtP2;
	}

	public Vector3 GetEndPoint()
	{
		return m_vtP2;
	}
}
