/// <summary>
/// Ball states NONE, IDLE and HIT; MAX follows as three, their count.
/// </summary>
public enum eBALL_STATE
{
	NONE	= 0,
	IDLE	= 1,
	HIT		= 2,

	MAX,
}
