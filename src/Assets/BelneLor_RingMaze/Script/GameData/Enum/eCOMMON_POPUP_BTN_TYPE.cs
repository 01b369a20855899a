/// <summary>
/// Common popup button types ONE and TWO, implicitly numbered zero and one.
/// </summary>
public enum eCOMMON_POPUP_BTN_TYPE
{
	ONE,
	TWO,
}
