/*
 * Holds a table object's position and per-step displacement in fixed point: mMovement runs from
 * the current position (mFromPoint) to the next one (mToPoint), with mXComponent and mYComponent
 * as the step. setSpeed starts or stops motion, and the mIsMoving flag it sets gates both stepping
 * methods. move advances the start point by a scaled step and then shrinks the step for friction,
 * while moveWithoutFriction slides the whole segment forward unchanged.
 */
using UnityEngine;
using System;

public class MovableObject
{
  public int mType;            //Ball, Pocket, Bouncer, Wheel, Hole, Spilling
  public MathVector mMovement;
  public MathVector smSpinForwardVector;
  public int mRadius;
  public int mMass;
  public bool mIsMoving;
  public bool mIsPocketed;
  /// <summary>
  /// Pocket radius in fixed point: 10 &lt;&lt; 12 gives 40960.
  /// </summary>
  private static int POCKET_RADIUS = Statics.POCKET_RADIUS << Statics.FIXED_POINT_PRECISION;

  public MovableObject(Point center)
  {
    mType = Statics.TYPE_POCKET;
    mRadius = POCKET_RADIUS;
    // A pocket starts with a zero-length movement whose two ends are both the center.
    mMovement = new MathVector(center, center);
    smSpinForwardVector = new MathVector();
  }
  
  public MovableObject()
  {
    smSpinForwardVector = new MathVector();
  }

  public void setSpeed(int xSpeed, int ySpeed)
  {
    mMovement.reset(xSpeed, ySpeed);
    smSpinForwardVector.reset(0, 0);
    // Either nonzero component marks the object as moving; both zero makes move and
    // moveWithoutFriction return at once.
    mIsMoving = xSpeed != 0 || ySpeed != 0;
  }

  public void moveRelative(int x, int y, bool isFixedPoint)
  {
    mMovement.mFromPoint.moveRelative(x, y, isFixedPoint);
    mMovement.move(mMovement.mFromPoint);
  }

  public void moveAbsolute(int x, int y, bool isFixedPoint)
  {
    mMovement.mFromPoint.moveAbsolute(x, y, isFixedPoint);
    mMovement.move(mMovement.mFromPoint);
  }

  public void moveAbsolute(Point P)
  {
    mMovement.move(P);
  }

  //Apply movement vector to "mFromPoint", apply friction to both mFromPoint & mToPoint
  public void move(int friction, int multiplier)
  {
    if (!mIsMoving)
    {
      return;
    }

    // The product is taken in long so component times multiplier cannot overflow int; the
    // multiplier has 12 fractional bits, so 4096 moves by the full step and 2048 by half.
    mMovement.mFromPoint.moveRelative(
                                      (int)(((long)mMovement.mXComponent * multiplier) >> Statics.FIXED_POINT_PRECISION),
                                      (int)(((long)mMovement.mYComponent * multiplier) >> Statics.FIXED_POINT_PRECISION),
                                      true
                                     );
    int xSign = mMovement.mXComponent > 0 ? 1 : -1;
    int ySign = mMovement.mYComponent > 0 ? 1 : -1;
    int flatAbsFriction = 20;
    if (mMovement.mXComponent != 0)
    {
      if (Math.Abs(mMovement.mXComponent) < flatAbsFriction)
      {
        mMovement.mXComponent = 0;
      }
      else
      {
        // Both axes divide by the old mLength, which is recomputed only afterwards, so the cut of
        // 20 is shared in proportion: components 300 and 400 with mLength 500 lose 12 and 16,
        // giving 288 and 384. A component smaller than 20 is zeroed instead.
        mMovement.mXComponent -= xSign * ((flatAbsFriction * Math.Abs(mMovement.mXComponent)) / mMovement.mLength);
      }
    }
    if (mMovement.mYComponent != 0)
    {
      if (Math.Abs(mMovement.mYComponent) < flatAbsFriction)
      {
        mMovement.mYComponent = 0;
      }
      else
      {
        mMovement.mYComponent -= ySign * ((flatAbsFriction * Math.Abs(mMovement.mYComponent)) / mMovement.mLength);
      }
    }
    mMovement.mLength = mMovement.magnitude();
    mMovement.mToPoint.mXCoord = mMovement.mFromPoint.mXCoord + mMovement.mXComponent;
    mMovement.mToPoint.mYCoord = mMovement.mFromPoint.mYCoord + mMovement.mYComponent;
  }

  //Apply movement vector to "mFromPoint & mToPoint", DON'T apply friction
  public void moveWithoutFriction()
  {
    if (!mIsMoving)
    {
      return;
    }
    // The old end point becomes the new start and the end moves one more step, so the step itself
    // never shrinks here.
    mMovement.mFromPoint.mXCoord = mMovement.mToPoint.mXCoord;
    mMovement.mFromPoint.mYCoord = mMovement.mToPoint.mYCoord;

    mMovement.mToPoint.mXCoord += mMovement.mXComponent;
    mMovement.mToPoint.mYCoord += mMovement.mYComponent;
  }
}
