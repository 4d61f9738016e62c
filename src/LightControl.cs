using UnityEngine;

/// <summary>
/// Dims the scene's ambient light in the forest caves and brings it back outside them.
/// </summary>
public class LightControl
{
	private static LightControl m_oInstance;
	private const float DARK_RATIO = 0.3f;
	private Color m_colNormal;

	private LightControl()
	{
		m_colNormal = RenderSettings.ambientLight;
	}

	public static LightControl GetInstance()
	{
		if (null == m_oInstance) {
			m_oInstance = new LightControl();
		}
		return m_oInstance;
	}

	public void Darken()
	{
		RenderSettings.ambientLight = m_colNormal * DARK_RATIO;
	}

	public void Lighten()
	{
		RenderSettings.ambientLight = m_colNormal;
	}
}
