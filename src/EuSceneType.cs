/// <summary>
/// Scenes numbered 1 to 4 explicitly; eu_scene_default follows as 5.
/// </summary>
public enum EuSceneType
{
    eu_scene_city = 1,

    eu_scene_forest = 2,

    eu_scene_desert = 3,

    eu_scene_glacier_jokul = 4,

    eu_scene_default,
}
