/// <summary>
/// Widths of the four edges of a rectangle (padding).
/// </summary>
public struct GLRectEdge
{
	public float left;
	public float top;
	public float right;
	public float bottom;

	public static readonly GLRectEdge zero = new GLRectEdge(0.0f, 0.0f, 0.0f, 0.0f);

	public GLRectEdge(float fLeft, float fTop, float fRight, float fBottom)
	{
		left = fLeft;
		top = fTop;
		right = fRight;
		bottom = fBottom;
	}

	/// <summary>
	/// Exact float comparison of all four edges, with no tolerance.
	/// </summary>
	public static bool operator ==(GLRectEdge a, GLRectEdge b)
	{
		return a.left == b.left && a.top == b.top && a.right == b.right && a.bottom == b.bottom;
	}

	public static bool operator !=(GLRectEdge a, GLRectEdge b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is GLRectEdge && this == (GLRectEdge)obj;
	}

	public override int GetHashCode()
	{
		// Multiplication binds before ^, so the edges are weighted 1, 3, 7 and 11; (1,0,0,0) and
		// (0,1,0,0) therefore hash differently.
		return left.GetHashCode() ^ top.GetHashCode() * 3 ^ right.GetHashCode() * 7 ^ bottom.GetHashCode() * 11;
	}
}
