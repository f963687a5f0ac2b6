/*
 * Applies each game mode's rules to a table of numbered balls, where ball 0 is the cue ball and,
 * in eight ball, 1 to 7 and 9 to 15 form the two groups. The constructor sets the ball count and
 * rack positions for the chosen mode. checkCueBallContact and checkPocketedBall judge a shot,
 * closeTable assigns groups, findNextBall updates each side's target and checkEndGame reads those
 * targets, so findNextBall must run first. The turn flag and the foul counters are static and
 * shared by every instance; group ownership and targets belong to each instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rules
{
  /// <summary>
  /// Results of checkEndGame and checkForEarlyGameEnd: GAME_CONTINUE means no result, while
  /// GAME_END_PLAYER and GAME_END_AI name the winner.
  /// </summary>
  public static int GAME_CONTINUE = 0;
 
  public const int NINE_BALLS_RULES         = 0;
  public const int EIGHT_BALLS_RULES        = 1;
  public const int TRICK_SHOT_RULES         = 2;
  public const int GAME_EDITOR_RULES        = 3;
  public const int TUTORIAL_RULES           = 4;
  public const int GAME_TEST_GAMBLING0      = 5;

  public const int NINE_BALLS_NUMBER        = 10;
  public const int EIGHT_BALLS_NUMBER       = 16;
  public const int TUTORIAL_BALLS_NUMBER    = 2;

  public const int THE_EIGHTH_BALL          = 8;

  /// <summary>
  /// Holds one of the rule ids above, or -1 after unsetRules, which sends every switch in this
  /// class down its no-rule path.
  /// </summary>
  public int smRules = EIGHT_BALLS_RULES;
  public int smNumberOfBalls;
  public int smNextBall;
  /// <summary>
  /// smNextBall and smAINextBall hold the number of the ball each side must play next; -1 means no
  /// target remains for that side.
  /// </summary>
  public int smAINextBall;
  public static bool smAITurn = false;
  /// <summary>
  /// True when the AI owns balls 1 to 7 and the player owns 9 to 15; false swaps them.
  /// </summary>
  public bool smAIDotBalls;
  /// <summary>
  /// Read by findNextBall under nine-ball rules; initialize never allocates it, so it must be
  /// assigned through setSmRespotBalls first.
  /// </summary>
  public bool[] smRespotBalls;
  /// <summary>
  /// Maps each ball number to a rack position index, filled per mode in initialize.
  /// </summary>
  private int[] smBallsInitialSpots;

  public static int GAME_END_PLAYER = 1;
  public static int GAME_END_AI     = 2;
  private static int smAIConsecutiveFoulsCounter;
  private static int smConsecutiveFoulsCounter;
  /// <summary>
  /// Consecutive fouls by one side after which checkForEarlyGameEnd gives the game to the other
  /// side.
  /// </summary>
  private const int MAX_CONSECUTIVE_FOULS = 300;

  public bool smBallCollisionHappened = false;

  private static Dictionary<string,int> cs;
  private int TRICK_SHOT_NUMBERS = 10;
  public static int smSubRules = -1;


  public enum SUBRULES
  {
    standard = 1,
    callPocketOn8Ball = 2,
    callPocketOnAllShots = 3,
    offline = 4
  };

  public static int smCurPocket;

  /// <summary>
  /// True until closeTable assigns groups; while it is open, any ball but the eight is a legal
  /// pocket and only the eight is an illegal first contact.
  /// </summary>
  public bool smOpenTable = true;
  public bool smWasFirstTouchedBallNext     = false;
  public bool smWasNextBallPocketed         = false;
  public bool smWasAnyBallPocketed          = false;


  public Rules(int rulesType, Point head, Point foot)
  {
    initialize(rulesType, head, foot);
  }

  private void initialize(int rulesType, Point head, Point foot)
  {
    switch (rulesType)
    {
      case NINE_BALLS_RULES:         //Nine Balls
        smRules = NINE_BALLS_RULES;
        smNumberOfBalls = NINE_BALLS_NUMBER;
        smBallsInitialSpots = new int[smNumberOfBalls];
        // Balls 0 to 4 take positions 0 to 4, and the rest are listed one by one, so ball 8 takes
        // position 13 and ball 9 position 5.
        for (int i = 0; i < 5; i++)
        {
          smBallsInitialSpots[i] = i;
        }
        smBallsInitialSpots[5] = 6;
        smBallsInitialSpots[6] = 8;
        smBallsInitialSpots[7] = 9;
        smBallsInitialSpots[8] = 13;
        smBallsInitialSpots[9] = 5;

        smNextBall = 1;
        smAINextBall = 1;

        break;
      case EIGHT_BALLS_RULES:    //Eight Balls
        smRules = EIGHT_BALLS_RULES;
        smNumberOfBalls = EIGHT_BALLS_NUMBER;
        // Index 0, the cue ball, keeps the array default of 0.
        smBallsInitialSpots = new int[smNumberOfBalls];

        smBallsInitialSpots[1] = 1;
        smBallsInitialSpots[2] = 3;
        smBallsInitialSpots[3] = 4;
        smBallsInitialSpots[4] = 8;
        smBallsInitialSpots[5] = 13;
        smBallsInitialSpots[6] = 11;
        smBallsInitialSpots[7] = 10;
        smBallsInitialSpots[8] = 5;
        smBallsInitialSpots[9] = 12;
        smBallsInitialSpots[10] = 9;
        smBallsInitialSpots[11] = 2;
        smBallsInitialSpots[12] = 6;
        smBallsInitialSpots[13] = 7;
        smBallsInitialSpots[14] = 14;
        smBallsInitialSpots[15] = 15;

        break;

      case TRICK_SHOT_RULES:
      case GAME_EDITOR_RULES:    //Trick Shot Rules
        smRules = rulesType;
        // A ten-ball table that reuses eight ball's positions for balls 1 to 9.
        smNumberOfBalls = TRICK_SHOT_NUMBERS;
        smBallsInitialSpots = new int[smNumberOfBalls];
        smBallsInitialSpots[1] = 1;
        smBallsInitialSpots[2] = 3;
        smBallsInitialSpots[3] = 4;
        smBallsInitialSpots[4] = 8;
        smBallsInitialSpots[5] = 13;
        smBallsInitialSpots[6] = 11;
        smBallsInitialSpots[7] = 10;
        smBallsInitialSpots[8] = 5;
        smBallsInitialSpots[9] = 12;

        break;

      case TUTORIAL_RULES:       //Tutorial
        smRules = TUTORIAL_RULES;
        smNumberOfBalls = TUTORIAL_BALLS_NUMBER;
        smBallsInitialSpots = new int[smNumberOfBalls];
        smBallsInitialSpots[1] = 1;


        break;

      case GAME_TEST_GAMBLING0:       
        smRules = GAME_TEST_GAMBLING0;
        // The ball count comes from the synced table data, and each ball keeps its own index as
        // its position.
        smNumberOfBalls = GameInfoManager.instance.newSyncTableData.balls.Length;
        smBallsInitialSpots = new int[smNumberOfBalls];
        for (int i = 0; i < smBallsInitialSpots.Length; i++)
        {
            smBallsInitialSpots[i] = i;
        }

        break;
    }

    // Every mode starts with an open table and the AI holding balls 1 to 7. The static foul
    // counters are cleared for all instances, while smAITurn is left as it was.
    smOpenTable = true;
    smAIDotBalls = true;
    smConsecutiveFoulsCounter = 0;
    smAIConsecutiveFoulsCounter = 0;
    smBallCollisionHappened = false;
  }

  //This should be called when you want to switch to another table rule or switch back to the game tab
  public void unsetRules()
  {
    // With -1 no case matches: checkPocketedBall and checkCueBallContact return false,
    // findNextBall and closeTable do nothing, and checkEndGame returns GAME_CONTINUE.
    smRules = -1;
    smAITurn = false;
    smOpenTable = true;
  }

  public Ball[] placeBalls(Point[] spots)
  {
    // Needs at least 16 spots, because indexes 0 to 15 are read. Balls 0 to 8 are made dot-marked
    // and 9 to 15 line-marked, each with a fresh Point copy of its spot rather than the array
    // element.
    Ball[] balls = new Ball[spots.Length];

    balls[0] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[0]), Statics.BALL_INDEX_0);
    balls[1] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[1]), Statics.BALL_INDEX_1);
    balls[2] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[2]), Statics.BALL_INDEX_2);
    balls[3] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[3]), Statics.BALL_INDEX_3);
    balls[4] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[4]), Statics.BALL_INDEX_4);
    balls[5] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[5]), Statics.BALL_INDEX_5);
    balls[6] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[6]), Statics.BALL_INDEX_6);
    balls[7] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[7]), Statics.BALL_INDEX_7);
    balls[8] = new Ball(Statics.TYPE_DOT_MARKED_BALL, new Point(spots[8]), Statics.BALL_INDEX_8);
    balls[9] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[9]), Statics.BALL_INDEX_9);
    balls[10] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[10]), Statics.BALL_INDEX_10);
    balls[11] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[11]), Statics.BALL_INDEX_11);
    balls[12] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[12]), Statics.BALL_INDEX_12);
    balls[13] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[13]), Statics.BALL_INDEX_13);
    balls[14] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[14]), Statics.BALL_INDEX_14);
    balls[15] = new Ball(Statics.TYPE_LINE_MARKED_BALL, new Point(spots[15]), Statics.BALL_INDEX_15);

    return balls;
  }

  /// <summary>
  /// Returns true when pocketing this ball counts for the side now shooting; the cue ball never
  /// counts, and modes with no case below, such as the editor and tutorial, always return false.
  /// </summary>
  public bool checkPocketedBall(int pocketedBallNumber, Ball[] balls)
  {
    if (pocketedBallNumber == Statics.BALL_INDEX_0)
    {
      return false;
    }

    switch (smRules)
    {
      case NINE_BALLS_RULES:    //Nine Balls
        return (pocketedBallNumber == smNextBall);
      case EIGHT_BALLS_RULES:    //Eight Balls
        // Balls 1 to 7 count for the side that owns them, or for anyone while the table is open,
        // and 9 to 15 likewise: with smAIDotBalls true, the player pocketing ball 3 on a closed
        // table gets false.
        if (pocketedBallNumber < Statics.BALL_INDEX_8)
        {
          if ((smAIDotBalls && smAITurn) ||
             (!smAIDotBalls && !smAITurn) || smOpenTable)
          {
            return true;
          }
        }
        else if (pocketedBallNumber > Statics.BALL_INDEX_8)
        {
          if ((!smAIDotBalls && smAITurn) ||
             (smAIDotBalls && !smAITurn) || smOpenTable)
          {
            return true;
          }
        }
        else
        {
          // The eight counts only when it is the shooting side's next ball, which findNextBall
          // sets once that side's group is cleared.
          if ((smNextBall == Statics.BALL_INDEX_8 && !smAITurn) ||
             (smAINextBall == Statics.BALL_INDEX_8 && smAITurn))
          {
            return true;
          }
        }
        return false;
      case TRICK_SHOT_RULES:       //Trick Shot
        // Red and yellow trick-shot balls never count; every other ball does.
        if (pocketedBallNumber == Statics.BALL_INDEX_0 ||
            balls[pocketedBallNumber].mType == Statics.TYPE_RED_TRICK_SHOT_BALL ||
            balls[pocketedBallNumber].mType == Statics.TYPE_YELLOW_TRICK_SHOT_BALL)
        {
          return false;
        }
        else
        {
          return true;
        }
    }

    return false;
  }
  public void findNextBall(Ball[] balls)
  {
    switch (smRules)
    {
      case NINE_BALLS_RULES:         //Nine Balls
        if (smNextBall == -1)
        {
          return;
        }
        // Nothing changes until the current target is down and not marked for respot; sinking the
        // nine as the target sets both sides to -1.
        if (balls[smNextBall].mIsPocketed && !smRespotBalls[smNextBall])
        {
          if (smNextBall == Statics.BALL_INDEX_9)
          {
            smNextBall = -1;
            smAINextBall = -1;   
            return;
          }
          else
          {
            // Scans upward for the first ball still on the table or marked for respot: with target
            // 3 and balls 3 and 4 pocketed, the new target is 5. If every higher ball is down, the
            // target stays as it was.
            for (int i = smNextBall + 1; i < smNumberOfBalls; i++)
            {
              if (balls[i].mIsPocketed && !smRespotBalls[i])
              {
                //Do Nothing!
              }
              else
              {
                smNextBall = i;
                smAINextBall = i;
                break;
              }
            }
          }
        }

        break;
      case EIGHT_BALLS_RULES:    //Eight Balls
        //Find the next first non-pocketed ball
        int leftFirst = -1;
        int rightFirst = -1;
        for (int i = Statics.BALL_INDEX_1; i < Statics.BALL_INDEX_8; i++)
        {
          if (!balls[i].mIsPocketed)
          {
            leftFirst = i;
            break;
          }
        }
        for (int i = Statics.BALL_INDEX_9; i < EIGHT_BALLS_NUMBER; i++)
        {
          if (!balls[i].mIsPocketed)
          {
            rightFirst = i;
            break;
          }
        }

        // Each side gets the lowest unpocketed ball of its own group, or -1 when that group is
        // empty; this also runs while the table is open, using the default assignment.
        if (smAIDotBalls)
        {
          smAINextBall = leftFirst;
          smNextBall = rightFirst;
        }
        else
        {
          smAINextBall = rightFirst;
          smNextBall = leftFirst;
        }

        //Check if table is cleared out
        if (smAINextBall == -1 && !balls[Statics.BALL_INDEX_8].mIsPocketed)
        {
          smAINextBall = Statics.BALL_INDEX_8;
        }
        if (smNextBall == -1 && !balls[Statics.BALL_INDEX_8].mIsPocketed)
        {
          smNextBall = Statics.BALL_INDEX_8;
        }
        break;
      case TUTORIAL_RULES:
      case GAME_TEST_GAMBLING0:
        // These modes always target ball 1.
        smNextBall = Statics.BALL_INDEX_1;
        smAINextBall = Statics.BALL_INDEX_1;
        break;
    }
  }

  /// <summary>
  /// Under eight ball, the pocketed ball and whose turn it is decide the groups, so the AI sinking
  /// ball 3 or the player sinking ball 12 both give the AI balls 1 to 7. A pocketed eight matches
  /// neither test and keeps the current assignment, though the table still closes.
  /// </summary>
  public void closeTable(int pocketedBallNumber)
  {
    switch (smRules)
    {
      case NINE_BALLS_RULES:         //Nine Balls
        break;
      case EIGHT_BALLS_RULES:    //Eight Balls
        if ((smAITurn && pocketedBallNumber < THE_EIGHTH_BALL) ||
           (!smAITurn && pocketedBallNumber > THE_EIGHTH_BALL))
        {
          smAIDotBalls = true;
        }
        if ((smAITurn && pocketedBallNumber > THE_EIGHTH_BALL) ||
           (!smAITurn && pocketedBallNumber < THE_EIGHTH_BALL))
        {
          smAIDotBalls = false;
        }

        // The HUD receives whether the player holds the dot-marked balls, which is the negation of
        // smAIDotBalls.
        HUD.Instance.InitBallImage(smAIDotBalls == false, GameEngine.Instance.smTable.allBalls, true);

        break;
      // Other modes return before smOpenTable is cleared, so the table stays open.
      default:
        return;
    }

    smOpenTable = false;
  }

  /// <summary>
  /// Returns true when the first ball hit is not a legal target for the shooter, and false when it
  /// is.
  /// </summary>
  public bool checkCueBallContact(int touchedBallNumber)
  {
    switch (smRules)
    {
      case NINE_BALLS_RULES:
        if (smNextBall != touchedBallNumber)
        {
          return true;
        }
        break;
      case EIGHT_BALLS_RULES:
        if (smOpenTable)
        {
          // On an open table only hitting the eight first is illegal.
          return touchedBallNumber == Statics.BALL_INDEX_8;
        }
        if (touchedBallNumber < Statics.BALL_INDEX_8)
        {
          if ((smAITurn && smAIDotBalls) || (!smAITurn && !smAIDotBalls))
          {
            return false;
          }
        }
        else if (touchedBallNumber > Statics.BALL_INDEX_8)
        {
          if ((smAITurn && !smAIDotBalls) || (!smAITurn && smAIDotBalls))
          {
            return false;
          }
        }
        else
        {
          // Hitting the eight first is legal only when it is the shooter's next ball.
          if ((smAITurn && smAINextBall == Statics.BALL_INDEX_8) || (!smAITurn && smNextBall == Statics.BALL_INDEX_8))
          {
            return false;
          }
        }
        return true;
    }
    // Other modes and a legal nine-ball hit fall through to false.
    return false;
  }

  /// <summary>
  /// Returns false when either ball in the contact is a red trick-shot ball.
  /// </summary>
  public bool checkTrickshotBallsContact(Ball firstBall, Ball secondBall)
  {
    if (firstBall.mType == Statics.TYPE_RED_TRICK_SHOT_BALL ||
        secondBall.mType == Statics.TYPE_RED_TRICK_SHOT_BALL)
    {
      return false;
    }
    else
    {
      return true;
    }
  }

  /// <summary>
  /// Adds a foul to the shooting side's counter and ends the game for the other side when a counter
  /// reaches exactly 300; the player's counter is tested first. Because the test is an equality, a
  /// counter already past 300 ends nothing.
  /// </summary>
  public static int checkForEarlyGameEnd()
  {
    if (smAITurn)
    {
      smAIConsecutiveFoulsCounter++;
    }
    else
    {
      smConsecutiveFoulsCounter++;
    }

    if (smConsecutiveFoulsCounter == MAX_CONSECUTIVE_FOULS)
    {
      return GAME_END_AI;
    }
    else if (smAIConsecutiveFoulsCounter == MAX_CONSECUTIVE_FOULS)
    {
      return GAME_END_PLAYER;
    }

    return GAME_CONTINUE;
  }
  /// <summary>
  /// Clears only the counter of the side now shooting.
  /// </summary>
  public static void resetFoulCounters()
  {
    if (smAITurn)
    {
      smAIConsecutiveFoulsCounter = 0;
    }
    else
    {
      smConsecutiveFoulsCounter = 0;
    }
  }

  /// <summary>
  /// Decides the result of a shot from the pocketed flags and the next-ball values, so findNextBall
  /// must already have run for the same shot.
  /// </summary>
  public int checkEndGame(Ball[] balls, bool isItFoul)
  {
    switch (smRules)
    {
      case NINE_BALLS_RULES:         //Nine Balls
        // Without a foul, the shooter wins once the nine is down, whether or not it was the
        // target.
        if (!isItFoul)
        {
          if (smNextBall == -1)
          {
            if (smAITurn)
            {
              return GAME_END_AI;
            }
            else
            {
              return GAME_END_PLAYER;
            }
          }
          else if (balls[Statics.BALL_INDEX_9].mIsPocketed)
          {
            if (smAITurn)
            {
              return GAME_END_AI;
            }
            else
            {
              return GAME_END_PLAYER;
            }
          }
        }
        else
        {
          // After a foul, a nine pocketed as the target gives the game to the opponent; a nine
          // pocketed out of order on a foul lets play continue.
          if (smNextBall == -1 && balls[Statics.BALL_INDEX_9].mIsPocketed)
          {
            if (smAITurn)
            {
              return GAME_END_PLAYER;
            }
            else
            {
              return GAME_END_AI;
            }
          }
        }
        break;
      case EIGHT_BALLS_RULES:    //Eight Balls
        // A pocketed eight always ends the game: a foul gives it to the opponent, and without a
        // foul the shooter wins only if their next ball is -1, that is, their group was cleared;
        // otherwise the opponent wins.
        if (balls[THE_EIGHTH_BALL].mIsPocketed)
        {
          if (isItFoul)
          {
            if (smAITurn)
            {
              return GAME_END_PLAYER;
            }
            else
            {
              return GAME_END_AI;
            }
          }
          else
          {
            if (smNextBall == -1 && !smAITurn)
            {
              return GAME_END_PLAYER;
            }
            else if (smAINextBall == -1 && smAITurn)
            {
              return GAME_END_AI;
            }
            else
            {
              if (smAITurn)
              {
                return GAME_END_PLAYER;
              }
              else
              {
                return GAME_END_AI;
              }
            }
          }
        }
        break;
      case TRICK_SHOT_RULES:       //Trick Shot!
        if (!isItFoul)
        {
          bool trickShotFinished = true;

          // The player wins once every ball from 1 up is pocketed, apart from red and yellow
          // trick-shot balls; this mode never returns a win for the AI.
          for (int i = 1; i < smNumberOfBalls; i++)
          {
            if (!balls[i].mIsPocketed &&
                balls[i].mType != Statics.TYPE_YELLOW_TRICK_SHOT_BALL &&
                balls[i].mType != Statics.TYPE_RED_TRICK_SHOT_BALL)
            {
              trickShotFinished = false;
              break;
            }
          }

          if (trickShotFinished)
          {
            return GAME_END_PLAYER;
          }
        }
        break;
      case TUTORIAL_RULES:       //Tutorial
        // Sinking ball 1 ends these modes with a player win, foul or not.
        if (balls[Statics.BALL_INDEX_1].mIsPocketed)
        {
          return GAME_END_PLAYER;
        }
        break;
      case GAME_TEST_GAMBLING0:
        if (balls[Statics.BALL_INDEX_1].mIsPocketed)
        {
            return GAME_END_PLAYER;
        }
        break;
    }

    return GAME_CONTINUE;
  }
  public int getSmNumberOfBalls()
  {
    return smNumberOfBalls;
  }


  public void setSmNumberOfBalls(int _smNumberOfBalls)
  {
    smNumberOfBalls = _smNumberOfBalls;
  }


  public int getSmNextBall()
  {
    return smNextBall;
  }


  public void setSmNextBall(int smNextBall)
  {
    this.smNextBall = smNextBall;
  }


  public int getSmAINextBall()
  {
    return smAINextBall;
  }


  public void setSmAINextBall(int smAINextBall)
  {
    this.smAINextBall = smAINextBall;
  }


  public bool isSmAITurn()
  {
    return smAITurn;
  }


  /// <summary>
  /// Static, so the turn changes for every Rules instance at once.
  /// </summary>
  public static void setSmAITurn(bool _smAITurn)
  {
    smAITurn = _smAITurn;
  }


  public bool isSmAIDotBalls()
  {
    return smAIDotBalls;
  }


  public void setSmAIDotBalls(bool smAIDotBalls)
  {
    this.smAIDotBalls = smAIDotBalls;
  }


  public bool isSmOpenTable()
  {
    return smOpenTable;
  }


  public void setSmOpenTable(bool smOpenTable)
  {
    this.smOpenTable = smOpenTable;
  }


  public bool[] getSmRespotBalls()
  {
    return smRespotBalls;
  }


  public void setSmRespotBalls(bool[] smRespotBalls)
  {
    this.smRespotBalls = smRespotBalls;
  }


  public int[] getSmBallsInitialSpots()
  {
    return smBallsInitialSpots;
  }


  public void setSmBallsInitialSpots(int[] smBallsInitialSpots)
  {
    this.smBallsInitialSpots = smBallsInitialSpots;
  }


  public int getSmAIConsecutiveFoulsCounter()
  {
    return smAIConsecutiveFoulsCounter;
  }


  public static void setSmAIConsecutiveFoulsCounter(int _smAIConsecutiveFoulsCounter)
  {
    smAIConsecutiveFoulsCounter = _smAIConsecutiveFoulsCounter;
  }


  public int getSmConsecutiveFoulsCounter()
  {
    return smConsecutiveFoulsCounter;
  }


  public static void setSmConsecutiveFoulsCounter(int _smConsecutiveFoulsCounter)
  {
    smConsecutiveFoulsCounter = _smConsecutiveFoulsCounter;
  }


  public bool isSmBallCollisionHappened()
  {
    return smBallCollisionHappened;
  }


  public void setSmBallCollisionHappened(bool smBallCollisionHappened)
  {
    this.smBallCollisionHappened = smBallCollisionHappened;
  }
   /// <summary>
   /// Maps a sub-rule name to SUBRULES by exact, case-sensitive match; any other string, including
   /// one for offline play, leaves smSubRules as it was, and it starts at -1.
   /// </summary>
   public static void TranslateSubRules(string subRule)
  {
    switch (subRule)
    {
      case "Standard":
        smSubRules = (int)Rules.SUBRULES.standard;
        break;

      case "CallPocketOn8Ball":
        smSubRules = (int)Rules.SUBRULES.callPocketOn8Ball;
        break;

      case "CallPocketOnAllShots":
        smSubRules = (int)Rules.SUBRULES.callPocketOnAllShots;
        break;
    }
  }
}
