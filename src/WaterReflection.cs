/// <summary>
/// Water rendering options. The on/off switches use Open 1 and Close 0, WaterQuality uses High 2
/// and Low 0 with 1 unnamed, and WaterType lists three kinds valued 0 to 2.
/// </summary>
public enum WaterBlur
{
    Open = 1,

    Close = 0,
}

public enum WaterFresnel
{
    Open = 1,

    Close = 0,
}
public enum WaterQuality
{
    High = 2,

    Low = 0,
}
public enum WaterReflectionMainColor
{
    Open = 1,

    Close = 0,
}
public enum WaterRefractionMainColor
{
    Open = 1,

    Close = 0,
}
public enum WaterSpec
{
    Open = 1,

    Close = 0,
}

public enum WaterType
{
    DeepSea,

    ShallowSea,

    Lake,
}
