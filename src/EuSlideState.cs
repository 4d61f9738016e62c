/// <summary>
/// player的状态
/// </summary>
public enum EuSlideState
{
    /// <summary>
    /// 正常滑行状态
    /// </summary> 
    eu_normal,

    /// <summary>
    /// 进入qte状态
    /// </summary>
    eu_qte_ready,

    /// <summary>
    /// 退出qte状态
    /// </summary>
    eu_qte_exit,

    /// <summary>
    /// qte物理状态
    /// </summary>
    eu_qte_physic,

    /// <summary>
    /// qte非物理状态
    /// </summary>
    eu_qte_nophysic,

    /// <summary>
    /// qte出管道尚未飞出的状态
    /// </summary>
    eu_qte_slide,

    /// <summary>
    /// 摔倒
    /// </summary>
    eu_trip
}
