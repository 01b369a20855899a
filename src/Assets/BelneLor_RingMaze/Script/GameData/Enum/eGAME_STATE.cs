/// <summary>
/// Game states numbered zero to seven, with MAX set to eight, their count.
/// </summary>
public enum eGAME_STATE
{
	NONE		= 0,
	STANDBY		= 1,
	INPUT		= 2,
	PLAY		= 3,
	CREATE		= 4,
	CLEAR		= 5,
	RESULT		= 6,
	FAIL		= 7,
	MAX			= 8,
}
