/// <summary>
/// Keeper animation image kinds: two idle images and one hit image.
/// </summary>
public enum eKEEPER_ANI_IMAGE_TYPE
{
	IDLE_1	= 0,
	IDLE_2	= 1,
	HIT		= 2,
}
