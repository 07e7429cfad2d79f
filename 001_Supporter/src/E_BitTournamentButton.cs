public enum E_BitTournamentButton
{
	ReBuy_Double = E_BitTournamentRegButton.ReBuy_Double,
	ReEntry_Double = E_BitTournamentRegButton.ReBuy_Double,
}
