/// <summary>
/// The two kinds of area that a PageAreaDefinition can have.
/// </summary>
public enum PageAreaType {
    GAME,
    IMAGE
}
