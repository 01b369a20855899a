/// <summary>
/// UI 프리팹 및 클래스별 key값
/// </summary>
public enum eUIKey
{
	NONE			= 0,
	LOGO			= 1,
	MAIN			= 2,
	OPTION			= 3,

	BALL_SKIN_SHOP	= 4,
	
	CHEER			= 5,
	COUNTRY			= 6,
	TEAM_NAME		= 7,
	RANKING			= 8,
	COMMON_POPUP	= 9,
	INDICATOR		= 10,
}
