/// <summary>
/// Holds a page's area definitions in one serializable field, areaDefinitions.
/// </summary>
[System.Serializable]
public class PageAreaJsonHelper {
    public PageAreaDefinition[] areaDefinitions;
}
