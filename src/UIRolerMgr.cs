using UnityEngine;

/// <summary>
/// The shop's display: builds the roler, carrier and ornament carousels and shows the browsed
/// models, the children of "Roler", "Carrier" and "Ornament" in item order.
/// </summary>
public class UIRolerMgr : MonoBehaviour {

	/// <summary>
	/// The equipped picks, 0-based.
	/// </summary>
	public static bool g_bSelectedRoler = false;
	public static bool g_bSelectedVehicle = false;
	public static bool g_bSelectedOrnament = false;
	public static int g_iSelectRolerIndex = 0;
	public static int g_iSelectVehicleIndex = 0;
	public static int g_iSelectOrnamentIndex = 0;

	private static UIRolerMgr m_oInstance;

	Transform m_trsRoler;
	Transform m_trsCarrier;
	Transform m_trsOrnament;
	GameObject m_objDisplayParticle;
	SelectPanel[] m_arrPanel;

	public static UIRolerMgr Instance
	{
		get { return m_oInstance; }
	}

	/// <summary>
	/// The browsed picks, 0-based.
	/// </summary>
	public int CurSelectRoler { get; set; }
	public int CurSelectCarrier { get; set; }
	public int CurSelectOrnament { get; set; }

	void Awake()
	{
		m_oInstance = this;

		// Browsing starts at the equipped picks.
		CurSelectRoler = g_iSelectRolerIndex;
		CurSelectCarrier = g_iSelectVehicleIndex;
		CurSelectOrnament = g_iSelectOrnamentIndex;

		m_trsRoler = transform.FindChild("Roler");
		m_trsCarrier = transform.FindChild("Carrier");
		m_trsOrnament = transform.FindChild("Ornament");
		m_objDisplayParticle = transform.FindChild("DisplayParticle").gameObject;

		m_arrPanel = new SelectPanel[] {
			new RolerPanel(transform, null),
			new CarrierPanel(transform, null),
			new OrnamentPanel(transform, null)
		};

		ShowCurSelectRoler();
		ShowCurSelectCarrier();
		ShowCurSelectOrnament();
	}

	/// <summary>
	/// A drag on the display turns the models.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		foreach (SelectPanel oPanel in m_arrPanel) {
			oPanel.OnBtnDrag(delta);
		}
	}

	static void ShowChild(Transform trsParent, int index)
	{
		for (int i = 0; i < trsParent.childCount; i++) {
			trsParent.GetChild(i).gameObject.SetActiveRecursively(i == index);
		}
	}

	public void ShowCurSelectRoler()
	{
		ShowChild(m_trsRoler, CurSelectRoler);
	}

	public void ShowCurSelectCarrier()
	{
		ShowChild(m_trsCarrier, CurSelectCarrier);
	}

	public void ShowCurSelectOrnament()
	{
		ShowChild(m_trsOrnament, CurSelectOrnament);
	}

	public void PlayDisplayParticle(bool bPlay)
	{
		m_objDisplayParticle.SetActiveRecursively(bPlay);
	}

	public void StopDisplayParticle()
	{
		PlayDisplayParticle(false);
	}

	public void DragCurRoler(float fAngle)
	{
		m_trsRoler.Rotate(0f, -fAngle, 0f);
	}

	public void DragCurCarrier(float fAngle)
	{
		m_trsCarrier.Rotate(0f, -fAngle, 0f);
	}

	public void DragCurOrnament(float fAngle)
	{
		m_trsOrnament.Rotate(0f, -fAngle, 0f);
	}
}
