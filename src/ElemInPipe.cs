/*
 * Holds a list of elements in use, which starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElemInPipe
{
	public List<Elem> m_listUsingGameObject;

	public ElemInPipe()
	{
		m_listUsingGameObject = new List<Elem>();
	}
}
