/// <summary>
/// Kind of hostile animal; Scenes sizes its BearSound or WolfSound slots by it.
/// </summary>
public enum AnimalsType {
	Bear,
	Wolf
}
