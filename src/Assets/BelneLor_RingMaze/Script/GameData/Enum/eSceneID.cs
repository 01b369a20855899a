/// <summary>
/// Scene의 값을 지정해주는 enum
/// </summary>
public enum eSceneID
{
	NONE			= 0,
	IntroScene		= 1,
	GameScene		= 2,
}
