/*
 * Chooses the computer player's shot on a billiard table by running trial shots through
 * GamePhysics and keeping the shortest route that works. selectHitVector is the entry point. It
 * first looks for a straight shot that a simulation confirms will pocket a ball. At difficulty 2
 * or below it then tries shots where the object ball or cue ball goes off one cushion, then
 * selectHitVectorWithAim, and finally an unchecked aim at the ball nearest a pocket. Each trial
 * rewrites a ball's movement, spin and moving flag, saves them in the shared vector containers and
 * restores them, so helpers reusing those containers must not run between a save and its restore.
 * placeCueBall sets smBallAlreadyAim, and the next selectHitVector call returns the direction
 * prepared there instead of searching.
 */
using UnityEngine;

/// <summary>
/// This class represents the AI logic.
/// </summary>

public class AI
{
	/// <summary>
	/// A flag telling that the ball already aiming the another ball.
	/// </summary>
	private bool															smBallAlreadyAim																			= false;

	/// <summary>
	/// The smVector container.
	/// </summary>
	private MathVector														smVectorContainer																			= new MathVector();

	/// <summary>
	/// The smSpinVector container.
	/// </summary>
	private MathVector														smSpinVectorContainer																		= new MathVector();

	/// <summary>
	/// The smBetweenCentersVector container.
	/// </summary>
	private MathVector														smBetweenCentersVectorContainer																= new MathVector();

	/// <summary>
	/// The smPoint container.
	/// </summary>
	private Point															smPointContainer																			= new Point(0, 0, true);

	/// <summary>
	/// The smResultPoint container.
	/// </summary>
	private Point															smResultPointContainer																		= new Point(0, 0, true);

	public AI()
	{
	}
	/// <summary>
	/// Selects the ball to hit without aim.
	/// </summary>
	/// <returns>The ball to hit without aim.</returns>
	/// <param name="table">The billiard table.</param>
	/// <param name="pockets">All the pockets.</param>
	private int selectBallToHitWithoutAim(Table table, MovableObject[] pockets)
	{
		// Picks a target ball index without simulating anything. Under rules 0 it is whatever
		// smAINextBall holds. Under rules 1 it is the eight ball when that is next, otherwise the
		// unpocketed ball of the AI's group whose centre lies closest to any pocket. Index 0 comes
		// back when no case yields a ball, for example for other rule values or when every ball of
		// the group is pocketed.
		Ball[]																balls																						= table.allBalls;

		switch(table.rules.smRules)
		{
		case 0:
			{
				return table.rules.smAINextBall;
			}
		case 1:
			{
				if(table.rules.smAINextBall == Statics.BALL_INDEX_8)
				{
					return Statics.BALL_INDEX_8;
				}


				// lowest tracks the smallest ball-to-pocket length over all group balls and all
				// pockets; resultIndex stays -1 until some unpocketed ball is measured.
				int															offset																						= 0;
				int															lowest																						= int.MaxValue;
				int															resultIndex																					= -1;

				// offset selects the group: with 0 the loop scans indices 1 to 7 (smAIDotBalls
				// true), with 8 it scans indices 9 to 15.
				if(table.rules.smAIDotBalls == false)
				{
					offset							= 8;
				}

				for(int i = 1 + offset; i < 8 + offset; i++)
				{
					if(balls[i].mIsPocketed)
					{
						continue;
					}

					for(int j = 0; j < table.smNumberOfPockets; j++)
					{
						// Uses the static GamePhysics.smBetweenCentersContainer as scratch, so
						// whatever it held before is overwritten.
						pockets[j].mMovement.mFromPoint.sub(balls[i].mMovement.mFromPoint, GamePhysics.smBetweenCentersContainer);

						if(GamePhysics.smBetweenCentersContainer.mLength < lowest)
						{
							lowest					= GamePhysics.smBetweenCentersContainer.mLength;
							resultIndex				= i;
						}
					}
				}

				// Reached only when every ball of the group is pocketed; the break then falls
				// through to the index 0 return.
				if(resultIndex != -1)
				{
					return resultIndex;
				}
				
				break;
			}
		}

		return 0;
	}
	/// <summary>
	/// Selects the hit vector with aim.
	/// </summary>
	/// <returns>true if hit vector is set, false otherwise.</returns>
	/// <param name="table">The billiard table.</param>
	/// <param name="hitVector">The resulting hit vector.</param>
	/// <param name="pockets">All the pockets.</param>
	private bool selectHitVectorWithAim(Table table, MathVector hitVector, MovableObject[] pockets)
	{
		// Searches every eligible object ball for the cheapest route and points hitVector at the
		// chosen target. For each ball and pocket it tests a straight cue path to the aiming
		// point, and cue paths off each cushion if that fails. Routes that pocket a ball are
		// ranked by cue-to-ball-to-pocket length. Only while no pocketing route exists does it
		// also accept routes that just reach a ball's centre, ranked by length to the ball.
		Ball[]																balls																						= table.allBalls;
		// distance holds the best route length so far; canGo means a pocketing route was found,
		// canGoToBall means smPointContainer holds some usable target.
		int																	distance																					= int.MaxValue;
		bool																canGoToBall																					= false;
		bool																canGo																						= false;

		Ball																cueBall																						= balls[0];

		for(int i = 1; i < table.rules.smNumberOfBalls; i++)
		{
			// Balls for which checkCueBallContact returns true are not aimed at.
			if(balls[i].mIsPocketed || table.rules.checkCueBallContact(i))
			{
				continue;
			}

			for(int j = table.smNumberOfPockets - 1; j >= 0; j--)
			{
				// Stays true unless the straight trial confirms ball i is struck first, so cushion
				// routes are searched when the direct one fails or is not attempted.
				bool														tryCushionRoute																					= true;

				// Aiming point for pocket j: the ball-to-pocket vector is normalised, reversed and
				// scaled by 114688, and its mToPoint is where the cue ball is sent.
				pockets[j].mMovement.mFromPoint.sub(	balls[i].mMovement.mFromPoint,
														smBetweenCentersVectorContainer);
				smBetweenCentersVectorContainer.normalize();
				smBetweenCentersVectorContainer.reverse();
				smBetweenCentersVectorContainer.mul(114688, true);
				
				// The straight trial runs only when the aiming point is nearer the cue ball than
				// ball i's centre is; otherwise only cushion routes are tried.
				if(MathExtended.calculateDistance(	cueBall.mMovement.mFromPoint,
													balls[i].mMovement.mFromPoint) > MathExtended.calculateDistance(cueBall.mMovement.mFromPoint,
													smBetweenCentersVectorContainer.mToPoint))
				{
					// The cue ball's movement and spin are saved before the trial rewrites them
					// and restored right after calculateAim, whatever the simulation did to them.
					smVectorContainer.copy(cueBall.mMovement);
					smSpinVectorContainer.copy(cueBall.smSpinForwardVector);

					// Cue movement becomes the vector from the cue ball to the aiming point, then
					// normalised and rescaled with mul(160, false), the setup every trial in this
					// class uses.
					smBetweenCentersVectorContainer.mToPoint.sub(	cueBall.mMovement.mFromPoint,
																	cueBall.mMovement);
					
					cueBall.mMovement.normalize();
					cueBall.mMovement.mul(160, false);
					cueBall.mIsMoving		= true;

					MovableObject											toCheck																						= GamePhysics.calculateAim(	balls,
																																																				table.smWalls,
																																																				cueBall,
																																																				Statics.AIM_NUMBER_OF_ITERATIONS,
																																																				false,
																																																				pockets);
					cueBall.mMovement.copy(smVectorContainer);
					cueBall.smSpinForwardVector.copy(smSpinVectorContainer);
					cueBall.mIsMoving		= false;
					
					// calculateAim returns the first object the cue ball meets; only a first
					// contact with ball i counts as a direct route.
					if(balls[i] == toCheck)
					{
						tryCushionRoute			= false;

						// The first pocketing route discards any length stored by ball-only
						// fallbacks of earlier balls, so it replaces them even when it is longer.
						if(canGo == false)
						{
							distance		= int.MaxValue;
						}

						// Example: cue to ball 500 and ball to pocket 800 give 1300, which is kept
						// only if the stored pocketing route is longer than 1300.
						int													locDistance																					= MathExtended.calculateDistance(cueBall.mMovement.mFromPoint,
																																																					balls[i].mMovement.mFromPoint) + 
																																																					MathExtended.calculateDistance(balls[i].mMovement.mFromPoint,
																																																					pockets[j].mMovement.mFromPoint);

						if(locDistance < distance)
						{
							smPointContainer.mXCoord													= smBetweenCentersVectorContainer.mToPoint.mXCoord;
							smPointContainer.mYCoord													= smBetweenCentersVectorContainer.mToPoint.mYCoord;
							distance																	= locDistance;
							canGo																		= true;
							canGoToBall																	= true;
						}
					}
				}

				// Cushions are visited in getNextCushion order from index 0 until it returns -1;
				// the loop header only seeds k.
				if(tryCushionRoute)
				{
				    for(int k = 0; true;)
				    {
						// A bank counts when the cue ball, sent at the cushion point, rebounds
						// into ball i first and the cushion point is nearer the aiming point than
						// ball i's centre; its length adds cue-to-cushion, cushion-to-ball and
						// ball-to-pocket.
						if(canBallGetToPointAfterOneCushion(table,
															0,
															smBetweenCentersVectorContainer.mToPoint,
															balls[i],
															table.smWalls[k],
															smResultPointContainer,
															pockets) && MathExtended.calculateDistance(smResultPointContainer,
															balls[i].mMovement.mFromPoint) > MathExtended.calculateDistance(smResultPointContainer,
															smBetweenCentersVectorContainer.mToPoint))
						{int													locDistance																					= MathExtended.calculateDistance(cueBall.mMovement.mFromPoint,
																						smResultPointContainer) + 
														MathExtended.calculateDistance(
														smResultPointContainer,
														balls[i].mMovement.mFromPoint) +
														MathExtended.calculateDistance(balls[i].mMovement.mFromPoint,
														pockets[j].mMovement.mFromPoint);
						
						if(canGo == false)
						{
							distance						= int.MaxValue;
						}
						
						if(locDistance < distance)
						{
							smPointContainer.copy(smResultPointContainer);

							distance						= locDistance;
							canGo							= true;
							canGoToBall						= true;
						}}

						k						= table.getNextCushion(k);

						if(k == -1)
						{
							break;
						}
				    }
				}
			}

			// Runs only while no pocketing route has been found for any ball so far; once canGo is
			// set, later balls are checked for pocketing routes only.
			if(canGo == false)
			{
				// Ball-only fallback: the cue ball is aimed at ball i's centre and the route is
				// ranked by cue-to-ball length alone, and canGo stays false so a later pocketing
				// route still wins.
				smVectorContainer.copy(cueBall.mMovement);
				smSpinVectorContainer.copy(cueBall.smSpinForwardVector);

				balls[i].mMovement.mFromPoint.sub(cueBall.mMovement.mFromPoint,
																		cueBall.mMovement);
				
				cueBall.mMovement.normalize();
				cueBall.mMovement.mul(160, false);
				cueBall.mIsMoving		= true;

				MovableObject											toCheck																						= GamePhysics.calculateAim(	balls,
																																																			table.smWalls,
																																																			cueBall,
																																																			Statics.AIM_NUMBER_OF_ITERATIONS,
																																																			false,
																																																			pockets);
				cueBall.mMovement.copy(smVectorContainer);
				cueBall.smSpinForwardVector.copy(smSpinVectorContainer);
				cueBall.mIsMoving		= false;
				
				if(balls[i] == toCheck)
				{
					int													locDistance																					= MathExtended.calculateDistance(cueBall.mMovement.mFromPoint,
																																																	balls[i].mMovement.mFromPoint);
					
					if(locDistance < distance)
					{
						smPointContainer.copy(balls[i].mMovement.mFromPoint);
						
						distance					= locDistance;
						canGoToBall					= true;
					}
				}
				else
				{
					// When the straight path to ball i fails, each cushion is tried with ball i's
					// centre as destination, and the length adds cue-to-cushion and
					// cushion-to-ball.
					for(int j = 0; true;)
					{
						if(canBallGetToPointAfterOneCushion(table,
									0,
									balls[i].mMovement.mFromPoint,
									balls[i],
									table.smWalls[j],
									smResultPointContainer,
									pockets))
						{int													locDistance																					= MathExtended.calculateDistance(cueBall.mMovement.mFromPoint,
							smResultPointContainer) + 
							MathExtended.calculateDistance(
							smResultPointContainer,
							balls[i].mMovement.mFromPoint);
						
						if(locDistance < distance)
						{
							smPointContainer.copy(smResultPointContainer);
							
							distance						= locDistance;
							canGoToBall						= true;
						}}

						j						= table.getNextCushion(j);
						
						if(j == -1)
						{
							break;
						}
					}
				}
			}
		}

		if(canGoToBall)
		{
			// hitVector keeps its start point; its components become the offset from that start to
			// the chosen target.
			hitVector.reset(smPointContainer.mXCoord - hitVector.mFromPoint.mXCoord,
					        smPointContainer.mYCoord - hitVector.mFromPoint.mYCoord);

			return true;
		}

		return false;
	}
	/// <summary>
	/// Selects the pocket to hit with aim.
	/// </summary>
	/// <returns>The pocket to hit.</returns>
	/// <param name="table">The billiard table.</param>
	/// <param name="index">The index of the ball for which a pocket must be selected.</param>
	/// <param name="pockets">All the pockets.</param>
	private int selectPocketToHitWithAim(Table table, int index, MovableObject[] pockets)
	{
		// Returns the pocket nearest ball index among those where two trials succeed. Sent
		// straight at the pocket, the ball alone must reach it first. Sent at the matching aiming
		// point, the cue ball must meet ball index first, and its continued path must not end in a
		// pocket. Returns -1 when no pocket passes.
		Ball[]																balls																						= table.allBalls;
		int																	resultPocket																				= -1;
		int																	distance																					= int.MaxValue;
		Ball																cueBall																						= balls[0];
		// Fixed for all pockets; each aiming point must be strictly nearer the cue ball than this.
		int																	betweenCueBallAndTheBall																	= MathExtended.calculateDistance(	cueBall.mMovement.mFromPoint,
																																																					balls[index].mMovement.mFromPoint);

		for(int i = table.smNumberOfPockets - 1; i >= 0; i--)
		{
			pockets[i].mMovement.mFromPoint.sub(balls[index].mMovement.mFromPoint, smBetweenCentersVectorContainer);
			smBetweenCentersVectorContainer.normalize();
			smBetweenCentersVectorContainer.reverse();
			smBetweenCentersVectorContainer.mul(114688, true);

			// Pockets whose aiming point is as far from the cue ball as the ball is, or farther,
			// are skipped without simulation.
			if(MathExtended.calculateDistance(	cueBall.mMovement.mFromPoint,
												smBetweenCentersVectorContainer.mToPoint) >= betweenCueBallAndTheBall)
			{
				continue;
			}

			// First trial: ball index alone rolls toward pocket i; its movement, spin and moving
			// flag are restored right after.
			smVectorContainer.copy(balls[index].mMovement);
			smSpinVectorContainer.copy(balls[index].smSpinForwardVector);

			pockets[i].mMovement.mFromPoint.sub(balls[index].mMovement.mFromPoint, balls[index].mMovement);

			balls[index].mMovement.normalize();
			balls[index].mMovement.mul(160, false);
			balls[index].mIsMoving		= true;

			MovableObject												toCheck																						= GamePhysics.calculateAimCarefully(	balls,
																																																								table.smWalls,
																																																								balls[index],
																																																								Statics.AIM_NUMBER_OF_ITERATIONS,
																																																								pockets);

			balls[index].mMovement.copy(smVectorContainer);
			balls[index].smSpinForwardVector.copy(smSpinVectorContainer);

			balls[index].mIsMoving		= false;
			
			// The trial can leave a struck dot- or line-marked ball moving; zeroing its movement,
			// spin and moving flag puts it back at rest.
			if(toCheck != null)
			{
				switch(toCheck.mType)
				{
				case Statics.TYPE_DOT_MARKED_BALL:
				case Statics.TYPE_LINE_MARKED_BALL:
					{
						toCheck.mMovement.reset(0, 0);
						toCheck.smSpinForwardVector.reset(0, 0);
						toCheck.mIsMoving			= false;
						
						break;
					}
				}
			}	
			
			// null means nothing was reached; any first contact other than a pocket rejects pocket
			// i.
			if(toCheck == null || toCheck.mType != Statics.TYPE_POCKET)
			{
				continue;
			}
			
			// Second trial: the cue ball is sent at the aiming point; its saved state is restored
			// at the end of the iteration, after every branch below.
			smVectorContainer.copy(cueBall.mMovement);
			smSpinVectorContainer.copy(cueBall.smSpinForwardVector);

			smBetweenCentersVectorContainer.mToPoint.sub(	cueBall.mMovement.mFromPoint,
															cueBall.mMovement);

			cueBall.mMovement.normalize();
			cueBall.mMovement.mul(160, false);
			cueBall.mIsMoving														= true;

			toCheck																	= GamePhysics.calculateAimCarefully(	balls,
								                                                                                table.smWalls,
								                                                                                cueBall,
								                                                                                Statics.AIM_NUMBER_OF_ITERATIONS,
																												pockets);
			if(toCheck != null)
			{
				switch(toCheck.mType)
				{
				case Statics.TYPE_DOT_MARKED_BALL:
				case Statics.TYPE_LINE_MARKED_BALL:
					{
						toCheck.mMovement.reset(0, 0);
						toCheck.smSpinForwardVector.reset(0, 0);
						toCheck.mIsMoving													= false;

						// Reaching ball index first is not enough: the movement the simulation
						// left on the cue ball is rescaled, spin cleared, and simulated again to
						// follow it after contact.
						if(balls[index] == toCheck)
						{
							cueBall.mMovement.normalize();
							cueBall.mMovement.mul(160, false);
							cueBall.smSpinForwardVector.reset(0, 0);
							cueBall.mIsMoving												= true;
							
							toCheck															= GamePhysics.calculateAimCarefully(	balls,
												                                                                                            table.smWalls,
												                                                                                            cueBall,
												                                                                                            Statics.AIM_NUMBER_OF_ITERATIONS,
												                                                                                            pockets);
							if(toCheck != null)
							{
								if(toCheck.mType == Statics.TYPE_POCKET)
								{
									// This break leaves the outer switch before the distance
									// update, so the pocket is not recorded when the cue ball's
									// continued path reaches a pocket first.
									break;
								}
								
								switch(toCheck.mType)
								{
								case Statics.TYPE_DOT_MARKED_BALL:
								case Statics.TYPE_LINE_MARKED_BALL:
									{
										toCheck.mMovement.reset(0, 0);
										toCheck.smSpinForwardVector.reset(0, 0);
										toCheck.mIsMoving									= false;

										break;
									}
								}
							}
							
							// Among passing pockets the one nearest ball index wins; the cue
							// ball's distance plays no part.
							int											locDistance																				= MathExtended.calculateDistance(balls[index].mMovement.mFromPoint,
								                                                                                                            pockets[i].mMovement.mFromPoint);
							if(locDistance < distance)
							{
								resultPocket													= i;
								distance														= locDistance;
							}
						}				

						break;
					}
				}
			}

			// Restoring here covers every branch above, including the early break.
			cueBall.mMovement.copy(smVectorContainer);
			cueBall.smSpinForwardVector.copy(smSpinVectorContainer);
			cueBall.mIsMoving																= false;
		}
		
		return resultPocket;
	}
	/// <summary>
	/// Selects the hit vector even without aim the ball.
	/// </summary>
	/// <param name="table">The billiard table.</param>
	/// <param name="hitVector">The resulting hit vector.</param>
	/// <param name="pockets">All the pockets.</param>
	private void selectHitVectorWithoutAim(Table table, MathVector hitVector, MovableObject[] pockets)
	{
		Ball[]																balls																						= table.allBalls;
		// Aims without any simulation: takes the ball from selectBallToHitWithoutAim, finds the
		// pocket nearest it and points hitVector at that pocket's aiming point, so nothing
		// confirms the path is clear.
		Ball																toAim																						= balls[selectBallToHitWithoutAim(table, pockets)];
		int																	lowest																						= int.MaxValue;
		int																	resultIndex																					= 0;
		
		// Pockets are scanned from last to first with a strict comparison, so among equally near
		// pockets the highest index wins.
		for(int i = table.smNumberOfPockets - 1; i >= 0; i--)
		{
			pockets[i].mMovement.mFromPoint.sub(toAim.mMovement.mFromPoint, smBetweenCentersVectorContainer);
			
			if(smBetweenCentersVectorContainer.mLength < lowest)
			{
				lowest									= smBetweenCentersVectorContainer.mLength;
				resultIndex								= i;
			}
		}

		// Same aiming-point construction as elsewhere: ball-to-pocket vector normalised, reversed
		// and scaled by 114688.
		pockets[resultIndex].mMovement.mFromPoint.sub(toAim.mMovement.mFromPoint, smBetweenCentersVectorContainer);
		smBetweenCentersVectorContainer.normalize();
		smBetweenCentersVectorContainer.reverse();
		smBetweenCentersVectorContainer.mul(114688, true);
		
		hitVector.reset(smBetweenCentersVectorContainer.mToPoint.mXCoord - hitVector.mFromPoint.mXCoord,
		                smBetweenCentersVectorContainer.mToPoint.mYCoord - hitVector.mFromPoint.mYCoord);
	}
	/// <summary>
	/// Selects a hit vector.
	/// </summary>
	/// <param name="table">The billiard table.</param>
	/// <param name="hitVector">The selected hit vector.</param>
	/// <param name="difficultyLevel">The difficulty level.</param>
	/// <param name="pockets">All the pockets.</param>
	public void selectHitVector(Table table, MathVector hitVector, int difficultyLevel, MovableObject[] pockets)
	{
		// Entry point: returns the hit direction in hitVector, trying in order a prepared
		// placement, the unchecked shot for rules 1 before any collision, simulated straight
		// pockets, one-cushion pockets, then selectHitVectorWithAim and selectHitVectorWithoutAim.
		Ball[]																balls																						= table.allBalls;

		// Set by placeCueBall: the cue ball's movement already points at the chosen ball, so it is
		// handed out as the hit vector, movement and spin are cleared, and no difficulty scatter
		// is applied.
		if(smBallAlreadyAim)
		{
			smBallAlreadyAim																			= false;
			hitVector.copy(balls[0].mMovement);
			balls[0].mMovement.reset(0, 0);
			balls[0].smSpinForwardVector.reset(0, 0);

			return;
		}

		smBallAlreadyAim																				= false;
		
		
		// Under rules 1, while smBallCollisionHappened is false, the shot is aimed without any
		// simulation.
		if(table.rules.smRules == 1 && table.rules.smBallCollisionHappened == false)
		{
			selectHitVectorWithoutAim(table, hitVector, pockets);
			applyDifficulty(hitVector, difficultyLevel);

			return;
		}
		
		int																	locPocketIndex																				= -1;
		int																	locBallIndex																				= -1;
		int																	distance																					= int.MaxValue;
		
		// Balls are scanned from the highest index down; each gets its pocket from
		// selectPocketToHitWithAim.
		for(int i = table.rules.smNumberOfBalls - 1; i >= 1; i--)
		{
			if(balls[i].mIsPocketed || table.rules.checkCueBallContact(i))
			{
				continue;
			}
			
			int																resultPocketIndex																			= selectPocketToHitWithAim(table, i, pockets);

			if(resultPocketIndex == -1)
			{
				continue;
			}

			int																pathLength																	= MathExtended.calculateDistance(	balls[0].mMovement.mFromPoint,
																																																					balls[i].mMovement.mFromPoint);
			// Prunes on the cue-to-ball leg alone before the ball-to-pocket leg is added; for
			// example a best total of 1000 and a cue-to-ball leg of 1200 skip the ball.
			if(pathLength >= distance)
			{
				continue;
			}

			pathLength 												+= MathExtended.calculateDistance(	pockets[resultPocketIndex].mMovement.mFromPoint,
																																					balls[i].mMovement.mFromPoint);

			// Strict comparison: on equal totals the ball found first, the higher index, is kept.
			if(pathLength < distance)
			{
				distance 															= pathLength;
				locBallIndex														= i;
				locPocketIndex														= resultPocketIndex;
			}
		}

		if(locPocketIndex != -1)
		{
			// Rebuilds the aiming point for the chosen ball and pocket in
			// GamePhysics.smBetweenCentersContainer, overwriting its earlier contents.
			pockets[locPocketIndex].mMovement.mFromPoint.sub(	balls[locBallIndex].mMovement.mFromPoint,
																GamePhysics.smBetweenCentersContainer);
			GamePhysics.smBetweenCentersContainer.normalize();
			GamePhysics.smBetweenCentersContainer.reverse();
			GamePhysics.smBetweenCentersContainer.mul(114688, true);	

			hitVector.reset(GamePhysics.smBetweenCentersContainer.mToPoint.mXCoord - hitVector.mFromPoint.mXCoord,
					        GamePhysics.smBetweenCentersContainer.mToPoint.mYCoord - hitVector.mFromPoint.mYCoord);
			applyDifficulty(hitVector, difficultyLevel);
		}
		else
		{
			// One-cushion search only for difficulty 2 or below; higher levels go straight to
			// selectHitVectorWithAim.
			if(difficultyLevel <= 2)
			{
				locPocketIndex														= -1;
				locBallIndex														= -1;
				distance															= int.MaxValue;

				for(int i = table.rules.smNumberOfBalls - 1; i >= 1; i--)
				{
					if(balls[i].mIsPocketed || table.rules.checkCueBallContact(i))
					{
						continue;
					}
					
					// selectPocketToHitWithOneCushion writes the cue ball's target into
					// smResultPointContainer, which the next call overwrites, so a winning target
					// is copied into smPointContainer.
					int															cushionPocketIndex																			= selectPocketToHitWithOneCushion(	table,
																																																								i,
																																																								smResultPointContainer,
																																																								pockets);
					
					if(cushionPocketIndex == -1)
					{
						continue;
					}

					// Ranked by cue-to-target plus ball-to-target; the ball-to-pocket leg is not
					// counted here.
					int															pathLength																	= MathExtended.calculateDistance(	balls[0].mMovement.mFromPoint,
																																																						smResultPointContainer);
					
					if(pathLength >= distance)
					{
						continue;
					}

					pathLength 											+= MathExtended.calculateDistance(	balls[i].mMovement.mFromPoint,
																																					smResultPointContainer);				

					if(pathLength < distance)
					{
						distance 														= pathLength;
						locBallIndex													= i;
						locPocketIndex													= cushionPocketIndex;

						smPointContainer.mXCoord										= smResultPointContainer.mXCoord;
						smPointContainer.mYCoord										= smResultPointContainer.mYCoord;
					}
				}
				
				if(locPocketIndex != -1)
				{
					hitVector.reset(smPointContainer.mXCoord - hitVector.mFromPoint.mXCoord,
		                			smPointContainer.mYCoord - hitVector.mFromPoint.mYCoord);
					applyDifficulty(hitVector, difficultyLevel);
					return;
				}
			}
			
			// Last resorts: a route found by selectHitVectorWithAim, or else the unchecked aim of
			// selectHitVectorWithoutAim; both get the difficulty scatter.
			if(selectHitVectorWithAim(table, hitVector, pockets))
			{
				applyDifficulty(hitVector, difficultyLevel);
			}
			else
			{
				selectHitVectorWithoutAim(table, hitVector, pockets);
				applyDifficulty(hitVector, difficultyLevel);
			}	
		}
	}
	/// <summary>
	/// Selects the hit strength.
	/// </summary>
	/// <returns>The hit strength.</returns>
	/// <param name="currentFriction">Current friction.</param>
	/// <param name="maxFriction">Max friction.</param>
	public int selectHitStrength(int currentFriction, int maxFriction)
	{
		// Linear in friction with integer arithmetic: currentFriction 4096 gives 63897 and
		// currentFriction equal to maxFriction gives 106495. Example: maxFriction 8192 and
		// currentFriction 6144 give 42598 * 2048 / 4096 = 21299, so 85196. maxFriction must differ
		// from 4096, as the difference is the divisor.
		return 63897 + 42598 * (currentFriction - 4096) / (maxFriction - 4096);
	}
	/// <summary>
	/// Applies current AI difficulty settings.
	/// </summary>
	/// <param name="hitVector">The result vector.</param>
	/// <param name="difficultyLevel">The difficulty level.</param>
	private void applyDifficulty(MathVector hitVector, int difficultyLevel)
	{
		// Level 0 leaves the vector exact. Any other level shifts it with resetRelative by a
		// random amount per axis, getRandomInt(level * 60) minus level * 30. Level 2, for
		// instance, draws getRandomInt(120) minus 60, and larger levels scatter more.
		if(difficultyLevel != 0)
		{
			hitVector.resetRelative(MathExtended.getRandomInt(difficultyLevel * 30 * 2) - difficultyLevel * 30,
			                MathExtended.getRandomInt(difficultyLevel * 30 * 2) - difficultyLevel * 30);
		}
	}
	/// <summary>
	/// Finds the cushion point to hit the cushion.
	/// </summary>
	/// <returns><c>true</c>, if cushion point was found, <c>false</c> otherwise.</returns>
	/// <param name="table">The billiard table.</param>
	/// <param name="ballIndex">The ball index.</param>
	/// <param name="destination">The destination point.</param>
	/// <param name="cushion">The cushion.</param>
	/// <param name="result">The resulting point.</param>
	private bool findCushionPointToHit(Table table, int ballIndex, Point destination, Wall cushion, Point result)
	{
		// Finds where a ball must touch the cushion so that, reflected like a mirror, it heads for
		// destination. Destination and ball must both lie on the normal side of the cushion line,
		// and destination at least Statics.RADIUS from it. Writes the contact point into result
		// and returns true only if it falls within the cushion extended by one radius at each end.
		Ball[]																balls																						= table.allBalls;

		// smVectorContainer is scratch here, so no caller may keep saved ball state in it across
		// this call.
		destination.sub(cushion.mMovement.mFromPoint, smVectorContainer);

		if(smVectorContainer.dot(cushion.mNormal) <= 0)
		{
			return false;
		}
		
		// leftFar is the destination's perpendicular distance to the line a touching ball's centre
		// follows, the cushion line pushed out by one radius.
		int																	leftFar																						= smVectorContainer.dot(cushion.mNormal) - Statics.RADIUS;
		
		if(leftFar < 0)
		{
			return false;
		}
		
		balls[ballIndex].mMovement.mFromPoint.sub(cushion.mMovement.mFromPoint, smVectorContainer);
		
		if(smVectorContainer.dot(cushion.mNormal) <= 0)
		{
			return false;
		}
		
		// leftClose is the same distance for the ball; unlike leftFar its sign is not checked.
		int																	leftClose																					= smVectorContainer.dot(cushion.mNormal) - Statics.RADIUS;
		GamePhysics.smSomeOtherVectorContainer.copy(cushion.mMovement);
		
		// Shifts the cushion segment along its normal by one radius; the shift right by
		// FIXED_POINT_PRECISION removes the fixed-point scale of each product.
		GamePhysics.smSomeOtherVectorContainer.moveRelative((cushion.mNormal.mXComponent * Statics.RADIUS) >> Statics.FIXED_POINT_PRECISION,
		                                    				(cushion.mNormal.mYComponent * Statics.RADIUS) >> Statics.FIXED_POINT_PRECISION,
		                                    				true);
		
		GamePhysics.smNormalizedContainer.copy(GamePhysics.smSomeOtherVectorContainer);
		GamePhysics.smNormalizedContainer.normalize();
		
		// bounceOffset starts as the ball's projection along the shifted line; smVectorContainer
		// still holds the ball relative to the cushion start.
		int																	bounceOffset																						= GamePhysics.smNormalizedContainer.dot(smVectorContainer);

		destination.sub(balls[ballIndex].mMovement.mFromPoint, smVectorContainer);
		
		int																	closeLeg																					= GamePhysics.smNormalizedContainer.dot(smVectorContainer);

		// Similar triangles split the along-cushion leg in the ratio leftClose to leftFar.
		// Example: leftClose 100, leftFar 300 and closeLeg 400 give 400 * 100 / 400 = 100 past the
		// ball's projection.
		bounceOffset								+= closeLeg * leftClose / (leftClose + leftFar);
		
		if(bounceOffset > -Statics.RADIUS && bounceOffset < GamePhysics.smSomeOtherVectorContainer.mLength + Statics.RADIUS)
		{
			// result takes the mToPoint of the shifted line's direction scaled to bounceOffset.
			GamePhysics.smNormalizedContainer.mul(bounceOffset, true);
			
			result.mXCoord																				= GamePhysics.smNormalizedContainer.mToPoint.mXCoord;
			result.mYCoord																				= GamePhysics.smNormalizedContainer.mToPoint.mYCoord;
			
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Checks ball can get to point after one cushion.
	/// </summary>
	/// <returns><c>true</c>, if ball can get to point after one cushion, <c>false</c> otherwise.</returns>
	/// <param name="table">The billiard table.</param>
	/// <param name="ballIndex">The ball index.</param>
	/// <param name="destination">The destination point.</param>
	/// <param name="destinationObject">The destination object.</param>
	/// <param name="cushion">The cushion.</param>
	/// <param name="result">The resulting point.</param>
	/// <param name="pockets">All the pockets.</param>
	private bool canBallGetToPointAfterOneCushion(Table table, int ballIndex, Point destination, MovableObject destinationObject, Wall cushion, Point result, MovableObject[] pockets)
	{
		// Two-stage trial: ball ballIndex is sent at the cushion contact point and must hit that
		// cushion first. Then the movement the bounce left on it, rescaled with spin cleared, must
		// reach destinationObject first. result keeps the contact point even when the answer is
		// false.
		Ball[]																balls																						= table.allBalls;

		// Must run before the save into smVectorContainer, because findCushionPointToHit uses that
		// container as scratch.
		if(findCushionPointToHit(table, ballIndex, destination, cushion, result) == false)
		{
			return false;
		}
		
		smVectorContainer.copy(balls[ballIndex].mMovement);
		smSpinVectorContainer.copy(balls[ballIndex].smSpinForwardVector);
		
		result.sub(balls[ballIndex].mMovement.mFromPoint, balls[ballIndex].mMovement);
		balls[ballIndex].mMovement.normalize();
		balls[ballIndex].mMovement.mul(160, false);
		balls[ballIndex].mIsMoving		= true;
		
		MovableObject													toCheck																						= GamePhysics.calculateAimCarefully(	balls,
																																																				table.smWalls,
																																																				balls[ballIndex],
																																																				Statics.AIM_NUMBER_OF_ITERATIONS,
																																																				pockets);
		

		if(toCheck != null)
		{
			switch(toCheck.mType)
			{
			case Statics.TYPE_DOT_MARKED_BALL:
			case Statics.TYPE_LINE_MARKED_BALL:
				{
					toCheck.mMovement.reset(0, 0);
					toCheck.smSpinForwardVector.reset(0, 0);
					toCheck.mIsMoving			= false;
					
					break;
				}
			}
		}

		// A wrong first contact or none restores the ball and ends the check.
		if(cushion != toCheck)
		{
			balls[ballIndex].mMovement.copy(smVectorContainer);
			balls[ballIndex].smSpinForwardVector.copy(smSpinVectorContainer);
			balls[ballIndex].mIsMoving			= false;
			
			return false;
		}
		
		// Continues from the movement the first trial left on the ball rather than from the saved
		// one.
		balls[ballIndex].mMovement.normalize();
		balls[ballIndex].mMovement.mul(160, false);
		balls[ballIndex].smSpinForwardVector.reset(0, 0);
		balls[ballIndex].mIsMoving		= true;
		
		toCheck															= GamePhysics.calculateAimCarefully(	balls,
								                                                                                table.smWalls,
								                                                                                balls[ballIndex],
								                                                                                Statics.AIM_NUMBER_OF_ITERATIONS,
																												pockets);
		

		if(toCheck != null)
		{
			switch(toCheck.mType)
			{
			case Statics.TYPE_DOT_MARKED_BALL:
			case Statics.TYPE_LINE_MARKED_BALL:
				{
					toCheck.mMovement.reset(0, 0);
					toCheck.smSpinForwardVector.reset(0, 0);
					toCheck.mIsMoving			= false;
					
					break;
				}
			}
		}
		
		// The ball's original state is restored whether or not the second contact matches.
		balls[ballIndex].mMovement.copy(smVectorContainer);
		balls[ballIndex].smSpinForwardVector.copy(smSpinVectorContainer);
		balls[ballIndex].mIsMoving					= false;

		return destinationObject == toCheck;
	}
	/// <summary>
	/// Selects the pocket to hit with one cushion.
	/// </summary>
	/// <returns>The pocket to hit with one cushion.</returns>
	/// <param name="table">The billiard table.</param>
	/// <param name="ballIndex">The ball index.</param>
	/// <param name="result">The resulting point.</param>
	/// <param name="pockets">All the pockets.</param>
	private int selectPocketToHitWithOneCushion(Table table, int ballIndex, Point result, MovableObject[] pockets)
	{
		// For each pocket from last to first, finds a way for ball ballIndex to reach it:
		// straight, otherwise off one cushion. It then looks for a way for the cue ball to strike
		// ballIndex toward that point, straight or off one cushion. Returns the first pocket where
		// both parts work, with result holding the cue ball's target; returns -1 otherwise.
		Ball[]																balls																						= table.allBalls;
		
		for(int i = table.smNumberOfPockets - 1; i >= 0; i--)
		{
			// j is the next cushion to try for the object ball; it persists across the outer do
			// loop so the bank search resumes after a cushion whose cue route failed.
			int																j																							= 0;
			
			bool															locAcceptableResult																			= false;
			bool															acceptableResult																			= false;
			

			smVectorContainer.copy(balls[ballIndex].mMovement);
			smSpinVectorContainer.copy(balls[ballIndex].smSpinForwardVector);

			pockets[i].mMovement.mFromPoint.sub(balls[ballIndex].mMovement.mFromPoint, balls[ballIndex].mMovement);
			
			balls[ballIndex].mMovement.normalize();
			balls[ballIndex].mMovement.mul(160, false);
			balls[ballIndex].mIsMoving					= true;
			
			MovableObject											toCheck																						= GamePhysics.calculateAimCarefully(	balls,
								                                                                                                                                table.smWalls,
								                                                                                                                                balls[ballIndex],
								                                                                                                                                Statics.AIM_NUMBER_OF_ITERATIONS,
																																								pockets);
			if(toCheck != null)
			{
				switch(toCheck.mType)
				{
				case Statics.TYPE_DOT_MARKED_BALL:
				case Statics.TYPE_LINE_MARKED_BALL:
					{
						toCheck.mMovement.reset(0, 0);
						toCheck.smSpinForwardVector.reset(0, 0);
						toCheck.mIsMoving			= false;
						
						break;
					}
				}
				
				// Straight route into the pocket: the object ball's target is the pocket centre.
				if(pockets[i] == toCheck)
				{
					locAcceptableResult			= true;
					acceptableResult			= true;
					result.mXCoord				= pockets[i].mMovement.mFromPoint.mXCoord;
					result.mYCoord				= pockets[i].mMovement.mFromPoint.mYCoord;
				}
			}

		
			balls[ballIndex].mMovement.copy(smVectorContainer);
			balls[ballIndex].smSpinForwardVector.copy(smSpinVectorContainer);
			balls[ballIndex].mIsMoving					= false;

			// After a straight route whose cue shot fails, the flags are cleared and the loop
			// repeats to try banks; it ends once j reaches -1.
			do
			{
				if(locAcceptableResult == false)
				{
					do
					{
						acceptableResult	= canBallGetToPointAfterOneCushion(table, ballIndex, pockets[i].mMovement.mFromPoint, pockets[i], table.smWalls[j], result, pockets);

						j					= table.getNextCushion(j);

					}while(j != -1 && acceptableResult == false);
				}

				if(acceptableResult)
				{
					// The aiming point is built from result, the pocket centre or the cushion
					// contact point, not from the pocket itself.
					result.sub(balls[ballIndex].mMovement.mFromPoint, smBetweenCentersVectorContainer);
					smBetweenCentersVectorContainer.normalize();
					smBetweenCentersVectorContainer.reverse();
					smBetweenCentersVectorContainer.mul(114688, true);
					
					if(MathExtended.calculateDistance(	balls[0].mMovement.mFromPoint,
														balls[ballIndex].mMovement.mFromPoint) > MathExtended.calculateDistance(balls[0].mMovement.mFromPoint,
														smBetweenCentersVectorContainer.mToPoint))
					{
						// Only the cue ball's movement is saved here; its spin is set to zero
						// afterwards instead of being restored.
						smVectorContainer.copy(balls[0].mMovement);
						smBetweenCentersVectorContainer.mToPoint.sub(	balls[0].mMovement.mFromPoint,
																		balls[0].mMovement);
						
						balls[0].mMovement.normalize();
						balls[0].mMovement.mul(160, false);
						balls[0].mIsMoving		= true;
						
						toCheck					= GamePhysics.calculateAimCarefully(	balls,
                                                                              			table.smWalls,
								                                              			balls[0],
								                                              			Statics.AIM_NUMBER_OF_ITERATIONS,
																              			pockets);
						if(toCheck != null)
						{
							switch(toCheck.mType)
							{
							case Statics.TYPE_DOT_MARKED_BALL:
							case Statics.TYPE_LINE_MARKED_BALL:
								{
									toCheck.mMovement.reset(0, 0);
									toCheck.smSpinForwardVector.reset(0, 0);
									toCheck.mIsMoving			= false;
									
									break;
								}
							}
						}
						
						balls[0].mMovement.copy(smVectorContainer);
						balls[0].smSpinForwardVector.reset(0, 0);
						balls[0].mIsMoving		= false;
						
						if(balls[ballIndex] == toCheck)
						{
							// result becomes the straight aiming point for the cue ball.
							result.copy(smBetweenCentersVectorContainer.mToPoint);
							return i;
						}
					}	
					
					int														k																							= 0;

					do
					{
						// Cue ball off cushion k, with its contact nearer the aiming point than
						// ballIndex; on success result holds that cushion point, and each failed
						// attempt overwrites result.
						if(canBallGetToPointAfterOneCushion(table, 0, smBetweenCentersVectorContainer.mToPoint, balls[ballIndex], table.smWalls[k], result, pockets) == true && MathExtended.calculateDistance(result,
							smBetweenCentersVectorContainer.mToPoint) < MathExtended.calculateDistance(result,
							balls[ballIndex].mMovement.mFromPoint))
						{
							return i;
						}
						
						k				= table.getNextCushion(k);
					}while(k != -1);
				}

				if(locAcceptableResult)
				{
					locAcceptableResult	= false;
					acceptableResult	= false;
				}

			}while(j != -1);
		}
		
		return -1;
	}
	/// <summary>
	/// Select aiming place for the cue ball.
	/// </summary>
	/// <param name="table">The billiard table.</param>
	/// <param name="balls">All the balls.</param>
	/// <param name="pockets">All the pockets.</param>
	public bool placeCueBall(Table table, Ball[] balls, MovableObject[] pockets)
	{
		// Searches for a cue ball spot. For each eligible ball and pocket in ascending order, a
		// trial first confirms the ball alone rolls into the pocket. The cue ball is then put on
		// the aiming vector and a one-iteration calculateAim check runs. The first spot where that
		// check meets nothing or ball i is kept, and smBallAlreadyAim makes the next
		// selectHitVector use it. Returns false, with the cue ball flagged as pocketed, when no
		// spot passes.
		smBallAlreadyAim																			= false;

		for(int i = 1; i < table.rules.smNumberOfBalls; i++)
		{
			if(balls[i].mIsPocketed || table.rules.checkCueBallContact(i))
			{
				continue;
			}

			for(int j = 0; j < table.smNumberOfPockets; j++)
			{
				smVectorContainer.copy(balls[i].mMovement);
				smSpinVectorContainer.copy(balls[i].smSpinForwardVector);

				pockets[j].mMovement.mFromPoint.sub(balls[i].mMovement.mFromPoint,
												    balls[i].mMovement);

				balls[i].mMovement.normalize();
				balls[i].mMovement.mul(160, false);
				balls[i].mIsMoving		= true;

				// Trial of ball i rolling alone toward pocket j; its state is restored before the
				// result is examined.
				MovableObject											toCheck																						= GamePhysics.calculateAimCarefully(	balls,
																																																					table.smWalls,
																																																					balls[i],
																																																					Statics.AIM_NUMBER_OF_ITERATIONS,
																																																					pockets);

				balls[i].mMovement.copy(smVectorContainer);
				balls[i].smSpinForwardVector.copy(smSpinVectorContainer);
				balls[i].mIsMoving		= false;

				if(toCheck != null)
				{
					switch(toCheck.mType)
					{
					case Statics.TYPE_DOT_MARKED_BALL:
					case Statics.TYPE_LINE_MARKED_BALL:
						{
							toCheck.mMovement.reset(0, 0);
							toCheck.smSpinForwardVector.reset(0, 0);
							toCheck.mIsMoving			= false;
							
							break;
						}
					case Statics.TYPE_POCKET:
						{
							// Aiming vector for ball i and pocket j, then shifted by move so it
							// starts at its former end point.
							pockets[j].mMovement.mFromPoint.sub(balls[i].mMovement.mFromPoint,
															    smVectorContainer);
							smVectorContainer.normalize();
							smVectorContainer.reverse();
							smVectorContainer.mul(114688, true);
							
							smVectorContainer.move(smVectorContainer.mToPoint);
							
							// The cue ball is marked unpocketed for the trial; the failure path at
							// the end flags it pocketed again.
							balls[0].mIsPocketed				= false;
							balls[0].mMovement.copy(smVectorContainer);

							balls[i].smSpinForwardVector.reset(0, 0);
							balls[0].mIsMoving					= true;
							// One iteration moves the cue ball from the shifted vector's start
							// along it; afterwards the cue ball is moved to the vector's end point
							// and stopped.
							toCheck								= GamePhysics.calculateAim(	balls,
								                                                    		table.smWalls,
								                                                    		balls[0],
								                                                    		1,
								                                                    		false,
								                                                    		pockets);
							balls[0].mMovement.move(smVectorContainer.mToPoint);
							balls[0].mMovement.reset(0, 0);
							balls[0].smSpinForwardVector.reset(0, 0);
							balls[0].mIsMoving					= false;
							
							if(toCheck != null)
							{
								switch(toCheck.mType)
								{
								case Statics.TYPE_DOT_MARKED_BALL:
								case Statics.TYPE_LINE_MARKED_BALL:
									{
										toCheck.mMovement.reset(0, 0);
										toCheck.smSpinForwardVector.reset(0, 0);
										toCheck.mIsMoving			= false;
										
										break;
									}
								}			
							}
							
							// The position is accepted if the cue ball's path is clear or its first
							// hit is ball i.
							if(toCheck == null || balls[i] == toCheck)
							{
								// The cue ball's movement becomes the vector from its new spot to
								// ball i's centre, which selectHitVector hands out on its next
								// call.
								balls[i].mMovement.mFromPoint.sub(smVectorContainer.mToPoint,
								                                  balls[0].mMovement);
								smBallAlreadyAim															= true;
								
								return true;
							}

							// Leaves the switch only; the search continues with the next pocket.
							break;
						}
					}
				}
			}
		}

		// No ball and pocket gave a usable spot.
		balls[0].mIsPocketed														= true;

		return false;
	}
}
