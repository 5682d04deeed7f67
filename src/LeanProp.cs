/// <summary>
/// Enumerates ten properties: positions, single axes, local axes, scale and color.
/// </summary>
public enum LeanProp {
		position, localPosition, x, y, z, localX, localY, localZ, scale, color
	}
