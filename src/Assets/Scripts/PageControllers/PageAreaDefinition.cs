/*
 * One area on a page: its rectangle, side, type and image names.
 */
using UnityEngine;

[System.Serializable]
public class PageAreaDefinition {
    public Rect area;
    public PageSide side;
    public PageAreaType type;
    public string leftImage;
    public string rightImage;
}
