/// <summary>
/// Camera follow states valued 0 to 4, with enum_camera_default last at 5.
/// </summary>
public enum EuCameraFollowState
{
    enum_camera_normal,
    enum_camera_speedup,
    enum_camera_speeddown,
    enum_camera_qteready,
    enum_camera_qteshow,
    enum_camera_default,
}
