/// <summary>
/// Marks whether an audio sub-item refers to a clip or to another item.
/// </summary>
public enum AudioSubItemType
{
	Clip	= 0,
	Item	= 1,
}
