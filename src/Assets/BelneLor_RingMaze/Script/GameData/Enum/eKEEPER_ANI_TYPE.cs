/// <summary>
/// Keeper animation kinds: IDLE is zero and HIT is one.
/// </summary>
public enum eKEEPER_ANI_TYPE
{
	IDLE	= 0,
	HIT		= 1,
}
