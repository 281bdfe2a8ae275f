/// <summary>
/// Points of a Layout rectangle, row by row from the top (+z) left (-x).
/// </summary>
public enum LayoutPointType
{
	TOP_LEFT, TOP, TOP_RIGHT, LEFT, CENTER, RIGHT, BOTTOM_LEFT, BOTTOM, BOTTOM_RIGHT
}
