using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Track points of one laid piece. The lists are mesh-local and shared by the whole pool, so they
/// are only read and transformed here. A fork piece has a second (other) path.
/// </summary>
public class ComponentData : MonoBehaviour
{
    public int m_iPipeId;
    // Slide cursor into the middle points of the path the roler is on
    public int m_iCurPoint;

    private List<Vector3>[] m_arrMain;
    private List<Vector3>[] m_arrOther;
    private bool m_bOther;

    public void InitPipe(List<Vector3> left, List<Vector3> mid, List<Vector3> right)
    {
        m_arrMain = new List<Vector3>[] { left, mid, right };
    }

    public void InitOtherPos(List<Vector3> left, List<Vector3> mid, List<Vector3> right)
    {
        m_arrOther = new List<Vector3>[] { left, mid, right };
    }

    public void ResetPos()
    {
        m_iCurPoint = 0;
        m_bOther = false;
    }

    public int GetPointCount()
    {
        return (m_bOther ? m_arrOther : m_arrMain)[1].Count;
    }

    /// <summary>
    /// World middle point i of the current path.
    /// </summary>
    public Vector3 GetPoint(int i)
    {
        return Point((m_bOther ? m_arrOther : m_arrMain)[1], i);
    }

    /// <summary>
    /// Puts the cursor, and the path on a fork, at the middle point nearest pos.
    /// </summary>
    public void ResetCurPoint(Vector3 pos)
    {
        m_iCurPoint = Nearest(pos, out m_bOther);
    }

    public Vector3 GetNearestPoint(Vector3 pos)
    {
        bool bOther;
        int i = Nearest(pos, out bOther);
        return Point((bOther ? m_arrOther : m_arrMain)[1], i);
    }

    /// <summary>
    /// Track forward at the middle point nearest point; right runs from the left to the right edge.
    /// </summary>
    public Vector3 GetCurDirect(Vector3 point, out Vector3 right)
    {
        bool bOther;
        int i = Nearest(point, out bOther);
        return Direct(bOther ? m_arrOther : m_arrMain, i, out right);
    }

    /// <summary>
    /// Track forward and right at the slide cursor, on the path the cursor is on.
    /// </summary>
    public Vector3 GetCurDirect(out Vector3 right)
    {
        return Direct(m_bOther ? m_arrOther : m_arrMain, m_iCurPoint, out right);
    }

    private Vector3 Direct(List<Vector3>[] arrPath, int i, out Vector3 right)
    {
        right = (Point(arrPath[2], i) - Point(arrPath[0], i)).normalized;
        // The last point keeps the direction of the segment before it
        if (i == arrPath[1].Count - 1)
        {
            i--;
        }
        return (Point(arrPath[1], i + 1) - Point(arrPath[1], i)).normalized;
    }

    private int Nearest(Vector3 pos, out bool bOther)
    {
        int iNearest = 0;
        float fMin = float.MaxValue;
        bOther = false;
        for (int p = 0; p < 2; p++)
        {
            List<Vector3>[] arrPath = p == 0 ? m_arrMain : m_arrOther;
            if (arrPath == null)
            {
                break;
            }
            for (int i = 0; i < arrPath[1].Count; i++)
            {
                float fDis = (Point(arrPath[1], i) - pos).sqrMagnitude;
                if (fDis < fMin)
                {
                    fMin = fDis;
                    iNearest = i;
                    bOther = p == 1;
                }
            }
        }
        return iNearest;
    }

    private Vector3 Point(List<Vector3> list, int i)
    {
        // The three edges of a piece may differ in count by a point or two
        return transform.TransformPoint(list[Mathf.Min(i, list.Count - 1)]);
    }
}
