using System.Globalization;

/// <summary>
/// Parses numbers from data files and object names; fields may carry a leading space or a
/// trailing '\r', and the invariant culture keeps '.' as the decimal point on every device.
/// </summary>
public class ConvertType
{
	public static int ToInt(string str)
	{
		return int.Parse(str.Trim(), CultureInfo.InvariantCulture);
	}

	public static float ToFloat(string str)
	{
		return float.Parse(str.Trim(), CultureInfo.InvariantCulture);
	}
}
