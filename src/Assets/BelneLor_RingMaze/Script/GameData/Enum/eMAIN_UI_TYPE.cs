/// <summary>
/// Main UI kinds numbered zero to two; NONE is minus one, outside that range.
/// </summary>
public enum eMAIN_UI_TYPE
{
	MAIN		= 0,
	INGAME		= 1,
	RESULT		= 2,
	NONE		= -1,
}
