/// <summary>
/// Four directions numbered zero to three, with NONE set to minus one.
/// </summary>
public enum eDIRECTION_TYPE
{
	NONE = -1,
	UP = 0,
	DOWN = 1,
	LEFT = 2,
	RIGHT = 3,
}
