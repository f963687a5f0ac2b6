/*
 * Converts between Vector2 and Point; the int casts truncate toward zero, so (2.7, -1.9) becomes
 * (2, -1).
 */
using UnityEngine;

public class VectorTranslator {

	public static Point Vector2ToPoint(Vector2 origin){
		return new Point((int)origin.x, (int)origin.y, true);
	}
	
	public static Vector2 PointToVector2(Point p){
		return new Vector2 (p.mXCoord, p.mYCoord);
	}

}
