/*
 * Places ground pieces under laid pipe pieces: CreateGround pops the pooled piece for a pipe id,
 * sets its position and rotation, and records it under the pipe index. RecoverGround later returns
 * it to the slot it came from.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ground pieces under the track, one prefab a pipe id: Scene/{scene folder}/Ground{pipe id}.
/// </summary>
public class PipeGroundPool
{
    private CScenePool m_oPool;
    private Dictionary<int, Elem> m_dictUsingGround = new Dictionary<int, Elem>();

    public PipeGroundPool(EuSceneType sceneType)
    {
        string[] arrPath = new string[CommonData.arrPipePartName.Length];
        for (int i = 0; i < arrPath.Length; i++)
        {
            // Slot i holds pipe id i's ground, so Pop(pipeId) picks that id's prefab.
            arrPath[i] = string.Format("Scene/{0}/Ground{1}", Scene.GetSceneFolder(sceneType), i);
        }
        m_oPool = new CScenePool(arrPath);
    }

    public void CreateGround(int pipeIndex, int pipeId, Vector3 pos, Vector3 euler)
    {
        GameObject obj = m_oPool.Pop(pipeId);
        // Nothing is recorded here, so RecoverGround for this index does nothing.
        if (obj == null)
        {
            return;
        }
        obj.transform.position = pos;
        obj.transform.eulerAngles = euler;
        // Dictionary.Add throws if this pipe index already holds ground that was not recovered.
        m_dictUsingGround.Add(pipeIndex, new Elem(pipeId, obj));
    }

    public void RecoverGround(int pipeIndex)
    {
        Elem elem;
        if (m_dictUsingGround.TryGetValue(pipeIndex, out elem))
        {
            m_oPool.Push(elem.m_obj, elem.m_iobjIndex);
            m_dictUsingGround.Remove(pipeIndex);
        }
    }
}
