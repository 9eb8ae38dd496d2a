/// <summary>
/// Static hand-off of the page's game choice and images to later scenes.
/// </summary>
public class LoadHelper
{
    public static string _leftImage;
    public static string _rightImage;

    public static int pageNumber = -1;
    public static string selectedGameName = string.Empty;
}
