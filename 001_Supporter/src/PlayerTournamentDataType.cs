// bParticipated: 0 미등록, 등록 이후 값이 커진다
public enum PlayerTournamentDataType
{
	NotRegistered = 0,
	Registering = 1,
	Busted = 2,
}
