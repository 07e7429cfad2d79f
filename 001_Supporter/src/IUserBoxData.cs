/// <summary>
/// The user a profile box shows: user number, money kind and game kind.
/// </summary>
public interface IUserBoxData
{
	int GetUSN();
	bool GetMoneyType();
	byte GetGameKind();
}
