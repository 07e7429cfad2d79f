// 로그인/접속 패킷의 bLanguage 로 보내진다: FPDefine.MD_LANGUAGE_* 와 같은 값
public enum E_LANGUAGE
{
	eLanguage_Kor = FPDefine.MD_LANGUAGE_KR,
	eLanguage_Eng = FPDefine.MD_LANGUAGE_EN,
	eLanguage_Chn_TC = FPDefine.MD_LANGUAGE_CH,
	eLanguage_Chn_SC = FPDefine.MD_LANGUAGE_CHS,
}
