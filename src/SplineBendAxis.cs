/// <summary>
/// Three serializable choices of axis: x, y or z.
/// </summary>
[System.Serializable]
public enum SplineBendAxis{
	x,y,z
}
