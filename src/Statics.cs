/*
 * Collects the game's shared values: ball numbers, object type codes, physics and aiming tuning
 * numbers, screen and pocket-bar sizes, feature switches and item identifier strings. Values
 * declared const are compiled into each caller, while the static fields can be changed at run time
 * and are read wherever they are used.
 */
using UnityEngine;

public class Statics
{

  public const int HEART_TIME = 10;

  /// <summary>
  /// Each ball index equals its number, so one constant serves as both ball number and array index,
  /// as in Rules reading balls[Statics.BALL_INDEX_9].
  /// </summary>
  public const int BALL_INDEX_0 = 0;
  public const int BALL_INDEX_1 = 1;
  public const int BALL_INDEX_2 = 2;
  public const int BALL_INDEX_3 = 3;
  public const int BALL_INDEX_4 = 4;
  public const int BALL_INDEX_5 = 5;
  public const int BALL_INDEX_6 = 6;
  public const int BALL_INDEX_7 = 7;
  public const int BALL_INDEX_8 = 8;
  public const int BALL_INDEX_9 = 9;
  public const int BALL_INDEX_10 = 10;
  public const int BALL_INDEX_11 = 11;
  public const int BALL_INDEX_12 = 12;
  public const int BALL_INDEX_13 = 13;
  public const int BALL_INDEX_14 = 14;
  public const int BALL_INDEX_15 = 15;

  public const int ITEM_ADD_POWER = 100000;
  public const int ITEM_ADD_LINE = 4;

  public const int MAX_SPIN = 6;
  public const int SPIN_SIDE_MULTIPLIER = 800;

  public const int POCKET_ANIMATION_NONE = -1;
  public const int POCKET_ANIMATION_MOVE_TO_BAR = 2;
  public const int POCKET_ANIMATION_RETURN_TO_TABLE = 4;

  /// <summary>
  /// RADIUS and MASS are shifted by 13 bits, not by FIXED_POINT_PRECISION: 7 &lt;&lt; 13 is 57344
  /// and 10 &lt;&lt; 13 is 81920.
  /// </summary>
  public const int RADIUS = 7 << 13;
  public const int BALL_SPINE_ROTATE_RATIO = 20;
  public const int MASS = 10 << 13;

  public const int POCKET_ANIMATION_COUNTER_LIMIT = 3;
  public const int POCKET_ANIMATION_COUNTER_PRE_LIMIT = 4;
  public const int POCKET_ANIMATION_FRAMES_NUMBER = 2;

  /// <summary>
  /// Ball type codes stored in mType; Rules.placeBalls uses the dot and line kinds, and the
  /// trick-shot rules test the red and yellow ones.
  /// </summary>
  public const int TYPE_RED_TRICK_SHOT_BALL = 3;
  public const int TYPE_DOT_MARKED_BALL = 4;
  public const int TYPE_YELLOW_TRICK_SHOT_BALL = 5;
  public const int TYPE_LINE_MARKED_BALL = 6;

  /// <summary>
  /// Type codes for table objects other than balls; the MovableObject pocket constructor sets
  /// TYPE_POCKET.
  /// </summary>
  public const int TYPE_POCKET = 8;
  public const int TYPE_WALL = 10;
  public const int TYPE_BOUNCER = 14;
  public const int TYPE_SPILLING = 18;
  public const int TYPE_WHEEL = 20;
  public const int TYPE_HOLE = 24;
  public const int TYPE_HOLE_DIAGONAL = 25;
  public const int TYPE_FAN = 26;

  //Coefficient of restitution(based on http://en.wikipedia.org/wiki/Coefficient_of_restitution)
  //Represents the energy loss after collision
  public const int BALL_COLLIDE_WALL_DECAY_BASE = 100;
  public const int BALL_COLLIDE_WALL_DECAY = 60;
  public const int BALL_COLLIDE_BALL_DECAY = 90;

  //How fast things slow down after the initial twisty stroke which causes curvature in the direction of both strokes seperately
  public const int BALL_SIDE_DECAY = 1;
  // When ball's spinning (just for fun)
  public const int BALL_SPIN_DELTA = 400;
  //How fast things slow down after the initial twisty stroke which causes curvature opposite of the direction in which the ball's moving(that's spin)
  public const int BALL_SPINFORWARD_DELTA = 35;

  public const int BALL_SLIDE_ROLL_DELTA = 1600;

  //Sideways hit multiplyer
  public const int BALL_SIDE_MUL = 30;
  //Forward hit multiplyer
  public const int BALL_SPIN_MUL = 80;

  public const int BALL_COLLISION_MONVEMENT_MUL = 10;

  //How much the aim line moves depending on the cues movement(cuz ambition ambition cue = crazy big aim line)
  public const int AIM_MOVEMENT_MULTIPLIER = 20 << 3;
  //How many iterations the aim line goes through while its calculated
  public const int AIM_NUMBER_OF_ITERATIONS = 50;
  //A multiplier for how much cue movement translates into spinning(I like multipliers..)
  public const int DIFFICULTY_MULTIPLIER = 30;

  public const bool DEBUG = true;

  public const float SCREEN_SCALE = 4.166666667E-3f;
  public const int SCREEN_HEIGHT = 480;
  public const int SCREEN_WIDTH = 800;
  public const int POCKET_BAR_WIDTH = 30;
  public const int POCKET_BAR_HEIGHT = -200;

  public const bool USE_NETWORK = true;

  public const int AI_THINK_TIME = 2;

  public const bool USE_VIBRA = false;

  public const int BALL_DIAMETER = 28;

  public const int POCKET_RADIUS = 10;

  /// <summary>
  /// Number of fractional bits in every fixed-point coordinate, so one whole unit is 4096; Point
  /// shifts whole values left by this amount and MovableObject shifts scaled products right by it.
  /// </summary>
  public const int FIXED_POINT_PRECISION = 12;

  /// <summary>
  /// 104 &lt;&lt; 10 evaluates to 106496.
  /// </summary>
  public const int MAX_HIT_STRENGTH = 104 << 10;
  public const int HIT_POWER_INCREASE = 100;

  public const int FRICTION = 4128;

  /// <summary>
  /// 65 &lt;&lt; 6 is 4160 and 66 &lt;&lt; 6 is 4224, on the same integer scale as the friction
  /// values written out in full around them.
  /// </summary>
  public const int ICE_FRICTION = 65 << 6;
  public const int GRASS_FRICTION = 66 << 6;
  public const int STEEL_FRICTION = 4192;
  public const int WOOD_FRICTION = 4192;
  public const int RUBBER_FRICTION = 4272;
  public const int MARBLE_FRICTION = 4112;

  public const int ELLIPSE_CENTER_DEFLECTION = 6;

  public const int CUE_LENGTH = 130;
  public const int AIM_LINE_LENGTH = 30;

  public const bool USE_BOUNCER = true;
  public const bool USE_SPILLING = true;
  public const bool USE_WHEEL = true;
  public const bool USE_HOLE = true;
  public const bool USE_FAN = true;

  public const int BOUNCER_RADIUS = 36;
  public const int BOUNCER_SPEED_INCREASE = 5;

  public const int SPILLING_RADIUS = 11;
  public const int SPILLING_SPEED_COEFICIENT = 92;

  public const int WHEEL_RADIUS = 19;
  public const int WHEEL_SPEED_COEFICIENT = 40;

  public const int HOLE_RADIUS = 25;
  public const int HOLE_SPEED_COEFICIENT = 30 ;
  public const int HOLE_STANDARD_DIAGONAL_ADDITIONAL_RADIUS = 2;
  public const int HOLE_SQUARE_ADDITIONAL_RADIUS = 6;
  public const int HOLE_ROUND_ADDITIONAL_RADIUS = 1;
  public const int HOLE_ELLIPSE_ADDITIONAL_RADIUS = -1;
  public const int HOLE_ELLIPSE_DIAGONAL_ADDITIONAL_RADIUS = -5;
  public const int HOLE_L_ADDITIONAL_RADIUS = 3;
  public const int HOLE_X_ADDITIONAL_RADIUS = 0;

  public const int FAN_RADIUS = 40;
  public const int FAN_SPEED_COEFICIENT = 15;
  public const int SPIN_BALL_RADIUS = 160;

  public const bool USE_POCKETED_BALL_ANIMATION = true;
  public const bool USE_POCKET_BAR = true;
  public const bool USE_TRICKSHOTS = true;
  public const bool USE_EARTHQUAKE = true;
  /// <summary>
  /// Static rather than const, so this switch and the static ones below it can be changed while the
  /// game runs.
  /// </summary>
  public static bool USE_REALISTIC_BALLS_ANIMATION = true;

  public const bool USE_ICE_TABLE_LOCATION = true;
  public const bool USE_SQUARE_TABLE_LOCATION = true;
  public const bool USE_ROUND_TABLE_LOCATION = true;
  public const bool USE_ELLIPSE_TABLE_LOCATION = true;
  public const bool USE_L_TABLE_LOCATION = true;
  public const bool USE_X_TABLE_LOCATION = true;
  public const bool USE_DIAMOND_TABLE_LOCATION = true;

  public const int DOT_MARKED_BALL_NUMBER_OF_FRAMES = 26;

  public const int CUE_DEFLECTION_MULTIPLIER = 5;

  public const int LINE_MARK_WIGHT = 4;
  public const int BALL_DIAMETER_UNITY = 30;

  public static int COUNTDOWNTIME = 60;

  public const int LINE_MARKED_BALL_NUMBER_OF_FRAMES = 20;
  public static bool USE_LONG_IN_ARITHMETIC_EXPRESSIONS = true;
  public static bool USE_CAREER_INTRO = true;


  public static bool USE_OPPONENT_THINKING = false;
  public static bool USE_REALISTIC_CUE = true;
  public static int IMAGE_SCALE_RELATIVE_TO_PHYSICS = 1;
  public static bool USE_AIM_LINE_WITH_COLLISIONS = true;

  /// <summary>
  /// Static initializers run in textual order, so this reads COUNTDOWNTIME as 60 and holds 180;
  /// changing COUNTDOWNTIME later does not update it.
  /// </summary>
  public static int TOURNAMENTS_COUNTDOWNTIME = 3 * COUNTDOWNTIME;

  public static bool USE_ALL_EIGHT_BALL_COLORS = true;
  public static bool USE_BALLS_ANIMATION = true;

  public static float FINE_TUNE_DELTA = 0.0025f;

  /// <summary>
  /// 45 * 10 gives 450 as the default for both power and spin.
  /// </summary>
  public static int DEF_CUE_POWER = 45 * 10;
  public static int DEF_CUE_SPIN = 45 * 10;
  public static int DEF_CUE_LINE = 40;

  public static string UME_DIAMOND = "ume_diamond";
  public static string UME_COIN = "ume_coin";
  public static string UME_CUE = "ume_cue";
  public static string UME_TABLE = "ume_table";
  public static string UME_HERO = "ume_hero";
  public static string UME_ITEM = "ume_item";
  /// <summary>
  /// Built from UME_ITEM when the type is initialized, giving ume_item_power and the two like it;
  /// UME_ITEM must stay declared above these lines, or these three would start with null in its
  /// place.
  /// </summary>
  public static string UME_ITEM_POWER = UME_ITEM+"_power";
  public static string UME_ITEM_SPIN = UME_ITEM + "_spin";
  public static string UME_ITEM_LINE = UME_ITEM + "_line";
}
