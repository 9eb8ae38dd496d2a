/// <summary>
/// The side of the page, left or right, where a PageAreaDefinition's area lies.
/// </summary>
public enum PageSide {
    LEFT,
    RIGHT
}
