/*
 * Pairs a layer number with a Transform, both set once by the constructor.
 */
using UnityEngine;


public class EndNode
{
    public int m_iLayer;
    public Transform m_trsfrmNext;

    public EndNode(int layer, Transform nextBeginObject)
    {
        this.m_iLayer = layer;
        this.m_trsfrmNext = nextBeginObject;
    }
}
