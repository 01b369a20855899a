/*
 * Defines signed direction and enable/disable condition values for playing animations or tweens.
 * Negative values pair with reverse, positive values with forward, and zero means toggle or no
 * action.
 */
#pragma warning disable 1591
namespace AnimationOrTween
{
[DoNotObfuscateNGUI]
public enum Direction : int
{
	Reverse = -1,
	Toggle =  0,
	Forward =  1,
}

[DoNotObfuscateNGUI]
public enum DisableCondition : int
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

[DoNotObfuscateNGUI]
public enum EnableCondition : int
{
	DoNothing = 0,
	EnableThenPlay = 1,
	IgnoreDisabledState = 2,
}
}
