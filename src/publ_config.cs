/// <summary>
/// Pipe piece ids (1 to 25, the index into CommonData.arrPipePartName) that get a warning board.
/// </summary>
public enum publ_config
{
	pipeline_stoneroad = 1,
	pipeline_hall,
	pipeline_hall_slope_wall,
	pipeline_roof,
	pipeline_slit,
	pipeline_starry,
	pipeline_double_stone,
	pipeline_waterfall,
	pipeline_seaIcefloes,
	pipeline_snowhill,
}
