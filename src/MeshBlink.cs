/*
 * Ping-pongs a float material property between a minimum and maximum. Each ShowBlinkEffect call
 * moves the value by two units per second of frame time, reverses at either bound and writes the
 * value to the material.
 */
using UnityEngine;

/// <summary>
///  扫描高亮效果动画
/// </summary>
public class MeshBlink {

	private Renderer m_oRender;		/// <summary>
									/// 材质着色器
									/// </summary>
	
	private string m_strPropertyName;		/// <summary>
										/// 属性名称
										/// </summary>
		
	private float m_fMaxValue;
	
	private float m_fMinValue;
	
	private float m_fCurValue;
	
	private bool m_bIncrease;
	
	private float m_fChangeRatio;
	
	
	
	public MeshBlink(Renderer render, string propertyName, float min, float max)
	{
		this.m_oRender = render;
		this.m_strPropertyName = propertyName;
		this.m_fMinValue = min;
		this.m_fMaxValue = max;
		m_fChangeRatio = 2f;
	} 
	
	public void ShowBlinkEffect()
	{
		// In the default state the value is 0 and decreasing, so the first calls head to the
		// minimum unless ResetMeshValue ran first.
		if(m_bIncrease)
		{
			m_fCurValue += m_fChangeRatio * Time.deltaTime;
			// Clamping at the bound before reversing keeps the value inside the range even after a
			// long frame.
			if(m_fCurValue >= m_fMaxValue)
			{
				m_fCurValue = m_fMaxValue;
				m_bIncrease = false;
			}
		}
		else
		{
			m_fCurValue -= m_fChangeRatio * Time.deltaTime;
			if(m_fCurValue <= m_fMinValue)
			{
				m_fCurValue = m_fMinValue;
				m_bIncrease = true;
			}
		}
		m_oRender.material.SetFloat(m_strPropertyName, m_fCurValue);
	}
	
	public void ResetMeshValue(float defaultValue)
	{
		m_fCurValue = defaultValue;
		m_bIncrease = true;
		m_oRender.material.SetFloat(m_strPropertyName, defaultValue);
	}
}
