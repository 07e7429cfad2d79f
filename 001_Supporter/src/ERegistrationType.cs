// bRegistrationType 비트(OR 로 묶어 검사)
public enum ERegistrationType
{
	eRegistrationType_BuyinFailed = 0x01,
	eRegistrationType_PasswordFailed = 0x02,
	eRegistrationType_PoorState = 0x04,
}
