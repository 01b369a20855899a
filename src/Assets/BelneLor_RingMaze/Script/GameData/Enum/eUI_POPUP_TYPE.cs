/// <summary>
/// UI popup types NONE, MAIN and SUB, numbered zero to two.
/// </summary>
public enum eUI_POPUP_TYPE
{
	NONE	= 0,
	MAIN	= 1,
	SUB		= 2,	
}
