/// <summary>
/// Vector math class which offers the possibility to move points, compute dot products, etc.
/// </summary>
public class MathVector
{
    /// <summary>
    /// Either point may be null. In that case the components stay 0 and the length is computed from
    /// them.
    /// </summary>
    public MathVector(Point A, Point B)
    {
        mFromPoint = A;
        mToPoint = B;
        if(A != null && B != null)
        {
            recalcCoordinates();
        }
        mLength = magnitude();
    }
    
    /// <summary>
    /// Special constructor which can be used to solve the problem of adding two points together.
    /// Use any method which accepts MathVector value instead of Point, Point, and you will in fact solve the problem.
    /// </summary>
    public MathVector(MathVector M)
    {
        // Both points are copied, so the new vector does not share points with M.
        mFromPoint = new Point(M.mFromPoint);
        mToPoint = new Point(M.mToPoint);
        
        recalcCoordinates();
        mLength = magnitude();
    }
    
    /// <summary>
    /// Overloaded to provide the necessary default public values which can be used
    /// in containers or default (0,0) vector.
    /// </summary>
    public MathVector()
    {
        // This leaves mLength and the components at 0, so a zero vector is consistent without a
        // call to magnitude.
        mFromPoint = new Point(0, 0, true);
        mToPoint = new Point(0, 0, true);
    }

    public MathVector(int x1, int y1, int x2, int y2, bool isFixedPoint)
    {
        mFromPoint = new Point(x1, y1, isFixedPoint);
        mToPoint = new Point(x2, y2, isFixedPoint);
        recalcCoordinates();
        mLength = magnitude();
    }
    
    /// <summary>
    /// Provides a vector using another one for the initial Point, and the second component in pixels/fixed numbers.
    /// </summary>
    public MathVector(Point start, int xComp, int yComp, bool isFixedPoint)
    {
        // The start point is shared with the caller rather than copied. The end point is a new
        // point.
        mFromPoint = start;
        mXComponent = xComp;
        mYComponent = yComp;
        if(!isFixedPoint)
        {
            // Pixel input is turned into 20:12 fixed point by shifting left by 12.
            mXComponent <<= Statics.FIXED_POINT_PRECISION;
            mYComponent <<= Statics.FIXED_POINT_PRECISION;
        }
        mToPoint = new Point(mFromPoint);
        // This passes the already shifted components with isFixedPoint; when that is false,
        // Point.moveRelative shifts them by 12 once more.
        mToPoint.moveRelative(mXComponent, mYComponent, isFixedPoint);
        mLength = magnitude();
    }
    
    /// <summary>
    /// Copy method which uses an external MathVector.
    /// </summary>
    ///
    /// <param name="M">External vector to copy</param>
    ///
    /// <returns>True for success, false for failure (some of the points is null)</returns>
    public bool copy(MathVector M)
    {
        // Only this vector's own points are checked. A null point in M still throws.
        if (mFromPoint == null || mToPoint == null)
            return false;

        // Coordinates are copied into the existing points, so other holders of these Point objects
        // see the change.
        mFromPoint.mXCoord = M.mFromPoint.mXCoord;
        mFromPoint.mYCoord = M.mFromPoint.mYCoord;
        mToPoint.mXCoord = M.mToPoint.mXCoord;
        mToPoint.mYCoord = M.mToPoint.mYCoord;
        mXComponent = M.mXComponent;
        mYComponent = M.mYComponent;
        // The length is copied, not recomputed, so it is only as correct as M's.
        mLength = M.mLength;

        return true;
    }

    /// <summary>
    /// More efficient copy method which uses two external points.
    /// </summary>
    ///
    /// <param name="start">Starting point to copy</param>
    /// <param name="end">Ending point to copy</param>
    ///
    /// <returns>True for success, false for failure (some of the points is null)</returns>
    public bool copy(Point start, Point end)
    {
        if (mFromPoint == null || mToPoint == null)
            return false;
        mFromPoint.mXCoord = start.mXCoord;
        mFromPoint.mYCoord = start.mYCoord;
        mToPoint.mXCoord = end.mXCoord;
        mToPoint.mYCoord = end.mYCoord;
        mXComponent = end.mXCoord - start.mXCoord;
        mYComponent = end.mYCoord - start.mYCoord;
        mLength = magnitude();
        return true;
    }

    /// <summary>
    /// Changes the current vector's values so it has no relative connection to the old ones.
    /// </summary>
    ///
    /// <param name="xComp">X component</param>
    /// <param name="yComp">Y component</param>
    public void reset(int xComp, int yComp)
    {
        if (mFromPoint == null || mToPoint == null)
            return;
        mXComponent = xComp;
        mYComponent = yComp;
        mToPoint.mXCoord = mFromPoint.mXCoord + xComp;
        mToPoint.mYCoord = mFromPoint.mYCoord + yComp;
        mLength = magnitude();
    }
    
    /// <summary>
    /// Relatively changes the current vector's values so it has a relative connection to the old ones.
    /// </summary>
    ///
    /// <param name="xComp">Relative X component</param>
    /// <param name="yComp">Relative Y component</param>
    public void resetRelative(int xComp, int yComp)
    {
        if (mFromPoint == null || mToPoint == null)
            return;
        mXComponent += xComp;
        mYComponent += yComp;
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent;
        mLength = magnitude();
    }
    
    /// <summary>
    /// Normalizes (unitizes) vector components.
    /// </summary>
    public void normalize()
    {
        // A zero vector is left as it is. A length of 4096 is already unit in 20:12.
        if(mLength == 0 || mLength == 4096) // (2^12)
        {
            return;
        } 
        // Components are divided by the length in fixed point. For example, (12288, 16384) with
        // length 20480 becomes (2457, 3276), about (0.6, 0.8).
        mXComponent = (int)(((long) mXComponent << 24) / mLength >> Statics.FIXED_POINT_PRECISION);
        mYComponent = (int)(((long) mYComponent << 24) / mLength >> Statics.FIXED_POINT_PRECISION);
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent;
        mLength = 4096;
    }
    
    /// <summary>
    /// Normal (perpendicular) version of current vector.
    /// </summary>
    public void normal()
    {
        // This rotates the vector by 90 degrees. mLength is not updated, because a rotation keeps
        // the length.
        int xComp = mXComponent;
        mXComponent = -mYComponent;
        mYComponent = xComp;
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + xComp;
    }
    
    /// <summary>
    /// Dot product of current and other vector. The dot product between two normalized vectors is actually the cosine of the angle between them.
    /// </summary>
    ///
    /// <param name="mV">Other vector</param>
    ///
    /// <returns>Value of dot product in 20:12-bit fixed point representation.</returns>
    public int dot(MathVector mV)
    {
        // Each product is computed in long and shifted back by 12, so the result stays in 20:12. A
        // single product above 2^31 after the shift wraps.
        int xComp = (int) ((long)mXComponent * (long)mV.mXComponent >> Statics.FIXED_POINT_PRECISION);
        int yComp = (int) ((long)mYComponent * (long)mV.mYComponent >> Statics.FIXED_POINT_PRECISION);
        return xComp + yComp;
    }

    /// <summary>
    /// Dot product of current vector and a direction given by its components.
    /// </summary>
    public int dot(int xComponent, int yComponent)
    {
        int xComp = (int)((long)mXComponent * (long)xComponent >> Statics.FIXED_POINT_PRECISION);
        int yComp = (int)((long)mYComponent * (long)yComponent >> Statics.FIXED_POINT_PRECISION);
        return xComp + yComp;
    }

    /// <summary>
    /// Computes the magnitude of current vector.
    /// </summary>
    ///
    /// <returns>Numbers of pixels the vector is long.</returns>
    public int magnitude()
    {
        // Axis-aligned vectors skip the square root.
        if (mXComponent == 0)
        {
            return mYComponent >= 0 ? mYComponent : -mYComponent;
        }
        if (mYComponent == 0)
        {
            return mXComponent >= 0 ? mXComponent : -mXComponent;
        }
		// The sum of the squares is in 24-bit fractional scale. Its integer root returns the
		// length in 20:12.
		long xSquared = ((long) mXComponent * (long) mXComponent);
		long ySquared = ((long) mYComponent * (long) mYComponent);
		long sum = xSquared + ySquared;
		
        return MathExtended.sqrtClassic(sum);
    }
    
    /// <summary>
    /// Recalculates vector (X,Y) components given new mFromPoint, and mToPoint values.
    /// </summary>
    public void recalcCoordinates()
    {
        mXComponent = mToPoint.mXCoord - mFromPoint.mXCoord;
        mYComponent = mToPoint.mYCoord - mFromPoint.mYCoord;
    }
	
    /// <summary>
    /// Increases the vector by a multiplier factor.
    /// </summary>
    ///
    /// <param name="multiplier">Multiplier in 20:12-bit fixed point</param>
    /// <param name="isFixedPoint">Explains if we should use integer or fixed-point arithmetic.</param>
    public void mul(int multiplier, bool isFixedPoint)
    {
        if (isFixedPoint)
        {
            // The fixed-point multiplier is applied as a 20:12 product. For example, 2457 scales
            // each component by about 0.6.
            mToPoint.moveAbsolute(mFromPoint.mXCoord + (int) ((long) mXComponent * (long) multiplier >> Statics.FIXED_POINT_PRECISION),
                mFromPoint.mYCoord + (int) ((long) mYComponent * (long) multiplier >> Statics.FIXED_POINT_PRECISION), true);
        }
        else
        {
            mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent * multiplier;
            mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent * multiplier;
        }

        // Components are rebuilt from the points so that they match any rounding in the new end
        // point.
        mXComponent = mToPoint.mXCoord - mFromPoint.mXCoord;
        mYComponent = mToPoint.mYCoord - mFromPoint.mYCoord;
        mLength = magnitude();
    }
    
    /// <summary>
    /// Adds two vectors together (linear combination).
    /// </summary>
    ///
    /// <param name="M">Other vector</param>
    public void add(MathVector M)
    {
        mXComponent += M.mXComponent;
        mYComponent += M.mYComponent;
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent;
        mLength = magnitude();
    }
    
    /// <summary>
    /// Subs two vectors together (linear combination).
    /// </summary>
    ///
    /// <param name="M">Other vector</param>
    public void sub(MathVector M)
    {
        mXComponent -= M.mXComponent;
        mYComponent -= M.mYComponent;
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent;
        mLength = magnitude();
    }

    /// <summary>
    /// More efficient sub method, but should be used only when vector length is not essential, or if optimized.
    /// </summary>
    ///
    /// <param name="M">Other vector</param>
    public void subWithoutMagnitude(MathVector M)
    {
        // mLength is left stale, so a caller must not read it afterwards.
        mXComponent -= M.mXComponent;
        mYComponent -= M.mYComponent;
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent;
    }
    
    /// <summary>
    /// Moves the point to new location keeping the size, i.e. it resets the start and end points to given position, and sets the end position
    /// to given position plus X,Y components which are unchanged
    /// </summary>
    ///
    /// <param name="P">New point the beginning of the line shall be set to.</param>
    public void move(Point P)
    {
        // Both points are moved while the components stay as they are. mLength still matches them.
        mFromPoint.mXCoord = P.mXCoord;
        mFromPoint.mYCoord = P.mYCoord;
        mToPoint.mXCoord = P.mXCoord + mXComponent;
        mToPoint.mYCoord = P.mYCoord + mYComponent;
    }

    /// <summary>
    /// Moves the point to new absolute location keeping the size, i.e. it resets the start and end points to given position, and sets the end position.
    /// </summary>
    ///
    /// <param name="x">x coordinate (20:12-bit if isFixedPoint)</param>
    /// <param name="y">y coordinate (20:12-bit if isFixedPoint)</param>
    /// <param name="isFixedPoint">Explains if we should use integer or fixed-point arithmetic.</param>
    public void moveAbsolute(int x, int y, bool isFixedPoint)
    {
        if (!isFixedPoint)
        {
            x <<= Statics.FIXED_POINT_PRECISION;
            y <<= Statics.FIXED_POINT_PRECISION;
        }
        mFromPoint.mXCoord = x;
        mFromPoint.mYCoord = y;
        mToPoint.mXCoord = x;
        mToPoint.mYCoord = y;
        mToPoint.mXCoord += mXComponent;
        mToPoint.mYCoord += mYComponent;
    }

    /// <summary>
    /// Moves the point to new relative location keeping the size, i.e.
    /// It resets the start and end points by given position, and sets the end position.
    /// </summary>
    ///
    /// <param name="x">x coordinate increase (20:12-bit if isFixedPoint)</param>
    /// <param name="y">y coordinate increase (20:12-bit if isFixedPoint)</param>
    public void moveRelative(int x, int y, bool isFixedPoint)
    {
        if (!isFixedPoint)
        {
            x <<= Statics.FIXED_POINT_PRECISION;
            y <<= Statics.FIXED_POINT_PRECISION;
        }
        mFromPoint.mXCoord += x;
        mFromPoint.mYCoord += y;
        mToPoint.mXCoord += x;
        mToPoint.mYCoord += y;
    }
    
    /// <summary>
    /// Reverses the current vector (makes its direction opposite keeping the old size).
    /// </summary>
    public void reverse()
    {
        // The length is unchanged and is not recomputed.
        mXComponent = -mXComponent;
        mYComponent = -mYComponent;
        mToPoint.mXCoord = mFromPoint.mXCoord + mXComponent;
        mToPoint.mYCoord = mFromPoint.mYCoord + mYComponent;
    }
    
    /// <summary>
    /// Internal storage of starting point.
    /// </summary>
    public Point mFromPoint;
    
    /// <summary>
    /// Internal storage of ending point.
    /// </summary>
    public Point mToPoint;
    
    /// <summary>
    /// Internal storage of X component of vector.
    /// </summary>
    public int mXComponent;
    
    /// <summary>
    /// Internal storage of Y component of vector.
    /// </summary>
    public int mYComponent;
    
    /// <summary>
    /// Internal storage of the vector magnitude (length).
    /// </summary>
    public int mLength;
}
