/*
 * Holds shared static game tables: ball ID lists, rack positions, cushion outline points, pocket
 * points and inner aim points for pockets, plus MathExtended's integer and fixed-point helpers.
 * init must run before the accessors, since the tables stay null until then and a getter would
 * throw or return null. Each table is built once behind a null check. The accessors hand out new
 * lists or new Points, so callers can change what they get without touching the tables.
 */
using UnityEngine;
using System.Collections;
using System;
using Object = UnityEngine.Object;
public class GameConstant
{
	public static string STATUS = "status";
	/** 请求成功  */
	public static int STATUS_SUCCESS = 0;

	/** 回合结束判定使用，到这个球数后打其他球算犯规 */
	public static int Final_Ball_NO = 8;

	/** 发球时默认打到几个球算正确 */
	public static int Hit_Ball_Count = 8;

	/** 白球 */
	public static int Cue_Ball_NO = 0;

	public static int ItemUse = 1;
	public static int ItemNotUse = 0;
	/// <summary>
	/// 成就命令
	/// </summary>
	public static int ACHIEVEMENT_CMD = 3500;

	private static ArrayList colour16Balls;// 16球ID集合
	/// <summary>
	/// Filled from colour16Balls by initBall. Both comparisons include Final_Ball_NO, so 8 is in
	/// both lists: minBalls gets 1 to 8 and maxBalls gets 8 to 14 and 16.
	/// </summary>
	private static ArrayList minBalls = null;
	private static ArrayList maxBalls = null;
	/// <summary>
	/// Sixteen rack positions where index n is ball n's spot, and index 0 matches Cue_Ball_NO.
	/// </summary>
	private static ArrayList allBallPoint;
	private static Point[] wallPoint = null;
	private static Point[] pocketPoint = null;
	private static Point[] aiPocketPoint = null;
	private static System.Random random = new System.Random ();

	public static ArrayList GetColour16Balls ()
	{
		return colour16Balls;
	}

	/// <summary>
	/// Repeated calls keep the first tables, because each builder returns early once its field is
	/// set.
	/// </summary>
	public static void init ()
	{
		initBall ();
		initWall ();
		initPocket ();
	}

	private static void initBall ()
	{
		if (colour16Balls == null) {
			colour16Balls = new ArrayList ();
			colour16Balls.Add (1);
			colour16Balls.Add (2);
			colour16Balls.Add (3);
			colour16Balls.Add (4);
			colour16Balls.Add (5);
			colour16Balls.Add (6);
			colour16Balls.Add (7);
			colour16Balls.Add (8);
			colour16Balls.Add (9);
			colour16Balls.Add (10);
			colour16Balls.Add (11);
			colour16Balls.Add (12);
			colour16Balls.Add (13);
			colour16Balls.Add (14);
			colour16Balls.Add (16);
		}
		if (minBalls == null) {
			minBalls = new ArrayList ();
			// Iterating the ArrayList as int unboxes each stored ID.
			foreach (int i in colour16Balls) {
				if (i <= Final_Ball_NO) {
					minBalls.Add (i);
				}
			}
		}
		if (maxBalls == null) {
			maxBalls = new ArrayList ();
			foreach (int i in colour16Balls) {
				if (i >= Final_Ball_NO) {
					maxBalls.Add (i);
				}
			}
		}
		// Ball 0 sits alone at x 355. The rack is five columns 24 apart at x 783 to 879 holding 1
		// to 5 balls. Balls in a column are 28 apart in y, and neighbouring columns are offset by
		// 14, which forms the triangle.
		if (allBallPoint == null) {
			allBallPoint = new ArrayList ();
			//-- 初始球桌状态
			Point ball0Spot = new Point (355, 276, true);
			Point ball1Spot = new Point (783, 276, true);
			Point ball2Spot = new Point (855, 262, true);
			Point ball3Spot = new Point (879, 220, true);
			Point ball4Spot = new Point (879, 276, true);
			Point ball5Spot = new Point (879, 332, true);
			Point ball6Spot = new Point (831, 304, true);
			Point ball7Spot = new Point (807, 262, true);
			Point ball8Spot = new Point (831, 276, true);
			Point ball9Spot = new Point (807, 290, true);
			Point ball10Spot = new Point (831, 248, true);
			Point ball11Spot = new Point (855, 290, true);
			Point ball12Spot = new Point (855, 234, true);
			Point ball13Spot = new Point (855, 318, true);
			Point ball14Spot = new Point (879, 248, true);
			Point ball15Spot = new Point (879, 304, true);
			allBallPoint.Add (ball0Spot);
			allBallPoint.Add (ball1Spot);
			allBallPoint.Add (ball2Spot);
			allBallPoint.Add (ball3Spot);
			allBallPoint.Add (ball4Spot);
			allBallPoint.Add (ball5Spot);
			allBallPoint.Add (ball6Spot);
			allBallPoint.Add (ball7Spot);
			allBallPoint.Add (ball8Spot);
			allBallPoint.Add (ball9Spot);
			allBallPoint.Add (ball10Spot);
			allBallPoint.Add (ball11Spot);
			allBallPoint.Add (ball12Spot);
			allBallPoint.Add (ball13Spot);
			allBallPoint.Add (ball14Spot);
			allBallPoint.Add (ball15Spot);
		}
	}

	/// <summary>
	/// Pocket order runs (127,504), (127,52), (570,40), (1010,52), (1010,504), (570,516).
	/// aiPocketPoint keeps that order with each point moved about 25 to 30 units toward the table,
	/// e.g. (127,504) to (154,476).
	/// </summary>
	private static void initPocket ()
	{
		if (pocketPoint == null) {
			//-- 根据物理坐标解析球桌洞坐标
			pocketPoint = new Point[6];
			Point p1 = new Point (127, 504, true);
			Point p2 = new Point (127, 52, true);
			Point p3 = new Point (570, 40, true);
			Point p4 = new Point (1010, 52, true);
			Point p5 = new Point (1010, 504, true);
			Point p6 = new Point (570, 516, true);
			pocketPoint [0] = p1;
			pocketPoint [1] = p2;
			pocketPoint [2] = p3;
			pocketPoint [3] = p4;
			pocketPoint [4] = p5;
			pocketPoint [5] = p6;
		}
		if (aiPocketPoint == null) {
			aiPocketPoint = new Point[6];
			Point p1 = new Point (154, 476, true);
			Point p2 = new Point (160, 82, true);
			Point p3 = new Point (570, 64, true);
			Point p4 = new Point (985, 76, true);
			Point p5 = new Point (985, 477, true);
			Point p6 = new Point (569, 489, true);

			aiPocketPoint [0] = p1;
			aiPocketPoint [1] = p2;
			aiPocketPoint [2] = p3;
			aiPocketPoint [3] = p4;
			aiPocketPoint [4] = p5;
			aiPocketPoint [5] = p6;
		}
	}

	/// <summary>
	/// Consecutive points trace the cushion outline: straight runs at x 140, y 62, x 998 and y 491,
	/// with jaw points between them bending out toward each pocket.
	/// </summary>
	private static void initWall ()
	{
		if (wallPoint == null) {
			//-- 根据物理坐标解析桌子的边缘坐标
			wallPoint = new Point[24];
			Point w1 = new Point (103, 491, true);
			Point w2 = new Point (140, 460, true);
			Point w3 = new Point (140, 93, true);
			Point w4 = new Point (103, 62, true);
			Point w5 = new Point (140, 25, true);
			Point w6 = new Point (171, 62, true);
			Point w7 = new Point (539, 62, true);
			Point w8 = new Point (559, 25, true);
			Point w9 = new Point (579, 25, true);
			Point w10 = new Point (599, 62, true);
			Point w11 = new Point (967, 62, true);
			Point w12 = new Point (998, 25, true);
			Point w13 = new Point (1035, 62, true);
			Point w14 = new Point (998, 93, true);
			Point w15 = new Point (998, 460, true);
			Point w16 = new Point (1035, 491, true);
			Point w17 = new Point (997, 528, true);
			Point w18 = new Point (967, 491, true);
			Point w19 = new Point (599, 491, true);
			Point w20 = new Point (579, 528, true);
			Point w21 = new Point (559, 528, true);
			Point w22 = new Point (539, 491, true);
			Point w23 = new Point (171, 491, true);
			Point w24 = new Point (140, 528, true);
			wallPoint [0] = w1;
			wallPoint [1] = w2;
			wallPoint [2] = w3;
			wallPoint [3] = w4;
			wallPoint [4] = w5;
			wallPoint [5] = w6;
			wallPoint [6] = w7;
			wallPoint [7] = w8;
			wallPoint [8] = w9;
			wallPoint [9] = w10;
			wallPoint [10] = w11;
			wallPoint [11] = w12;
			wallPoint [12] = w13;
			wallPoint [13] = w14;
			wallPoint [14] = w15;
			wallPoint [15] = w16;
			wallPoint [16] = w17;
			wallPoint [17] = w18;
			wallPoint [18] = w19;
			wallPoint [19] = w20;
			wallPoint [20] = w21;
			wallPoint [21] = w22;
			wallPoint [22] = w23;
			wallPoint [23] = w24;
		}
	}

	/// <summary>
	/// Returns a new list, so removing IDs from it leaves minBalls intact; maxAllBall works the
	/// same way.
	/// </summary>
	public static ArrayList minAllBall ()
	{
		ArrayList minList = new ArrayList ();
		foreach (int i in minBalls) {
			minList.Add (i);
		}
		return minList;
	}

	public static ArrayList maxAllBall ()
	{
		ArrayList maxList = new ArrayList ();
		foreach (int i in maxBalls) {
			maxList.Add (i);
		}
		return maxList;
	}

	/// <summary>
	/// Builds new Points on every call, 16 of them, rebuilt with the third argument false.
	/// </summary>
	public static Point[] resetInitBalls ()
	{
		//-- 重置初始球桌状态
		ArrayList tempList = new ArrayList ();
		foreach (Point p in allBallPoint) {
			tempList.Add (new Point (p.mXCoord, p.mYCoord, false));
		}
		Point[] ret = new Point[tempList.Count];
		for (int i = 0; i < ret.Length; i++) {
			ret [i] = new Point ((Point)tempList [i]);
		}
		return ret;
	}

	/// <summary>
	/// Builds the remaining-balls text, e.g. 3 gives "我还剩3个球".
	/// </summary>
	public static string tournamentMessage (int surplusBalls)
	{
		return "我还剩" + surplusBalls + "个球";
	}

	/// <summary>
	/// Each element is rebuilt with the third argument false; the pocket getters below follow the
	/// same pattern.
	/// </summary>
	public static Point[] getWallHighPoint ()
	{
		Point[] temp = new Point[wallPoint.Length];
		for (int i = 0; i < temp.Length; i++) {
			temp [i] = new Point (wallPoint [i].mXCoord, wallPoint [i].mYCoord, false);
		}
		return temp;
	}

	public static Point[] getPocketHighPoint ()
	{
		Point[] temp = new Point[pocketPoint.Length];
		for (int i = 0; i < temp.Length; i++) {
			temp [i] = new Point (pocketPoint [i].mXCoord, pocketPoint [i].mYCoord, false);
		}
		return temp;
	}

	public static Point[] getAIPocketHighPoint ()
	{
		Point[] temp = new Point[aiPocketPoint.Length];
		for (int i = 0; i < temp.Length; i++) {
			temp [i] = new Point (aiPocketPoint [i].mXCoord, aiPocketPoint [i].mYCoord, false);
		}
		return temp;
	}
}



/// <summary>
/// Integer helpers used by the fixed-point physics.
/// </summary>
public class MathExtended
{
	/// <summary>
	/// Range(int, int) excludes its max and the max here is n - 1, so n = 4 gives 0, 1 or 2.
	/// </summary>
	public static int getRandomInt (int n)
	{
		return UnityEngine.Random.Range (0, n - 1);
	}

	/// <summary>
	/// Range excludes its max, so max + 1 makes the result min..max.
	/// </summary>
	public static int randomIncludeMax (int min, int max)
	{
		return UnityEngine.Random.Range (min, max + 1);
	}

	/// <summary>
	/// Result is min..max-1. For example (0, 4) gives 0 to 3.
	/// </summary>
	public static int randomExcludeMax (int min, int max)
	{
		return UnityEngine.Random.Range (min, max);
	}

	/// <summary>
	/// Integer square root by Newton iteration: h = ceil((L/h + h)/2), repeated until h stops
	/// falling, returning the smallest h seen. Non-positive input gives 0. The start guess, chosen
	/// by magnitude bits, only changes how many steps run. For L = 100 the start is 7, then 11,
	/// then 10, and it returns 10.
	/// </summary>
	public static int sqrtClassic (long L)
	{
		if (L <= 0) {
			return 0;
		}
		long h;
		if ((L & 0xFFFF0000) > 0) {
			if ((L & 0xFF000000) > 0) {
				h = 0x3FFF;
			} else {
				h = 0x3FF;
			}
		} else {
			if ((L & 0xFF00) > 0) {
				h = 0x3F;
			} else {
				if (L > 4) {
					h = 7;
				} else {
					h = L;
				}
			}
		}
		long old = L;
		while (true) {
			long v1 = L / h + h;
			h = v1 >> 1;
			h += v1 & 1;
			if (old > h) {
				old = h;
			} else {
				return (int)old;
			}
		}
	}

	/// <summary>
	/// Squares are taken in long so large coordinate deltas don't overflow int; the result is in
	/// the same units as the points.
	/// </summary>
	public static int calculateDistance (Point firstPoint, Point secondPoint)
	{
		int X = firstPoint.mXCoord - secondPoint.mXCoord;
		int Y = firstPoint.mYCoord - secondPoint.mYCoord;
		return sqrtClassic (((long)Y * (long)Y) + ((long)X * (long)X));
	}

    /// <summary>
    /// Intersects segments m1 and m2 by Cramer's rule on the line forms, with each product shifted
    /// back into fixed point. P is written only when the point lies inside both segments' x and y
    /// ranges. Parallel lines (divider 0) and misses leave P unchanged, so the caller must preset P
    /// to detect a hit.
    /// </summary>
    public static void calculateIntersectionPoint(MathVector m1, MathVector m2, Point P) {
		int delta1Y = m1.mFromPoint.mYCoord - m1.mToPoint.mYCoord;
		int delta2Y = m2.mFromPoint.mYCoord - m2.mToPoint.mYCoord;
		int delta1X = m1.mToPoint.mXCoord - m1.mFromPoint.mXCoord;
		int delta2X = m2.mToPoint.mXCoord - m2.mFromPoint.mXCoord;
		int temp1 = (int)(((long)m1.mFromPoint.mXCoord * m1.mToPoint.mYCoord) >> Statics.FIXED_POINT_PRECISION) - (int)(((long)m1.mFromPoint.mYCoord * m1.mToPoint.mXCoord) >> Statics.FIXED_POINT_PRECISION);
		int temp2 = (int)((long)m2.mFromPoint.mXCoord * m2.mToPoint.mYCoord >> Statics.FIXED_POINT_PRECISION) - (int)((long)m2.mFromPoint.mYCoord * m2.mToPoint.mXCoord >> Statics.FIXED_POINT_PRECISION);
		int divider = (int)((long)delta1Y * delta2X >> Statics.FIXED_POINT_PRECISION) - (int)((long)delta2Y * delta1X >> Statics.FIXED_POINT_PRECISION);
		if (divider == 0) {
			return;
		}
		// The numerator is shifted left 24 bits before the division and the quotient shifted back
		// by FIXED_POINT_PRECISION, keeping fractional bits through the integer division.
		int x = (int)(((long)((int)((long)delta1X * temp2 >> Statics.FIXED_POINT_PRECISION) - (int)((long)delta2X * temp1 >> Statics.FIXED_POINT_PRECISION)) << 24) / divider >> Statics.FIXED_POINT_PRECISION);
		// For a vertical segment its exact x replaces the rounded result, and m2 wins if both are
		// vertical; the y overrides below do the same for horizontal segments.
		if (m1.mXComponent == 0) {
			x = m1.mFromPoint.mXCoord;
		}
		if (m2.mXComponent == 0) {
			x = m2.mFromPoint.mXCoord;
		}
		int min = m1.mFromPoint.mXCoord;
		int max = m1.mToPoint.mXCoord;
		// Each range test accepts either end order, so segments may point in any direction.
		if ((min <= max && x >= min && x <= max) || (min > max && x >= max && x <= min)) {
			int y = (int)(((long)((int)((long)temp1 * delta2Y >> Statics.FIXED_POINT_PRECISION) - (int)((long)temp2 * delta1Y >> Statics.FIXED_POINT_PRECISION)) << 24) / divider >> Statics.FIXED_POINT_PRECISION);
			if (m1.mYComponent == 0) {
				y = m1.mFromPoint.mYCoord;
			}
			if (m2.mYComponent == 0) {
				y = m2.mFromPoint.mYCoord;
			}
			min = m1.mFromPoint.mYCoord;
			max = m1.mToPoint.mYCoord;
			if ((min <= max && y >= min && y <= max) || (min > max && y >= max && y <= min)) {
				min = m2.mFromPoint.mXCoord;
				max = m2.mToPoint.mXCoord;
				if ((min <= max && x >= min && x <= max) || (min > max && x >= max && x <= min)) {
					min = m2.mFromPoint.mYCoord;
					max = m2.mToPoint.mYCoord;
					if ((min <= max && y >= min && y <= max) || (min > max && y >= max && y <= min)) {
						P.mXCoord = x;
						P.mYCoord = y;
					}
				}
			}
		}
	}

	public static int abs (int i)
	{
		return Mathf.Abs (i);
	}

	public static int min (int a, int b)
	{
		return System.Math.Min (a, b);
	}

	public static int max (int a, int b)
	{
		return System.Math.Max (a, b);
	}
}
