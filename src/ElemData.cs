/*
 * Holds one element's id and its position, Euler rotation and scale as plain values.
 */
using UnityEngine;

public class ElemData
{
	public int _iElemId;
	public Vector3 _vtPos;
	public Vector3 _vtEulerangle;
    public Vector3 _vtScale;

    public ElemData(int id, Vector3 pos, Vector3 euler, Vector3 scale)
    {
        _iElemId = id;
        _vtPos = pos;
        _vtEulerangle = euler;
        _vtScale = scale;
    }
}
