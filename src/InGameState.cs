/// <summary>
/// The match states; Playing, the only member, is the default.
/// </summary>
public enum InGameState {
	Playing
}
