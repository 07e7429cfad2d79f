/// <summary>
/// Button values taken from E_BitTournamentRegButton and FPDefineMC.ME_TourOptionType, cast to int.
/// </summary>
public enum E_BitTournamentButton
{
	ReBuy_Double = (int)E_BitTournamentRegButton.ReBuy_Double,
	ReEntry_Double = (int)FPDefineMC.ME_TourOptionType.DOUBLE,
}
