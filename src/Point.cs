/*
 * Stores a 2D position as integers in fixed point with 12 fractional bits, converting whole units
 * on request, and fills MathVector objects with the difference of two points.
 */
using UnityEngine;

public class Point
{
	public int mXCoord;
	public int mYCoord;
	
  public Point(int x, int y, bool isFixedPoint)
  {
    moveAbsolute(x, y, isFixedPoint);
  }

  public Point(Point P)
  {
    copy(P);
  }

  public void copy(Point P)
  {
    mXCoord = P.mXCoord;
    mYCoord = P.mYCoord;
  }

  public MathVector sub(Point P)
  {
    return new MathVector(P, this);
  }

  public void sub(Point P, MathVector M)
  {
    M.mFromPoint.mXCoord = P.mXCoord;
    M.mFromPoint.mYCoord = P.mYCoord;
    M.mToPoint.mXCoord = mXCoord;
    M.mToPoint.mYCoord = mYCoord;
    M.mXComponent = (mXCoord - P.mXCoord);
    M.mYComponent = (mYCoord - P.mYCoord);
    M.mLength = M.magnitude();
  }
  public void subWithoutVectorMagnitude(Point P, MathVector M)
  {
    M.mFromPoint.mXCoord = P.mXCoord;
    M.mFromPoint.mYCoord = P.mYCoord;
    M.mToPoint.mXCoord = mXCoord;
    M.mToPoint.mYCoord = mYCoord;
    M.mXComponent = (mXCoord - P.mXCoord);
    M.mYComponent = (mYCoord - P.mYCoord);
    // mLength is left at -1 instead of a computed magnitude, so it must not be read from this
    // vector until it is set.
    M.mLength = -1;
  }


  public void moveAbsolute(int x, int y, bool isFixedPoint)
  {
    if (isFixedPoint)
    {
      mXCoord = x;
      mYCoord = y;
    }
    else
    {
      // Whole units are shifted into fixed point: moveAbsolute(3, 5, false) stores 12288 and
      // 20480.
      mXCoord = x << Statics.FIXED_POINT_PRECISION;
      mYCoord = y << Statics.FIXED_POINT_PRECISION;
    }
  }

  public void moveRelative(int x, int y, bool isFixedPoint)
  {
    if (isFixedPoint)
    {
      mXCoord += x;
      mYCoord += y;
    }
    else
    {
      mXCoord += x << Statics.FIXED_POINT_PRECISION;
      mYCoord += y << Statics.FIXED_POINT_PRECISION;
    }
  }
}
