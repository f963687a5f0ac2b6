/*
 * Detects and resolves collisions for billiard balls that move in discrete steps, using 20:12
 * fixed-point integers throughout. calculateAimCarefully and calculateAim drive the search. On
 * each step they ask the detect and moveBack methods for the fraction of the ball's current
 * movement vector at which it would first touch another ball, a pocket, a wall edge or a wall
 * corner. They keep the smallest fraction, move the ball there and, when asked, pass the pair to
 * react to change velocities. Those fractions use 4096 for the whole step and int.MaxValue for no
 * contact. Every method shares the static scratch vectors and point declared below instead of
 * allocating, so one call may overwrite what another left there, and calls must not overlap, for
 * instance from two threads.
 */
using System;
using UnityEngine;

/// <summary>
/// Class responsible for billiards computations.
/// </summary>
public class GamePhysics
{
    public GamePhysics()
    {
    }

	/// <summary>
	/// Codes for the kind of contact. calculateAim sets them, and react switches on them for
	/// OBJECT, WALL and CORNER, while calculateAim also yields POCKET.
	/// </summary>
	public const int COLLISION_OBJECT = 0;
	public const int COLLISION_WALL = 1;
	public const int COLLISION_CIRCLE_WALL = 2;
	public const int COLLISION_POCKET = 3;
	public const int COLLISION_OBSTACLE = 4;
	public const int COLLISION_CORNER = 5;
	
	/// <summary>
    /// Type of the currently detected collision.
    /// </summary>
    public static int smCurrentCollisionType = -1;

    /// <summary>
    /// Vector container used to prevent the "new" operator when normalizing a movement vector.
    /// </summary>
    public static MathVector smNormalizedContainer = new MathVector();

    /// <summary>
    /// Vector container used to prevent the "new" operator when computing a vector between two centers.
    /// </summary>
    public static MathVector smBetweenCentersContainer = new MathVector();

    /// <summary>
    /// Vector container used to prevent the "new" operator for numerous vector computations.
    /// </summary>
    public static MathVector smSomeOtherVectorContainer = new MathVector();

    /// <summary>
    /// Vector container used to prevent the "new" operator and keep the old information inside the ball.
    /// </summary>
    public static MathVector smFirstballVectorContainer = new MathVector();

    /// <summary>
    /// Point container used to prevent the "new" operator for numerous point computations.
    /// </summary>
    public static Point smSomePointContainer = new Point(0, 0, true);

    /// <summary>
    /// Treats secondObject as standing still and returns, in 20:12, the fraction of firstBall's
    /// movement covered before the two circles first touch, or int.MaxValue for no contact within
    /// this step. The path is cast as a ray. A is how far along the ray the other centre projects,
    /// and bcsq - asq is the squared distance from the ray to that centre. The square root of the
    /// radius sum squared minus that distance says how far before A the contact comes.
    /// </summary>
    public static int detectDynamicStaticCollision(Ball firstBall, MovableObject secondObject)
	{
		// Absolute movement components widen the box test below, so that any centre the ball could
		// reach during the step stays inside it.
		int xRange = firstBall.mMovement.mXComponent;
		if (xRange < 0)
		    xRange = -xRange;
		int yRange = firstBall.mMovement.mYComponent;
		if (yRange < 0)
		    yRange = -yRange;
		// firstBall always uses Statics.RADIUS while the other object supplies its own mRadius, so
		// the same test serves both balls and pockets.
		int totalRadius = Statics.RADIUS + secondObject.mRadius;
		
		// Cheap axis-aligned rejection before any multiplication: on both axes the start point
		// must lie within the radius sum plus the step's extent of the other centre.
		if(firstBall.mMovement.mFromPoint.mXCoord >= secondObject.mMovement.mFromPoint.mXCoord - totalRadius - xRange &&
			firstBall.mMovement.mFromPoint.mXCoord <= secondObject.mMovement.mFromPoint.mXCoord + totalRadius + xRange &&
				firstBall.mMovement.mFromPoint.mYCoord >= secondObject.mMovement.mFromPoint.mYCoord - totalRadius - yRange &&
			firstBall.mMovement.mFromPoint.mYCoord <= secondObject.mMovement.mFromPoint.mYCoord + totalRadius + yRange)
		{
		}
		else
			return int.MaxValue;
		// The object is rejected when the gap between the two (the distance between the centres
		// less both radii) is longer than the step.
		if(firstBall.distance(secondObject) > firstBall.mMovement.mLength)
		{
			return int.MaxValue;
		}
		
		// copy fails only when the container's points are null, and the container is then replaced
		// by a fresh vector. Normalizing makes the dot product below a length measured along the
		// path.
		if(!smNormalizedContainer.copy(firstBall.mMovement))
		    smNormalizedContainer = new MathVector(firstBall.mMovement);
		smNormalizedContainer.normalize();
		secondObject.mMovement.mFromPoint.sub(firstBall.mMovement.mFromPoint, smBetweenCentersContainer);
		// A is the distance along the path to the point closest to the other centre. Zero or
		// negative means the other object is level with or behind the start, so the ball is not
		// heading toward it.
		int A = smNormalizedContainer.dot(smBetweenCentersContainer);
		
		if(A <= 0)
		{
			return int.MaxValue;
		}

		// Squares are taken in long and shifted back by 12 so they stay in 20:12. By Pythagoras,
		// bcsq - asq is the squared distance from the path line to the other centre.
		int bcsq = (int)((long)smBetweenCentersContainer.mLength * (long)smBetweenCentersContainer.mLength >> Statics.FIXED_POINT_PRECISION);
		int asq = (int)((long)A * (long)A >> Statics.FIXED_POINT_PRECISION);
		
		
		// If the path passes at or beyond the radius sum from the other centre, the circles never
		// touch.
		if(bcsq-asq >= 
		   (
				(int)((long)totalRadius * (long)totalRadius>> Statics.FIXED_POINT_PRECISION)
		   ))
		{
			return int.MaxValue;
		}
		
		// B is the radius sum squared minus the squared miss distance, so sqrt(B) is how far
		// before the closest point the first touch happens.
		int B = (int)((long)totalRadius * (long)totalRadius >> Statics.FIXED_POINT_PRECISION) - (bcsq-asq);
		
		if(B < 0)
		{
			return int.MaxValue;
		}
		// Shifting B left by 12 before the integer square root keeps the result in 20:12. Example:
		// radius sum 8192 (2.0), a step of 40960 (10.0) along x, other centre at (5, 1) from the
		// start. Then A = 20480, bcsq - asq is about 4096, and B is about 12288. The root is about
		// 7094 (1.732), so distTravelled is about 13386.
		int distTravelled = A - MathExtended.sqrtClassic((long) B << Statics.FIXED_POINT_PRECISION);
		
		// The contact lies beyond the end of this step.
		if(firstBall.mMovement.mLength < distTravelled)
		{
			return int.MaxValue;
		}
		
		// Guards the division below against a zero-length step.
		if(firstBall.mMovement.mLength == 0)
		{
			return 1;
		}
		else
		{
			// Divides the distance to contact by the step length, so 4096 means contact at the
			// very end of the step. In the example above the result is 13386 * 4096 / 40960 =
			// 1338, about a third of the step. A start that already overlaps along the path makes
			// distTravelled, and so the ratio, negative.
			return (int)(((long)distTravelled << Statics.FIXED_POINT_PRECISION) / firstBall.mMovement.mLength);
		}
	}
	
	/// <summary>
	/// Handles two moving balls by working in the second ball's frame. The first ball's movement
	/// temporarily becomes its velocity relative to the second, and the static test is run on that.
	/// The movement is saved in smSomeOtherVectorContainer first and written back on both paths.
	/// This relies on detectDynamicStaticCollision touching only the other two scratch vectors; if
	/// it used this one too, the restore would be corrupted.
	/// </summary>
	public static int detectDynamicCollision(Ball firstBall, Ball secondBall)
	{
		if (!smSomeOtherVectorContainer.copy(firstBall.mMovement))
		    smSomeOtherVectorContainer = new MathVector(firstBall.mMovement);
		// A resting second ball needs no change of frame.
		if(secondBall.mIsMoving)
		{
		    // sub keeps mFromPoint and recomputes the end point and length, so the static test
		    // sees a ray from the same start with the relative step.
		    firstBall.mMovement.sub(secondBall.mMovement);
		}
		int returnValue = detectDynamicStaticCollision(firstBall, secondBall);
		
		if(returnValue != int.MaxValue)
		{
		    // Both balls move steadily through the step, so the contact comes at the same fraction
		    // of it in either frame: the ratio found in the second ball's frame is returned as it is.
		    firstBall.mMovement.copy(smSomeOtherVectorContainer);
		    return returnValue;
		}
		else
		{
		    firstBall.mMovement.copy(smSomeOtherVectorContainer);
		    return int.MaxValue;
		}
	}
	
	/// <summary>
	/// Overlap test between two balls at their start points, both of size Statics.RADIUS. Per-axis
	/// differences larger than two radii reject early. Otherwise the exact centre distance decides,
	/// and balls that exactly touch (penetration 0) count as not overlapping.
	/// </summary>
	public static bool detectStaticStaticCollision(Ball firstObject, Ball secondObject)
	{
		int totalRadius = Statics.RADIUS + Statics.RADIUS;
		int tempRange = firstObject.mMovement.mFromPoint.mXCoord - secondObject.mMovement.mFromPoint.mXCoord;
		if(tempRange > totalRadius || tempRange < -totalRadius)
		{
			return false;
		}
		tempRange = firstObject.mMovement.mFromPoint.mYCoord - secondObject.mMovement.mFromPoint.mYCoord;
		if(tempRange > totalRadius || tempRange < -totalRadius)
		{
			return false;
		}
		int distance = MathExtended.calculateDistance(firstObject.mMovement.mFromPoint, secondObject.mMovement.mFromPoint);
		int penatration = totalRadius - distance;
		return penatration > 0;
	}
	
	/// <summary>
	/// Tests the ball's end point against walls polygonStart through polygonEnd inclusive. It
	/// returns -1 for no contact, or a wall index when the end point comes within a radius of that
	/// wall's edge. It returns index &lt;&lt; 12 for the corner where wall index - 1 ends and wall
	/// index starts. Only walls whose normal opposes the movement are tested.
	/// </summary>
	public static int detectPolygonCircleCollision(Wall[] array, Ball firstBall, int polygonStart, int polygonEnd, bool checkMaxSpeed)
	{
		// returnValue holds the last wall hit in this pass. penatratedCorner marks that the end
		// point projected past the end of the previous tested wall. previousEDP is that wall's
		// squared length, used to judge whether the ball started alongside it.
		int returnValue = -1;
		int counter = polygonStart;
		bool penatratedCorner = false;
		int previousEDP = 0;
		while (counter != (polygonEnd + 1))
		{
			// A dot of zero or more means the movement runs parallel to or along the normal, so
			// this wall cannot be struck. The corner flag is cleared so it never carries past a
			// skipped wall.
			if(array[counter].mNormal.dot(firstBall.mMovement) >= 0)
			{
				counter++;
				penatratedCorner = false;
				continue;
			}
			// Offset of the end point from this wall's start. Its projection on the wall, set
			// against the wall's squared length, tells whether the end point lies before the
			// segment (below 0), along it (0 to edgeLenSq) or past it.
			firstBall.mMovement.mToPoint.sub(array[counter].mMovement.mFromPoint, smBetweenCentersContainer);
			
			int edgeLenSq = array[counter].mMovement.dot(array[counter].mMovement);
			int edgeDotPoint = smBetweenCentersContainer.dot(array[counter].mMovement);
			// The end point lies before this wall's start, near the vertex it shares with the
			// previous wall.
			if(edgeDotPoint < 0)
			{
				// The first wall of the run has no previous wall sharing that vertex, so the
				// method gives up with -1.
				if(counter == polygonStart)
				{
					return -1;
				}
                // Within one radius of the shared vertex, and the previous wall was not already
                // hit: the corner is reported.
                if(smBetweenCentersContainer.mLength < Statics.RADIUS && returnValue != counter - 1)
				{
				    return counter << 12;
				}
				// Both the previous wall and this vertex are reached, so the ball's start point
				// decides. If its projection on the previous wall is no more than that wall's
				// squared length, the ball came in alongside it and that wall wins. Otherwise, if
				// it projects at or past this wall's start, this wall wins; failing both, the
				// corner does.
				if(returnValue == counter - 1)
				{
					firstBall.mMovement.mFromPoint.subWithoutVectorMagnitude(array[counter - 1].mMovement.mFromPoint, smSomeOtherVectorContainer);
					if(smSomeOtherVectorContainer.dot(array[counter - 1].mMovement) <= previousEDP)
					{
						return counter - 1;
					}
					else
					{
						firstBall.mMovement.mFromPoint.subWithoutVectorMagnitude(array[counter].mMovement.mFromPoint, smSomeOtherVectorContainer);
						if(smSomeOtherVectorContainer.dot(array[counter].mMovement) >= 0)
						{
							return counter;
						}
						return counter << 12;
					}
				}
			    penatratedCorner = false;
			}
		    else if(edgeDotPoint > edgeLenSq)
		    {
				// The end point projects past this wall's end. This is remembered so that the next
				// wall, if also reached, goes through the start-point choice.
				penatratedCorner = true;
		    }
		    else
		    {
				// Signed distance of the end point from the wall line, measured along the normal;
				// contact means it is below one radius.
				int edgeDistance = array[counter].mNormal.dot(smBetweenCentersContainer);
                int radius = Statics.RADIUS;
				// With checkMaxSpeed, an end point more than radius + 49152 behind the line is not
				// counted as a contact.
				if(edgeDistance < radius && (!checkMaxSpeed || edgeDistance > -(radius + 49152)))
				{
                    // && binds tighter than ||, so penatratedCorner alone is enough. Either way
                    // the same start-point choice as above picks the previous wall, this wall or
                    // the corner.
                    if(returnValue == counter - 1 && returnValue != -1 || penatratedCorner)
					{
						firstBall.mMovement.mFromPoint.subWithoutVectorMagnitude(array[counter - 1].mMovement.mFromPoint, smSomeOtherVectorContainer);
						if(smSomeOtherVectorContainer.dot(array[counter - 1].mMovement) <= previousEDP)
						{
							return counter - 1;
						}
						else
						{
							firstBall.mMovement.mFromPoint.subWithoutVectorMagnitude(array[counter].mMovement.mFromPoint, smSomeOtherVectorContainer);
							if(smSomeOtherVectorContainer.dot(array[counter].mMovement) >= 0)
							{
								return counter;
							}
							return counter << 12;
						}
					}
					// The hit is remembered and scanning continues, because the next wall may also
					// be reached and change the answer.
					returnValue = counter;
			        penatratedCorner = false;
				}
			}
            // previousEDP is updated only for walls that were actually tested, so after a skipped
            // wall it still holds an earlier wall's squared length.
            previousEDP = edgeLenSq;
			counter++;
		}
		return returnValue;
	}
	
    /// <summary>
    /// Returns, in 20:12, how far into the step the ball is when its centre is exactly one radius
    /// from the wall line. dpStart and dpEnd are the start and end heights above that line,
    /// measured along wall.mNormal.
    /// </summary>
    public static int moveBack(Ball firstBall, Wall wall)
	{
		firstBall.mMovement.mFromPoint.subWithoutVectorMagnitude(wall.mMovement.mFromPoint, smBetweenCentersContainer);
	    int dpStart = smBetweenCentersContainer.dot(wall.mNormal);
	    
	    firstBall.mMovement.mToPoint.subWithoutVectorMagnitude(wall.mMovement.mFromPoint, smBetweenCentersContainer);
	    int dpEnd = smBetweenCentersContainer.dot(wall.mNormal);
	    
	    int progress = 0;
		// Movement parallel to the wall leaves progress at 0, so the interpolated point is the
		// start.
		if(dpStart - dpEnd != 0)
		{
		    // progress = (dpStart - RADIUS) / (dpStart - dpEnd); shifting by 24 and then back by
		    // 12 lands the quotient in 20:12. Example: dpStart - RADIUS = 8192 (2.0) and dpStart -
		    // dpEnd = 32768 (8.0) give (8192 << 24) / 32768 >> 12 = 1024, a quarter step.
		    progress = (int)(((long) (dpStart - Statics.RADIUS) << 24) / (dpStart - dpEnd) >> Statics.FIXED_POINT_PRECISION);
		}
	    // Linear interpolation between start and end with weights 4096 - progress and progress.
	    // The fraction returned is then recomputed as the distance to that point over the step
	    // length.
	    int newX = (int) ((long) (4096 - progress) * (long) firstBall.mMovement.mFromPoint.mXCoord >> Statics.FIXED_POINT_PRECISION)
		         + (int) ((long) progress * (long) firstBall.mMovement.mToPoint.mXCoord >> Statics.FIXED_POINT_PRECISION);
	    int newY = (int) ((long) (4096 - progress) * (long) firstBall.mMovement.mFromPoint.mYCoord >> Statics.FIXED_POINT_PRECISION)
		         + (int) ((long) progress * (long) firstBall.mMovement.mToPoint.mYCoord >> Statics.FIXED_POINT_PRECISION); 
		
		smSomePointContainer.mXCoord = newX;
		smSomePointContainer.mYCoord = newY;

        int distance = MathExtended.calculateDistance(firstBall.mMovement.mFromPoint, smSomePointContainer);
		// A zero-length step returns the plain distance instead of dividing by zero.
		if(firstBall.mMovement.mLength == 0)
		{
			return distance;
		}
		
		distance = (int)(((long) distance << 24) / firstBall.mMovement.mLength >> Statics.FIXED_POINT_PRECISION);
		return distance;
	}

    /// <summary>
    /// Same computation as the wall overload, but against the line through M's start perpendicular
    /// to M. calculateAim passes the direction from a wall corner to the ball, so this finds when
    /// the ball is one radius from the corner along that direction. M is normalized in place, so
    /// the caller's vector changes.
    /// </summary>
    public static int moveBack(Ball firstBall, MathVector M)
    {
        M.normalize();
        firstBall.mMovement.mFromPoint.sub(M.mFromPoint, smBetweenCentersContainer);
        int dpStart = smBetweenCentersContainer.dot(M);

        firstBall.mMovement.mToPoint.sub(M.mFromPoint, smBetweenCentersContainer);
        int dpEnd = smBetweenCentersContainer.dot(M);

        int progress = 0;
        if (dpStart - dpEnd != 0)
        {
            progress = (int)(((long)(dpStart - Statics.RADIUS) << 24) / (dpStart - dpEnd) >> Statics.FIXED_POINT_PRECISION);
        }
        int newX = (int)((long)(4096 - progress) * (long)firstBall.mMovement.mFromPoint.mXCoord >> Statics.FIXED_POINT_PRECISION)
                 + (int)((long)progress * (long)firstBall.mMovement.mToPoint.mXCoord >> Statics.FIXED_POINT_PRECISION);
        int newY = (int)((long)(4096 - progress) * (long)firstBall.mMovement.mFromPoint.mYCoord >> Statics.FIXED_POINT_PRECISION)
                 + (int)((long)progress * (long)firstBall.mMovement.mToPoint.mYCoord >> Statics.FIXED_POINT_PRECISION);

        smSomePointContainer.mXCoord = newX;
        smSomePointContainer.mYCoord = newY;

        int distance = MathExtended.calculateDistance(firstBall.mMovement.mFromPoint, smSomePointContainer);
        if (firstBall.mMovement.mLength == 0)
        {
            return distance;
        }

        distance = (int)(((long)distance << 24) / firstBall.mMovement.mLength >> Statics.FIXED_POINT_PRECISION);
        return distance;
    }

    /// <summary>
    /// Changes velocities after a contact found by calculateAim; the ball must already have been
    /// moved to the contact point. For two balls it applies a frictionless elastic-collision
    /// impulse along the line of centres. For walls and corners it mirrors the movement about a
    /// unit normal and keeps 2457/4096 of its length. Side spin bends the rebound further. Reaction
    /// types other than the three handled change nothing.
    /// </summary>
    public static void react(Ball firstBall, MovableObject secondObject, int reactionType)
	{
	    switch (reactionType)
	    {
			case COLLISION_OBJECT:
		        // Unit line of centres, pointing from the second ball to the first.
		        firstBall.mMovement.mFromPoint.sub(secondObject.mMovement.mFromPoint, smBetweenCentersContainer);
				smBetweenCentersContainer.normalize();
		
		        // a1 and a2 are the two velocities' components along that line, the only
		        // components the collision changes.
		        int a1 = firstBall.mMovement.dot(smBetweenCentersContainer);
		        int a2 = secondObject.mMovement.dot(smBetweenCentersContainer);
		
		        // optimizedP is 2(a1 - a2)/(m1 + m2). The numerator is shifted up by 12 and the
		        // mass sum down by 12, so the quotient stays in 20:12 inside a long. The first
		        // ball then changes by -optimizedP*m2 along the line and the second by
		        // +optimizedP*m1.
		        long optimizedP = (((long)a1 - (long)a2) * 2L << Statics.FIXED_POINT_PRECISION) / (Statics.MASS + secondObject.mMass >> Statics.FIXED_POINT_PRECISION);

		        // Special case: both masses are equal (81920). If the resulting movement is zero,
		        // both balls are stopped so that they cannot stay in contact forever.
                if (Statics.MASS - secondObject.mMass == 0)
		        {
		            // Two >> 12 shifts bring the product back to 20:12, as in the unequal-mass
		            // branch below.
		            int vl = (int)(optimizedP * secondObject.mMass >> Statics.FIXED_POINT_PRECISION >> Statics.FIXED_POINT_PRECISION);
					
					if(vl==0)
					{
					    // The casts to Ball here and below rely on secondObject being a Ball,
					    // which is what calculateAim passes for COLLISION_OBJECT.
					    UnityEngine.Debug.LogError("vl==0 !!! react " + firstBall.mNumber + "," + ((Ball) secondObject).mNumber+"  v1=" + vl
							+ "  a1=" + a1 + "  a2=" + a2);
					    
					    firstBall.smSpinForwardVector.reset(0,0);
		                firstBall.mMovement.reset(0, 0);
		                ((Ball) secondObject).smSpinForwardVector.reset(0,0);
		                ((Ball) secondObject).mMovement.reset(0, 0);
					}
                    else
                    {
		                // Scaling the unit normal by vl turns it into the velocity change; with
		                // equal masses both balls share it with opposite signs.
		                smBetweenCentersContainer.mul(vl, true);
		                firstBall.collisionWithMovement(-smBetweenCentersContainer.mXComponent, -smBetweenCentersContainer.mYComponent);
                        ((Ball) secondObject).collisionWithMovement(smBetweenCentersContainer.mXComponent, smBetweenCentersContainer.mYComponent);
				    }
				}
		        else
		        {
			        // The unit normal is copied before smBetweenCentersContainer is scaled,
			        // because the second ball needs the same direction scaled by its own factor
			        // vs.
			        if (!smSomeOtherVectorContainer.copy(smBetweenCentersContainer))
			            smSomeOtherVectorContainer = new MathVector(smBetweenCentersContainer);
		            int vl = (int)(optimizedP * secondObject.mMass >> Statics.FIXED_POINT_PRECISION >> Statics.FIXED_POINT_PRECISION);
		            int vs = (int)(optimizedP * Statics.MASS >> Statics.FIXED_POINT_PRECISION >> Statics.FIXED_POINT_PRECISION);
		            
			        smBetweenCentersContainer.mul(vl, true);
			            smSomeOtherVectorContainer.mul(vs, true);
		            firstBall.collisionWithMovement(-smBetweenCentersContainer.mXComponent, -smBetweenCentersContainer.mYComponent);
		            ((Ball) secondObject).collisionWithMovement(smSomeOtherVectorContainer.mXComponent, smSomeOtherVectorContainer.mYComponent);
				}
		        break;
	        
	        
	        
			case COLLISION_WALL:
			    // Saved so the pre-bounce movement can be restored if side spin turns the rebound
			    // back toward the wall.
			    smFirstballVectorContainer.copy(firstBall.mMovement);
                if (!smSomeOtherVectorContainer.copy(secondObject.mMovement))
			        smSomeOtherVectorContainer = new MathVector(secondObject.mMovement);

                // Turning the wall's own vector a quarter turn and normalizing gives the unit
                // normal used here, rather than the wall's stored mNormal.
                smSomeOtherVectorContainer.normal();
                smSomeOtherVectorContainer.normalize();
				
			    // With b = v·n, subtracting 2bn (8192 is 2.0 in 20:12) mirrors the movement about
			    // the wall, reversing only its normal component. Example: v = (4096, -4096) and n
			    // = (0, 4096) give b = -4096 and multiples (0, -8192), so the rebound is (4096,
			    // 4096) before scaling. b, multipleX and multipleY are also used by the corner
			    // case, since they share the switch's scope.
			    int b =  firstBall.mMovement.dot(smSomeOtherVectorContainer);
			    int multipleX = (int)((int)((long)b * (long)smSomeOtherVectorContainer.mXComponent >> Statics.FIXED_POINT_PRECISION) * 8192L >> Statics.FIXED_POINT_PRECISION);
			    int multipleY = (int)((int)((long)b * (long)smSomeOtherVectorContainer.mYComponent >> Statics.FIXED_POINT_PRECISION) * 8192L >> Statics.FIXED_POINT_PRECISION);
			    
			    firstBall.mMovement.resetRelative(-multipleX, -multipleY);
			    // The rebound keeps 2457/4096 of its length.
			    firstBall.mMovement.mul(2457, true);
			    
			    // The spin vector is mirrored with the same multiples, which were computed from
			    // the movement and not from the spin vector itself.
			    firstBall.smSpinForwardVector.resetRelative(-multipleX, -multipleY);
			    firstBall.smSpinForwardVector.mul(2457, true);
			    
			    // Side spin adds a sideways term: the movement turned a quarter turn and scaled by
			    // smSpinSide / 800. originalLength keeps the speed so it can be restored
			    // afterwards.
			    if(firstBall.smSpinSide != 0)
			    {
			        int originalLength = firstBall.mMovement.mLength;
			        
			        firstBall.mMovement.resetRelative((firstBall.mMovement.mYComponent * firstBall.smSpinSide) / 800,
			                           -((firstBall.mMovement.mXComponent * firstBall.smSpinSide) / 800));
			        
			        int newEdp = firstBall.mMovement.dot(smSomeOtherVectorContainer);
			        
			        // A non-positive dot with the normal means the spin has turned the rebound
			        // back toward the wall's side. The bounce is then redone from the saved
			        // movement, removing 4400/4096 of the normal component instead of twice it,
			        // which only just flips its sign. The spin term is dropped.
			        if(newEdp <= 0)
			        {
			            firstBall.mMovement.copy(smFirstballVectorContainer);
			            multipleX = (int) ((int)((long)b * (long)smSomeOtherVectorContainer.mXComponent >> Statics.FIXED_POINT_PRECISION) * 4400L >> Statics.FIXED_POINT_PRECISION);
			            multipleY = (int) ((int)((long)b * (long)smSomeOtherVectorContainer.mYComponent >> Statics.FIXED_POINT_PRECISION) * 4400L >> Statics.FIXED_POINT_PRECISION);
			            
			            
			            firstBall.mMovement.resetRelative(-multipleX, -multipleY);
			            firstBall.mMovement.mul(2457, true);
			        }
			        else
			        {
			            // Otherwise the turned rebound is brought back to the speed it had before
			            // the spin term was added.
			            firstBall.mMovement.normalize();
			            firstBall.mMovement.mul(originalLength, true);
			            
			        }
			        
			        // The spin vector is offset by the current multiples and scaled once more, on
			        // top of the change made above.
			        firstBall.smSpinForwardVector.resetRelative(-multipleX, -multipleY);
			        firstBall.smSpinForwardVector.mul(2457, true);
			    }
			    
			break;







			case COLLISION_CORNER:
			    // Saved as in the wall case, for a side-spin rebound that ends up pointing into the
			    // corner.
			    smFirstballVectorContainer.copy(firstBall.mMovement);
				// For a corner, the unit vector from the corner point (the wall's end) to the ball
				// centre stands in for the wall normal. The rest follows the wall case, except
				// that the spin vector changes only when side spin is present.
				firstBall.mMovement.mFromPoint.sub(secondObject.mMovement.mToPoint, smBetweenCentersContainer);
				smBetweenCentersContainer.normalize();
				
			    b = firstBall.mMovement.dot(smBetweenCentersContainer);
			    multipleX = (int)((int)((long)b * (long)smBetweenCentersContainer.mXComponent >> Statics.FIXED_POINT_PRECISION) * 8192L >> Statics.FIXED_POINT_PRECISION);
			    multipleY = (int)((int)((long)b * (long)smBetweenCentersContainer.mYComponent >> Statics.FIXED_POINT_PRECISION) * 8192L >> Statics.FIXED_POINT_PRECISION);
			
			
			    firstBall.mMovement.resetRelative(-multipleX, -multipleY);
			    firstBall.mMovement.mul(2457, true);
			    
			    
			    if(firstBall.smSpinSide != 0)
			    {
			        int originalLength = firstBall.mMovement.mLength;
			        firstBall.mMovement.resetRelative((firstBall.mMovement.mYComponent * firstBall.smSpinSide) / 800,
			                           -((firstBall.mMovement.mXComponent * firstBall.smSpinSide) / 800));

			        int newEdp = firstBall.mMovement.dot(smBetweenCentersContainer);
			        
			        if(newEdp <= 0)
			        {
			            firstBall.mMovement.copy(smFirstballVectorContainer);
			            multipleX = (int) ((int)((long)b * (long)smBetweenCentersContainer.mXComponent >> Statics.FIXED_POINT_PRECISION) * 4400L >> Statics.FIXED_POINT_PRECISION);
			            multipleY = (int) ((int)((long)b * (long)smBetweenCentersContainer.mYComponent >> Statics.FIXED_POINT_PRECISION) * 4400L >> Statics.FIXED_POINT_PRECISION);
			            
			            
			            firstBall.mMovement.resetRelative(-multipleX, -multipleY);
			            firstBall.mMovement.mul(2457, true);
			        }
			        else
			        {
			            firstBall.mMovement.normalize();
			            firstBall.mMovement.mul(originalLength, true);
			            
			        }
			        
			        firstBall.smSpinForwardVector.resetRelative(-multipleX, -multipleY);
			        firstBall.smSpinForwardVector.mul(2457, true);
			    }
			    
			break;
		}
	}
	
	/// <summary>
	/// Advances a moving ball step by step, up to numberOfIterations steps of its movement vector,
	/// until a step contains a contact. It returns the ball, pocket or wall touched, or null when
	/// the ball is not moving or nothing is hit. Other balls are tested as standing still. With
	/// reaction the ball is moved by move and react changes velocities (pockets use moveWithSpin).
	/// Without reaction it is only moved to the contact with moveWithSpin.
	/// </summary>
	public static MovableObject calculateAim(Ball[] smBalls, Wall[] walls, Ball ball, int numberOfIterations, bool reaction, MovableObject[] pockets)
	{
		if(!ball.mIsMoving)
		{
			return null;
		}
		int collisionType = -1;
		Ball ballCollision = null;
		MovableObject pocketCollision = null;
		Wall wallCollision = null;
		
		int detectedCollisionRatio = int.MaxValue;

		int counter = 0;
		
		while(collisionType == -1 && counter < numberOfIterations)
		{
			counter++;

	        // Reset on each step. Only ratios strictly below it replace the current choice, so on
	        // a tie the object checked first is kept.
	        int minimalCollisionRatio = int.MaxValue;
		    int max = smBalls.Length;

		    while(--max >= 0)
		    {
				// Pocketed balls and the moving ball itself are skipped.
				if(smBalls[max].mIsPocketed || smBalls[max] == ball)
				{
					continue;
				}
				
				detectedCollisionRatio = detectDynamicStaticCollision(ball, smBalls[max]);
				
				if(detectedCollisionRatio < minimalCollisionRatio)
				{
					minimalCollisionRatio = detectedCollisionRatio;
			        ballCollision = smBalls[max];
					collisionType = COLLISION_OBJECT;
				}
		    }
			
			
			// Pockets are scanned from the last. The loop stops at the first pocket that beats the
			// current minimum, so pockets scanned after it are not compared.
			max = pockets.Length;
		    while(--max >= 0)
		    {
				detectedCollisionRatio = detectDynamicStaticCollision(ball, pockets[max]);
				if(detectedCollisionRatio < minimalCollisionRatio)
				{
					minimalCollisionRatio = detectedCollisionRatio;
					collisionType = COLLISION_POCKET;
					pocketCollision = pockets[max];
					break;
				}
		    }
			
			detectedCollisionRatio = int.MaxValue;
	        // Walls come in groups of four, one polygon each, so walls.Length must be a multiple
	        // of four or walls[i + 3] runs out of range.
	        for (int i = 0; i < walls.Length; i += 4)
	        {
			    int polygonCollisionReturn = detectPolygonCircleCollision(walls, ball, i, i + 3, true);
			    if (polygonCollisionReturn >= 0)
			    {
			        // Corner results are index << 12, which exceeds any wall index while
			        // walls.Length is below 4096. Shifting back and subtracting one gives the wall
			        // whose end point is the corner.
			        if (polygonCollisionReturn > walls.Length)
			        {
			            polygonCollisionReturn = (polygonCollisionReturn >> 12) - 1;
						// The vector from the corner to the ball's start is the direction handed
						// to moveBack, which normalizes it in place.
						ball.mMovement.mFromPoint.sub(walls[polygonCollisionReturn].mMovement.mToPoint,
						    smSomeOtherVectorContainer);
			            detectedCollisionRatio = moveBack(ball, smSomeOtherVectorContainer);
			
				        if (detectedCollisionRatio < minimalCollisionRatio)
				        {
			                collisionType = COLLISION_CORNER;
			                minimalCollisionRatio = detectedCollisionRatio;
			                wallCollision = walls[polygonCollisionReturn];
				        }
			        }
			        else
			        {
						detectedCollisionRatio = moveBack(ball, walls[polygonCollisionReturn]);
			            if(detectedCollisionRatio < minimalCollisionRatio)
				        {
			                collisionType = COLLISION_WALL;
			                minimalCollisionRatio = detectedCollisionRatio;
			                wallCollision = walls[polygonCollisionReturn];
				        }
			        }
			    }
	        }

	        // minimalCollisionRatio is the fraction of the current step at which the chosen
	        // contact occurs.
	        if (reaction)
			{
				MovableObject resultObject = null;
				switch (collisionType)
				{
				    case COLLISION_OBJECT:
						ball.move(minimalCollisionRatio);
						react(ball, ballCollision, COLLISION_OBJECT);
						resultObject = ballCollision;
					break;
					
					
					case COLLISION_POCKET:
						ball.moveWithSpin(minimalCollisionRatio);
						resultObject = pocketCollision;
					break;
				    
				    case COLLISION_WALL:
				    case COLLISION_CORNER:
					    ball.move(minimalCollisionRatio);
					    react(ball, wallCollision, collisionType);
					    resultObject = wallCollision;
				    break;
				}
				// A null result means no contact was found in this step.
				if (resultObject != null)
				{
					return resultObject;
				}
			}
			else
			{
				// Without reaction the ball is moved to the contact point and the object is
				// returned, with no velocity change.
				switch (collisionType)
				{
				    case COLLISION_OBJECT:
						ball.moveWithSpin(minimalCollisionRatio);
						return ballCollision;
					
					case COLLISION_POCKET:
						ball.moveWithSpin(minimalCollisionRatio);
						return pocketCollision;
				    
				    case COLLISION_WALL:
				    case COLLISION_CORNER:
						ball.moveWithSpin(minimalCollisionRatio);
						return wallCollision;
				}
			}
            // No contact this step: the movement slides forward one full step, its start moving to
            // the old end point, and the loop tries again.
            ball.mMovement.move(ball.mMovement.mToPoint);	    
	    }
		return null;
	}
	
	/// <summary>
	/// Identifies if a certain collision will happen for a ball, and if so, simulates it again in smaller steps with reaction.
	/// </summary>
	/// <param name="smBalls">All balls on the table</param>
	/// <param name="walls">Table walls, in groups of four forming a polygon</param>
	/// <param name="ball">Moved ball to check</param>
	/// <param name="numberOfIterations">Maximal number of movement steps to check</param>
	/// <param name="pockets">Table pockets</param>
	/// <returns>Object the ball collides with, or null</returns>
	public static MovableObject calculateAimCarefully(Ball[] smBalls, Wall[] walls, Ball ball, int numberOfIterations, MovableObject[] pockets)
	{
		// The first pass runs without reaction; it finds whether and where a contact happens and
		// leaves the ball there.
		MovableObject resultObject = calculateAim(smBalls, walls, ball, numberOfIterations, false, pockets);
		if(resultObject != null)
		{
			// Shifts the movement's start and end back by one full step's components, then cuts
			// the step to a tenth (integer division truncates toward zero). The second pass
			// therefore nears the contact in finer steps. With the same iteration count, it can
			// cover at most a tenth of the greatest distance the first pass could.
			ball.mMovement.moveRelative(-ball.mMovement.mXComponent, -ball.mMovement.mYComponent, true);
			ball.mMovement.reset(ball.mMovement.mXComponent / 10,
			                     ball.mMovement.mYComponent / 10);
					
			return calculateAim(smBalls, walls, ball, numberOfIterations, true, pockets);
	    }
		return null;
	}
	
	
    /// <summary>
    /// Detects a collision between a dynamic ball and a table circular collision.
    /// </summary>
    ///
    /// <param name="obj"> Dynamic ball</param>
    /// <param name="circleCentre">Centre of the circle the ball will hit</param>
    /// <param name="circleRadius">Radius of the circle the ball will hit</param>
    ///
    /// <returns>Ratio of intermediate movement before the ball hits, as 20:12-bit fixed point number between 0 and 4096 inclusively.
    /// If the collision does not happen, method returns int.MaxValue.</returns>
    public static int detectCircleTableCollision(Ball obj, Point circleCentre,
			    int circleRadius)
			{
			    // translate the room to make the circle centre (0,0)
			    int firstBallToPointX = obj.mMovement.mToPoint.mXCoord - circleCentre.mXCoord;
			    int firstBallToPointY = obj.mMovement.mToPoint.mYCoord - circleCentre.mYCoord;
			    // realRadius shrinks the circle by one ball radius, so the centre test detects
			    // when the ball's edge reaches the circle. The branch below runs when the end
			    // point's squared distance from the centre is at least realRadius², that is, on or
			    // outside the shrunk circle.
			    int realRadius = circleRadius - Statics.RADIUS;
			
			    // if the destination point is inside obstacle circle, no intersection occurs
			    if (((long)firstBallToPointX * (long)firstBallToPointX >> Statics.FIXED_POINT_PRECISION)
			            + ((long)firstBallToPointY * (long)firstBallToPointY >> Statics.FIXED_POINT_PRECISION)
			            - ((long)realRadius * (long)realRadius >> Statics.FIXED_POINT_PRECISION) >= 0)
			    {
			        int firstBallFromPointX = obj.mMovement.mFromPoint.mXCoord - circleCentre.mXCoord;
			        int firstBallFromPointY = obj.mMovement.mFromPoint.mYCoord - circleCentre.mYCoord;
			
			        // calculate the + or - of the x and y components
			        int deltaX = firstBallToPointX - firstBallFromPointX;
					if(deltaX < 0)
					{
					    deltaX = -deltaX;
					}
			        int deltaY = firstBallToPointY - firstBallFromPointY;
					if(deltaY < 0)
					{
					    deltaY = -deltaY;
					}
			
			        // identify whether movement is more vertical or horizontal (avoids dividing by 0)
			        bool horisontallyChanged = deltaX >= deltaY;
			
			        // if the movement is mostly vertical interchange co-ordinate system values (essentially reflecting whole thing by y=x)
			        // so we don't have to care about divide by 0 errors later
			        int swapVariable;
			        if (!horisontallyChanged) // compensate
			        {
			            swapVariable = firstBallFromPointX;
			            firstBallFromPointX = firstBallFromPointY;
			            firstBallFromPointY = swapVariable;
			
			            swapVariable = firstBallToPointX;
			            firstBallToPointX = firstBallToPointY;
			            firstBallToPointY = swapVariable;
			        }
			
			        // a = (y_2-y_1)/(x_2-x_1)
			        int a = (firstBallToPointY - firstBallFromPointY) << Statics.FIXED_POINT_PRECISION;
			        // Equal x values happen only when both deltas are 0, since deltaX is the
			        // larger one after any swap; a then stays 0 instead of dividing by zero.
			        if (firstBallToPointX != firstBallFromPointX)
			        {
			            a /= firstBallToPointX - firstBallFromPointX;
			        }
			
			        // b = y_1-a*x_1
			        int b = firstBallFromPointY - ((int) ((long) a * (long) firstBallFromPointX >> Statics.FIXED_POINT_PRECISION));
			
			
			        // solve quadratic equation to find intersection points
			        int A = ((int) ((long) a * (long) a >> Statics.FIXED_POINT_PRECISION)) + 4096;
			        int B = ((int) ((long) a * (long) b >> Statics.FIXED_POINT_PRECISION));
			        int C = ((int) ((long) b * (long) b >> Statics.FIXED_POINT_PRECISION)) - ((int) ((long) realRadius  * (long) realRadius >> Statics.FIXED_POINT_PRECISION));
			        int mixed = ((int) ((long) B * (long) B >> Statics.FIXED_POINT_PRECISION)) - ((int) ((long) A * (long) C >> Statics.FIXED_POINT_PRECISION));
			        mixed = MathExtended.sqrtClassic((long)mixed << Statics.FIXED_POINT_PRECISION);
			
			
			        // x=(-2*a*b+-sqrt((2*a*b)^2-4*(1+a^2)(b^2-r^2))/(2*(1+a^2))
			        int x1 = (int) ((long) (-B + mixed) << Statics.FIXED_POINT_PRECISION) / A;
			        int x2 = (int) ((long) (-B - mixed) << Statics.FIXED_POINT_PRECISION) / A;
			
			
			        // the correct intersection point is the closer one - always - since negative movement is impossible
			        deltaX = x1 - firstBallToPointX;
					if(deltaX < 0)
					{
					    deltaX = -deltaX;
					}
			        deltaY = x2 - firstBallToPointX;
					if(deltaY < 0)
					{
					    deltaY = -deltaY;
					}
			        if (deltaX <= deltaY)
			        {
			            // The other coordinate comes from the line. When the axes were swapped,
			            // the pair is swapped back before measuring, so the point is in table
			            // coordinates again.
			            int otherCoordinate1 = (int) ((long) x1 * (long) a >> Statics.FIXED_POINT_PRECISION) + b;
			
			            if (horisontallyChanged)
			            {
							smSomePointContainer.mXCoord = x1 + circleCentre.mXCoord;
							smSomePointContainer.mYCoord = otherCoordinate1 + circleCentre.mYCoord;
			                int distanceX = MathExtended.calculateDistance(obj.mMovement.mFromPoint, smSomePointContainer);
			                // Distance from the start to the contact point over the step length,
			                // with 4096 meaning contact at the end of the step.
			                return (int) ((long) distanceX << Statics.FIXED_POINT_PRECISION) / obj.mMovement.mLength;
			            }
						
						smSomePointContainer.mXCoord = otherCoordinate1  + circleCentre.mXCoord;
						smSomePointContainer.mYCoord = x1 + circleCentre.mYCoord;
			            int distanceY = MathExtended.calculateDistance(obj.mMovement.mFromPoint,
			                    smSomePointContainer);
			            return (int) ((long) distanceY << Statics.FIXED_POINT_PRECISION) / obj.mMovement.mLength;
			        }
			        else
			        {
			            int otherCoordinate2 = (int) ((long) x2 * (long) a >> Statics.FIXED_POINT_PRECISION) + b;
			
			            if (horisontallyChanged)
			            {
							smSomePointContainer.mXCoord = x2 + circleCentre.mXCoord;
							smSomePointContainer.mYCoord = otherCoordinate2 + circleCentre.mYCoord;
			                int distanceX = MathExtended.calculateDistance(obj.mMovement.mFromPoint, smSomePointContainer);
			                return (int) ((long) distanceX << Statics.FIXED_POINT_PRECISION) / obj.mMovement.mLength;
			            }
			
						smSomePointContainer.mXCoord = otherCoordinate2 + circleCentre.mXCoord;
						smSomePointContainer.mYCoord = x2 + circleCentre.mYCoord;
			            int distanceY = MathExtended.calculateDistance(obj.mMovement.mFromPoint,
			                    smSomePointContainer);
			            return (int) ((long) distanceY << Statics.FIXED_POINT_PRECISION) / obj.mMovement.mLength;
			        }
			    }
			
			    // no collision happened
			    return int.MaxValue;
			}
}
