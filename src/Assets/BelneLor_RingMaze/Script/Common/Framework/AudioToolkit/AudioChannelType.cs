/// <summary>
/// Audio channel kinds Default, Music and Ambience, numbered zero to two.
/// </summary>
public enum AudioChannelType
{
	Default		= 0,
	Music		= 1,
	Ambience	= 2,
}
