/*
 * Pairs a placed object with the element index used to pool it.
 */
using UnityEngine;

public class Elem
{
    public int m_iobjIndex;
    public GameObject m_obj;

    public Elem(int index, GameObject obj)
    {
        m_iobjIndex = index;
        m_obj = obj;
    }
}
