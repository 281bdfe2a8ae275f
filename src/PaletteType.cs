/// <summary>
/// Chooses the palette list Palettes reads; unmatched values give campaign.
/// </summary>
public enum PaletteType {
	CAMPAIGN, ARCADE, PUZZLE
}
