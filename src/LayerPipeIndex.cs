/*
 * Collects pipe ids in insertion order, keeping duplicates, and returns them as a new array copy.
 */
using UnityEngine;
using System.Collections.Generic;
public class LayerPipeIndex {

	private List<int> m_listPipeId;

	public LayerPipeIndex()
	{
		 m_listPipeId = new List<int>();
	}

	public void Add(int pipeId)
	{	
		m_listPipeId.Add(pipeId);
	}

    public int[] GetPipeIdList()
    {
        return m_listPipeId.ToArray();
    }
}
