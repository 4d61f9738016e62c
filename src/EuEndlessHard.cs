/// <summary>
/// Endless difficulty tiers valued 0 to 2; eu_none is 3, so an unset field holds eu_easy.
/// </summary>
public enum EuEndlessHard 
{
	eu_easy,
	eu_normal,
	eu_hard,
	eu_none,
}
