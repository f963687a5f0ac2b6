/*
 * Builds a pool table's geometry from point lists: a closed chain of walls, pocket and AI pocket
 * objects, and ball spots, plus a Rules object picked by a type number. The constructor never sets
 * allBalls, so the caller must assign it before foul respotting, clamped ball movement or the
 * cue-ball search. moveRelative shifts all geometry together, destroyTable drops it, and draw
 * renders walls and pockets. placeRandomly and MoveWithoutMark read walls by fixed index up to 22,
 * so they need at least 23 walls.
 */
using System.Data.Common;

public class Table
{

	/// <summary>
	/// One Wall per input point; initTablePhysics joins consecutive points into a closed loop.
	/// </summary>
	public Wall[] smWalls;
	 
	/// <summary>
	/// Set by initTablePockets from the pocket point count. initTableAIPockets and moveRelative
	/// reuse it as the length of both pocket arrays.
	/// </summary>
	public int smNumberOfPockets;
	
	public MovableObject[] smPockets;
	/// <summary>
	/// Built from the aiPockets points but sized by smNumberOfPockets; placeCueBall aims at these
	/// rather than at smPockets.
	/// </summary>
	public MovableObject[] smAIPockets;
	public Point[] smBallSpots;
	public Rules rules;
	 
	public Ball[] allBalls;
    /// <summary>
    /// Scratch vector for placeCueBall, which uses it to save a ball's movement and to build the
    /// cue-ball placement; each use starts by overwriting it.
    /// </summary>
    private MathVector smVectorContainer = new MathVector();
	public AI smAi;
	/// <summary>
	/// Initialised from rules.smNumberOfBalls; nothing in this class changes it afterwards.
	/// </summary>
	public int smBallsOnTable;
  	/// <summary>
  	/// ballSpots needs at least two entries, since spots 0 and 1 go to Rules and spot 0 is logged.
  	/// initTablePockets must run before initTableAIPockets because it sets smNumberOfPockets, which
  	/// the latter uses as its array size. _type must be 0, 1 or 2; any other value leaves rules
  	/// null, and reading rules.smNumberOfBalls then throws.
  	/// </summary>
  	public Table( int _type, Point[] ballSpots, Point[] walls, Point[] pockets, Point[] aiPockets )
	{
		smWalls = initTablePhysics( walls );
		smPockets = initTablePockets( pockets );
		smAIPockets = initTableAIPockets(aiPockets);
		smBallSpots = ballSpots;
		UnityEngine.Debug.Log ("smBallSpots[0] X : " + smBallSpots [0].mXCoord + " Y : " + smBallSpots [0].mYCoord);

		switch( _type )
		{
			case 0:
	  			rules = new Rules( Rules.EIGHT_BALLS_RULES, smBallSpots[ 0 ], smBallSpots[ 1 ] );
				break;
	  		case 1:
  				rules = new Rules( Rules.TUTORIAL_RULES, smBallSpots[ 0 ], smBallSpots[ 1 ] );
  				break;
  			case 2:
  				rules = new Rules( Rules.GAME_TEST_GAMBLING0, smBallSpots[ 0 ], smBallSpots[ 1 ] );
  				break;
		}
		smAi = new AI();
		smBallsOnTable = rules.smNumberOfBalls;
	}
	
	 
	/// <summary>
	/// Wall i runs from point i to point i+1, and the last wall runs back to point 0. With four
	/// points the walls are 0-1, 1-2, 2-3 and 3-0. A single point gives one zero-length wall from
	/// point 0 to itself, and an empty array gives no walls.
	/// </summary>
	private Wall[] initTablePhysics(Point[] points)
	{
		// Table Walls Coordinates
		int _sizeOfPoints = points.Length;
		Wall[] _wallArray = new Wall[points.Length];
		int _i = 0;
		int _j = 1;
		
		while(_i < _sizeOfPoints)
		{
			// On the last point _j wraps to 0, so the final wall closes the loop.
			if(_i == _sizeOfPoints - 1)
			{
				_j = 0;
			}
				_wallArray[_i] = new Wall(new Point(points[_i]), new Point(points[_j]));
				
			_i += 1;
			_j += 1;
		
		}
		
		return _wallArray;
	}
	
	/// <summary>
	/// Sets smNumberOfPockets as a side effect, which the constructor relies on before it builds
	/// the AI pockets.
	/// </summary>
	private MovableObject[] initTablePockets(Point[] points)
	{
		smNumberOfPockets = points.Length;
		MovableObject[] _pocket = new MovableObject[smNumberOfPockets];
		for(int _i = 0; _i < smNumberOfPockets; ++_i)
		{
			_pocket[_i] = new MovableObject(points[_i]);
		}
		
		return _pocket;
 	}
	
	/// <summary>
	/// Takes its length from smNumberOfPockets rather than points.Length, so points needs at least
	/// that many entries; any extra points are ignored.
	/// </summary>
	private MovableObject[] initTableAIPockets(Point[] points)
	{
		
		MovableObject[] _aipocket = new MovableObject[smNumberOfPockets];
		for(int _i = 0; _i < smNumberOfPockets; ++_i)
		{

			_aipocket[_i] = new MovableObject(points[_i]);
		}
		
		return _aipocket;
 	}

	/// <summary>
	/// After this, moveRelative and draw dereference the nulled arrays and throw, so the table must
	/// not be used again.
	/// </summary>
	public void destroyTable()
	{
		smWalls = null;
		smPockets = null;
		smAIPockets = null;
		smBallSpots = null;
	}
	/// <summary>
	/// Walks each array from its end down to index 0, shifting by (x, y). Both pocket loops use
	/// smNumberOfPockets. smWalls is typed Wall[], so Wall.moveRelative runs and the wall normals
	/// move with their walls.
	/// </summary>
	public void moveRelative(int x, int y)
	{
		
		int _i = smWalls.Length;
		while( (_i -= 1) >= 0 )
			smWalls[_i].moveRelative(x, y, false);
            
		int _j = smNumberOfPockets;
		while( (_j -= 1) >= 0 )
			smPockets[_j].moveRelative(x, y, false);
            
		int _h = smNumberOfPockets;
		while( (_h -= 1) >= 0 )
			smAIPockets[_h].moveRelative(x, y, false);

		int _k = smBallSpots.Length;
		while( (_k -= 1) >= 0 )
			smBallSpots[_k].moveRelative(x, y, false); 
	}
	/// <summary>
	/// Returns the index of the next wall after i, or -1 past the end of smWalls. The test computes
	/// (i - 2) mod 4 with a floor shift, and when it is 0 one wall is skipped. So i = 2 gives 4, i
	/// = 6 gives 8 and i = 3 gives 4, while i = 0 gives 1 because -2 - (-1 * 4) is 2.
	/// </summary>
	public int getNextCushion( int i )
	{
		if( ( i - 2 - ( ( i - 2 ) >> 2 ) * 4 ) == 0 ) 
		   { if( ( i + 2 ) < smWalls.Length )
					return ( i + 2 );
		   }
		else if( ( i + 1 ) < smWalls.Length )
			return ( i + 1 );
		
		return -1;            
	}
	/// <summary>
	/// Respots the cue ball, index 0, onto spot 0 or the next free spot, then clears its pocketed
	/// flag so it is back in play.
	/// </summary>
	public void handleFoulSituation()
	{
		respotBall( 0, allBalls, smBallSpots, true );
		if( allBalls[ 0 ].mIsPocketed )
			allBalls[ 0 ].mIsPocketed = false;
	}
    /// <summary>
    /// Tries each unpocketed object ball that rules.checkCueBallContact accepts against each AI
    /// pocket, and simulates that ball rolling pocketwards at speed 160. If a pocket is the first
    /// thing hit, the cue ball is set on the reversed, scaled pocket direction and a one-step aim
    /// is traced from there. On success ball j gets the cue-to-ball movement and the method returns
    /// true. If no pair works, the cue ball is marked pocketed and it returns false.
    /// </summary>
    private bool placeCueBall()
    {
        MovableObject[] _pockets;
        _pockets = smAIPockets;
        for (int _j = 1; _j < allBalls.Length; ++_j)
        {
            if (!allBalls[_j].mIsPocketed && rules.checkCueBallContact(_j))
            {
                for (int _i = 0; _i < _pockets.Length; ++_i)
                {
                	// The ball's real movement is saved here and restored right after the aim
                	// simulation, so the trial leaves the ball as it was.
                	smVectorContainer.copy(allBalls[_j].mMovement);
                    _pockets[_i].mMovement.mFromPoint.sub(allBalls[_j].mMovement.mFromPoint, allBalls[_j].mMovement);
                    allBalls[_j].mMovement.normalize();
                    allBalls[_j].mMovement.mul(160, false);
                    allBalls[_j].mIsMoving = true;
                    MovableObject _hitObject = GamePhysics.calculateAimCarefully(allBalls, smWalls, allBalls[_j], Statics.AIM_NUMBER_OF_ITERATIONS, _pockets);
                    allBalls[_j].mMovement.copy(smVectorContainer);
                    allBalls[_j].mIsMoving = false;
                    
                    if (_hitObject != null)
                    {
                        switch (_hitObject.mType)
                        {
                            // A simulated collision may have set the struck ball moving; stopping
                            // it keeps the trial from leaving motion behind.
                            case Statics.TYPE_DOT_MARKED_BALL:
                            case Statics.TYPE_LINE_MARKED_BALL:
                                _hitObject.mMovement.reset(0, 0);
                                _hitObject.mIsMoving = false;
                                break;

                            case Statics.TYPE_POCKET:
                                _pockets[_i].mMovement.mFromPoint.sub(allBalls[_j].mMovement.mFromPoint, smVectorContainer);
                                smVectorContainer.normalize();
                                smVectorContainer.reverse();
                                smVectorContainer.mul(114688, true); 
                                smVectorContainer.move(smVectorContainer.mToPoint);

                                // The cue ball is unpocketed and given the placement vector so
                                // calculateAim can trace one step from it; afterwards it rests at
                                // the computed point.
                                allBalls[0].mIsPocketed = false;
                                allBalls[0].mMovement.copy(smVectorContainer);
                                allBalls[0].mIsMoving = true;
                                _hitObject = GamePhysics.calculateAim(allBalls, smWalls, allBalls[0], 1, false, _pockets);
                                allBalls[0].mMovement.move(smVectorContainer.mToPoint);
                                allBalls[0].mMovement.reset(0, 0);
                                allBalls[0].mIsMoving = false;

                                if (_hitObject != null)
                                {
                                    switch (_hitObject.mType)
                                    {
                                        case Statics.TYPE_DOT_MARKED_BALL:
                                        case Statics.TYPE_LINE_MARKED_BALL:
                                            _hitObject.mMovement.reset(0, 0);
                                            _hitObject.mIsMoving = false;
                                            break;
                                    }
                                }

                                // The spot is accepted if the cue ball's path meets nothing or
                                // meets ball j first. Otherwise break leaves only the switch, and
                                // the loop tries the next pocket.
                                if (_hitObject == null || allBalls[_j] == _hitObject)
                                {
                                    allBalls[_j].mMovement.mFromPoint.sub(smVectorContainer.mToPoint, allBalls[0].mMovement);
                                    return true;
                                }
                                break;


                        }
                    }
                }
            }
        }

        // No ball and pocket pair produced a spot, so the cue ball stays off the table.
        allBalls[0].mIsPocketed = true;
        return false;
    }
 	/// <summary>
 	/// Moves balls[ballNumber] to spots[ballNumber], then checks it against every other unpocketed
 	/// ball. On an overlap, checked only when withCheck is set, it moves to the next candidate spot
 	/// and scans again. Candidates run upward to the last index, then from ballNumber - 1 down to
 	/// 0, then placeRandomly. For ballNumber 0 with 16 balls the order is spot 0, 1 ... 15, then
 	/// random. spots needs at least balls.Length entries.
 	/// </summary>
 	private void respotBall( int ballNumber, Ball[] balls, Point[] spots, bool withCheck )
	{
		int _k = ballNumber;
		bool _isMovingLeft = true;

		balls[ ballNumber ].moveAbsolute( spots[ ballNumber ] );
		for( int _i = 0; _i < balls.Length; ++_i )
		{
			if( _i == ballNumber || balls[ _i ].mIsPocketed )
				continue;

			if( withCheck && GamePhysics.detectStaticStaticCollision( balls[_i], balls[ ballNumber ] ) )
			{
				// The loop increment then resumes the scan at index 1 against the newly chosen
				// spot.
				_i = 0;
				if( _isMovingLeft )
				{
					if( _k < balls.Length - 1 )
						++_k;
					else
					{
						_k = ( ballNumber - 1 );
						_isMovingLeft = false;
					}
				}
				else
				{
					if( _k > 0 )
						--_k;
					else
						_k = -1;
				}
			}

			if( _k >= 0 && _k < balls.Length )
				balls[ ballNumber ].moveAbsolute( spots[ _k ] );
			else
			{
				placeRandomly( Statics.RADIUS, balls[ ballNumber ] );
				return;
			}
		}
 	}
 	
 	/// <summary>
 	/// Picks x and y with MathExtended.randomExcludeMax between bounds taken from walls 6, 2, 22
 	/// and 5, padded by aRadius. It does not test the result for overlap with other balls.
 	/// </summary>
 	private void placeRandomly( int aRadius, MovableObject aObject )
 	{
 		bool	_finish = false;
 		int		_x = 0;
 		int		_y = 0;
 		int		_xMin = ( smWalls[ 6 ].mMovement.mFromPoint.mXCoord / 2 );
 		int		_xMax = ( smWalls[ 2 ].mMovement.mFromPoint.mXCoord + aRadius );
 		int		_yMin = ( smWalls[ 22 ].mMovement.mFromPoint.mYCoord - aRadius );
 		int		_yMax = ( smWalls[ 5 ].mMovement.mFromPoint.mYCoord + aRadius ); 
		
		while( ! _finish )
		{
			_x = MathExtended.randomExcludeMax( _xMax, _xMin );
			_y = MathExtended.randomExcludeMax( _yMax, _yMin );
			_finish = true;
		}

		aObject.moveAbsolute( _x, _y, true );
	}
 	/// <summary>
 	/// Pockets are drawn as full circles, 0 to 360 degrees, in a box twice the radius wide and
 	/// high.
 	/// </summary>
 	public void draw( Graphic g )
	{
 		for(int _i = 0; _i < smWalls.Length; ++_i)
 		{
         	smWalls[ _i ].draw( g );
 		}
 		for(int _j = 0; _j < smPockets.Length; ++_j)
 		{
			g.drawArc(	smPockets[ _j ].mMovement.mFromPoint.mXCoord - smPockets[ _j ].mRadius,
						smPockets[ _j ].mMovement.mFromPoint.mYCoord - smPockets[ _j ].mRadius,
						2 * smPockets[ _j ].mRadius,
						2 * smPockets[ _j ].mRadius,
					 	0,
					 	360 
					 );
 		}
	}



    /// <summary>
    /// Advances a moving ball one step without friction, then clamps it to the rectangle bounded by
    /// walls 1, 14, 5 and 22, inset by Statics.RADIUS. For example, if wall 1 starts at x = 50 and
    /// RADIUS is 10, any x at or below 60 becomes 60.
    /// </summary>
    public void MoveWithoutMark(int _ballIndex)
    {
        if (!allBalls[_ballIndex].mIsMoving) { return; }
        
        allBalls[_ballIndex].moveWithoutFriction();
        int posX = allBalls[_ballIndex].mMovement.mFromPoint.mXCoord;
        int posY = allBalls[_ballIndex].mMovement.mFromPoint.mYCoord;

		int _xMin = smWalls[1].mMovement.mFromPoint.mXCoord + Statics.RADIUS;
		int _xMax = smWalls[14].mMovement.mFromPoint.mXCoord - Statics.RADIUS;
		int _yMin = smWalls[5].mMovement.mFromPoint.mYCoord + Statics.RADIUS;
		int _yMax = smWalls[22].mMovement.mFromPoint.mYCoord - Statics.RADIUS;
		
		int _x = posX;
		int _y = posY;
		
		if (posX <= _xMin) { 
			_x = _xMin; 
		}
		if (posX >= _xMax) {
			_x = _xMax; 
		}
		if (posY <= _yMin) {  
			_y = _yMin; 
		}
		if (posY >= _yMax) {
			_y = _yMax; 
		}
		
		allBalls[_ballIndex].moveAbsolute(_x, _y, true);
    }
}

/// <summary>
/// A MovableObject whose movement vector is the segment itself, with a unit normal computed from it
/// at construction.
/// </summary>
public class Wall: MovableObject
{
    public MathVector mNormal;

	public Wall (Point start, Point end)
	{
		mType = Statics.TYPE_WALL;
		mMovement = new MathVector(start, end);
		mMass = 1;
		mNormal = new MathVector(mMovement);
		mNormal.normal();
		mNormal.normalize();
	}

    /// <summary>
    /// Turns this wall into a line on a circle: the centre-to-ball direction is scaled to
    /// circleRadius and its start is moved to that rim point. The vector is then turned
    /// perpendicular, and the normal is rebuilt from the result as a unit vector.
    /// </summary>
    public void getCircleWall(Point center, Point ballCenter, int circleRadius)
    {
        mMovement.copy(center, ballCenter); 
        mMovement.normalize();
        mMovement.mul(circleRadius,true);
        mMovement.move(mMovement.mToPoint);
        mMovement.normal();
        mNormal.copy(mMovement);
        mNormal.normal();
        mNormal.normalize();
    }

    /// <summary>
    /// This hides the base method rather than overriding it, so it runs only through a Wall-typed
    /// reference such as Table.smWalls. After the shift, the normal is moved onto the wall's start
    /// so both vectors stay anchored together.
    /// </summary>
    public new void moveRelative(int x, int y, bool isFixedPoint)
    {
        base.moveRelative(x, y, isFixedPoint);
        mNormal.mFromPoint.moveRelative(x, y, isFixedPoint);
		mNormal.move(mMovement.mFromPoint);
    }
    
    public void draw(Graphic g)
    {
		g.drawLine(mMovement.mFromPoint.mXCoord, mMovement.mFromPoint.mYCoord, mMovement.mToPoint.mXCoord, mMovement.mToPoint.mYCoord);
    }
}
