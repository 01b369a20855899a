/// <summary>
/// Main states NONE to GAME, numbered zero to three; MAX follows as four.
/// </summary>
public enum eMAIN_STATE
{
	NONE				= 0,
	START_LOADING		= 1,
	LOBBY				= 2,
	GAME				= 3,
	MAX
}
