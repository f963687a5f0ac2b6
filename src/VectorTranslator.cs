using UnityEngine;

public class VectorTranslator {

	/// <summary>
	/// Fractions are cut toward zero, so (2.9, -1.7) becomes (2, -1).
	/// </summary>
	public static Point Vector2ToPoint(Vector2 origin){
		Point to = new Point((int)origin.x, (int)origin.y, true);

		return to;
	}
	
	public static Vector2 PointToVector2(Point p){
		Vector2 to = new Vector2 (p.mXCoord, p.mYCoord);
		
		return to;
	}

}
