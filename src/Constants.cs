/// <summary>
/// Holds the game's shared compile-time constants: mode-select and pause choices, turn, soft-key
/// and game-state ids, sound file names, colors, menu layout sizes, image and ball graphic indexes,
/// and lock indexes. Several id groups count up from 0, so values repeat across groups. For
/// example, 0 is QUICK_GAME, CONTINUE_GAME, SOFT_NONE and NONE alike, so a byte only has meaning
/// once its group is known. Counts such as MENU_MAXNUMBER sit apart from the ids they count, so the
/// two have to be kept in step by hand.
/// </summary>
public class Constants {
    public const int MAX_LOGO_COUNT = 0;
    // mode select
    public const byte QUICK_GAME = 0;
    public const byte VS_MODE = 1;
    public const byte STORY_MODE = 2;
    public const byte PUZZLE_MODE = 3;
    public const byte OPTION = 4;
    public const byte HELP = 5;
    public const byte ABOUT = 6;
    public const byte PHOTO = 7;
    /// <summary>
    /// Mode-select values run from 0 to 8, which is nine entries, the same number as
    /// MENU_MAXNUMBER.
    /// </summary>
    public const byte EXIT = 8;
    // sound file name
    public const string MENU_SOUND_NAME = "menu.mid";
    public const string HIT_SOUND_NAME = "hit.mid";
    // command : on pause
    public const byte CONTINUE_GAME = 0;
    public const byte PAUSE_OPTION = 1;
    public const byte PAUSE_HELP = 2;
    /// <summary>
    /// Pause commands run from 0 to 3, four entries, matching PAUSE_MENU_MAXNUMBER.
    /// </summary>
    public const byte RETURN_MAINMENU = 3;
    // turn id
    public const byte TID_FIRST_PLAYER_TURN = 0;
    public const byte TID_SECOND_PLAYER_TURN = 1;
    // sound index
    public const byte SOUND_MENU = 0;
    public const byte SOUND_EFFECT_HIT = 0;
    // soft key
    public const byte SOFT_NONE = 0;
    /// <summary>
    /// A zeroed soft-key value reads as SOFT_NONE.
    /// </summary>
    public const byte SOFT_OK = 1;
    public const byte SOFT_BACK = 2;
    public const byte SOFT_SKIP = 3;
    public const byte SOFT_PAUSE = 4;
    // game state
    public const byte NONE = 0;
    /// <summary>
    /// Game states share one range, 0 to 26: logos, sound and loading come first, then MENU with
    /// its substates 8 to 16, then GAME with its substates 18 to 26.
    /// </summary>
    public const byte LOGO1 = 1;
    public const byte LOGO2 = 2;
    public const byte LOGO3 = 3;
    public const byte LOGO4 = 4;
    public const byte SOUND = 5;
    public const byte LOADING = 6;
    public const byte MENU = 7;
    public const byte MENU_MAIN = 8;
    public const byte MENU_SELECT_NPC = 9;
    public const byte MENU_SELECTED_NPC = 10;
    public const byte MENU_OPTION = 11;
    public const byte MENU_HELP = 12;
    public const byte MENU_ABOUT = 13;
    public const byte MENU_EXIT = 14;
    public const byte MENU_PHOTO = 15;
    public const byte MENU_SELECT_PUZZLE = 16;
    public const byte GAME = 17;
    public const byte GAME_PLAY = 18;
    public const byte GAME_LOADING = 19;
    public const byte GAME_PAUSE = 20;
    public const byte GAME_OPTION = 21;
    public const byte GAME_HELP = 22;
    /// <summary>
    /// GAME_END is followed by its three outcomes, 24 to 26.
    /// </summary>
    public const byte GAME_END = 23;
    public const byte GAME_END_WIN = 24;
    public const byte GAME_END_SUCCESS = 25;
    public const byte GAME_END_FAIL = 26;
    // color
    public const int COLOR_HL = 0xF0AA20;
    public const int COLOR_BS = 0x333333;
    public const int COLOR_WHITE = 0xffffff;
    /// <summary>
    /// Red, blue, green and orange each come as a trio of dark, plain and BLACK-suffixed shades,
    /// declared in that order.
    /// </summary>
    public const int COLOR_DARK_RED = 0x9B1F2B;
    public const int COLOR_RED = 0xD20222;
    public const int COLOR_REDBLACK = 0x4A0200;
    public const int COLOR_DARK_BLUE = 0x0069BD;
    public const int COLOR_BLUE = 0x1396FF;
    public const int COLOR_BLUEBLACK = 0x102369;
    public const int COLOR_DARK_GREEN = 0x228400;
    public const int COLOR_GREEN = 0x3FFF06;
    public const int COLOR_GREENBLACK = 0x154F00;
    public const int COLOR_DARK_ORANGE = 0xEC6C00;
    public const int COLOR_ORANGE = 0xFF993C;
    public const int COLOR_ORANGEBLACK = 0x613612;
    public const int COLOR_DARK_GRAY = 0x2B313F;
    public const int COLOR_GRAY = 0x88909D;
    public const int COLOR_LIGHT_GRAY = 0xE0E0E0;
    // Bike Color
    public const int BIKE_COLOR_PALET1 = 0x5B2C12;
    public const int BIKE_COLOR_PALET2 = 0xB5280A;
    public const int BIKE_COLOR_PALET3 = 0xFF4633;
    // laser color
    public const int LASER_COLOR1 = 0x9999FF;
    public const int LASER_COLOR2 = 0xBBBBFF;
    public const int LASER_COLOR3 = 0xDDDDFF;
    // intro color
    public const int INTRO_COLOR = 0x1F1F1F;
    public const int CURSOR_COLOR = 0x075879;
    // menu
    public const byte PAUSE_MENU_MAXNUMBER = 4;
    public const byte MENU_MAXNUMBER = 9;
    public const byte MUSIC_MAXNUMBER = 1;
    public const int MENU_TEXT_WIDTH = 131;
    public const int MENU_TEXT_HEIGHT = 40;
    public const int MENU_BORDER_WIDTH = 16;
    public const int MENU_BORDER_HEIGHT = 16;
    public const int TABLE_BACK_VCENTER_WIDTH = 60;
    public const int TABLE_BACK_VCENTER_HEIGHT = 320;
    public const int TABLE_BACK_HCENTER_WIDTH = 120;
    public const int TABLE_BACK_HCENTER_HEIGHT = 20;
    public const int NPC_NAME_WIDTH = 51;
    public const int NPC_NAME_HEIGHT = 26;
    public const int MENU_SHADOW_WIDTH = 16;
    public const int MENU_SHADOW_HEIGHT = 16;
    public const int NPC_CONTENT_WIDTH = 26;
    public const int NPC_CONTENT_HEIGHT = 60;
    public const int MENU_SOFT_WIDTH = 33;
    public const int MENU_SOFT_HEIGHT = 20;
    public const int IMAGE_NUMBER_WIDTH = 10;
    public const int IMAGE_NUMBER_HEIGHT = 10;
    /// <summary>
    /// Both loading bars share MENU_LOADING_WIDTH and differ only in height.
    /// </summary>
    public const int MENU_LOADING_WIDTH = 210;
    public const int MENU_LOADING1_HEIGHT = 15;
    public const int MENU_LOADING2_HEIGHT = 11;
    // story mode
    public const byte PUZZLE_STAGE = 8;
    public const byte CHANGE_ICON_SPEED = 20;
    // index of image file
    public const byte IMAGE_MENU_TEXT_NUM = 11;
    public const byte IMAGE_NUMBER_INDEX = 12;
    /// <summary>
    /// Eight entries, matching the image indexes 0 to 7 from IMAGE_MENU_BACKGROUND to
    /// IMAGE_MENU_LOCK.
    /// </summary>
    public const byte IMAGE_MENU_NUM = 8;
    public const byte IMAGE_MENU_BACKGROUND = 0;
    public const byte IMAGE_NPC_NAME = 1;
    public const byte IMAGE_NPC_CONTENT = 2;
    public const byte IMAGE_MENU_TEXT = 3;
    public const byte IMAGE_MENU_SHADOW = 4;
    public const byte IMAGE_MENU_SOFT = 5;
    public const byte IMAGE_MENU_BORDER = 6;
    public const byte IMAGE_MENU_LOCK = 7;
    // gfx ids for balls
    public const int RID_GFX_BALL_CUE = 0;
    public const int RID_GFX_BALL_CIRCLE_YELLOW = 1;
    public const int RID_GFX_BALL_CIRCLE_BLUE = 2;
    public const int RID_GFX_BALL_CIRCLE_RED = 3;
    public const int RID_GFX_BALL_CIRCLE_PURPLE = 4;
    public const int RID_GFX_BALL_CIRCLE_ORANGE = 5;
    public const int RID_GFX_BALL_CIRCLE_GREEN = 6;
    public const int RID_GFX_BALL_CIRCLE_BROWN = 7;
    public const int RID_GFX_BALL_CIRCLE_BLACK = 8;
    public const int RID_GFX_BALL_STRIPE_YELLOW = 9;
    public const int RID_GFX_BALL_STRIPE_BLUE = 10;
    public const int RID_GFX_BALL_STRIPE_RED = 11;
    public const int RID_GFX_BALL_STRIPE_PURPLE = 12;
    public const int RID_GFX_BALL_STRIPE_ORANGE = 13;
    public const int RID_GFX_BALL_STRIPE_GREEN = 14;
    public const int RID_GFX_BALL_STRIPE_BROWN = 15;
    // lock index
    public const byte LOCK_NPC = 0;
    public const byte LOCK_PHOTO = 1;
}
