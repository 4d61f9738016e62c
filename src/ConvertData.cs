/*
 * Turns element names into numeric indices for text export: the constructor numbers each name in
 * elemSet by its position, GetIndexFromName looks those numbers up for objects in a hierarchy, and
 * FormatFloat rounds values to three decimals.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ConvertData{
	public ConvertData(string[] elemSet)
	{
		InitDictionary(elemSet);
	}
	/// <summary>
	/// 转换目标元素
	/// </summary>
	/// <param name='elemSet'>
	/// Elem set.
	/// </param>
	private void InitDictionary(string[] elemSet)
	{
		m_dictConstruct = new Dictionary<string, int>();
		if(elemSet == null)
		{
			Debug.Log("elemseet is null");
			return;
		}
		
		this.m_iMaxConstructNum = elemSet.Length;
		for(int i = 0; i < m_iMaxConstructNum; ++i)
			m_dictConstruct.Add(elemSet[i], i);
	}
	
	public abstract string GetData(Transform parent);
	
	/// <summary>
	/// 获取索引对应目标的索引
	/// </summary>
	/// <returns>
	/// The index from name.
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	protected virtual int GetIndexFromName(string name)
	{
		// Instantiated copies carry a seven-character "(Clone)" suffix, and stripping it lets them
		// match their plain name.
		if(name.EndsWith("(Clone)")) {
			name = name.Substring(0, name.Length - 7);
		}
		if(m_dictConstruct.ContainsKey(name))
			return m_dictConstruct[name];
		
		Debug.Log("don't find the index of " + name);
		return -1;
	}

	public static float FormatFloat(float d)
	{
		// Example: 1.23456 gives a=1, b=234 and a fourth digit of 5, so c=1 and the result is
		// 1.235.
		int a = (int) d;
		int b = (int) ((d - a) * 1000);
		int c = (int) ((d - a) * 10000) % 10;
		c = (c < 5) ? 0 : 1; 
		return a + (b + c) / 1000.0f;
	}
	
	public abstract string GetFilePath(string fileName);
	
	protected Dictionary<string, int> m_dictConstruct;
	
	protected int m_iMaxConstructNum;
}
