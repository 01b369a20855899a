/// <summary>
/// Audio snapshot kinds LOBBY and PLAY; MAX follows as two, their count.
/// </summary>
public enum eAUDIO_SNAPSHOT_TYPE
{
	LOBBY		= 0,
	PLAY		= 1,
	MAX
}
