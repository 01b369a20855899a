/// <summary>
/// Keeper states numbered zero to five; MAX follows as six, their count.
/// </summary>
public enum eKEEPER_STATE
{
	NONE	= 0,
	CREATE	= 1,
	IDLE	= 2,
	HIT		= 3,
	DIE		= 4,
	EXIT	= 5,

	MAX,
}
