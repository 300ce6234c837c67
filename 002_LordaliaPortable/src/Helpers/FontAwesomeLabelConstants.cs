namespace Lordalia.Portable.Helpers
{
	/// <summary>
	/// Contains constants for most Font Awesome font icon code points.
	/// </summary>
	public static class FontAwesomeLabelConstants
	{
		/// <summary>
		/// "fa fa-glass"
		/// </summary>
		public const string GLASS = "\uF000";

		/// <summary>
		/// "fa fa-music"
		/// </summary>
		public const string MUSIC = "\uF001";

		/// <summary>
		/// "fa fa-search"
		/// </summary>
		public const string SEARCH = "\uF002";

		/// <summary>
		/// "fa fa-envelope-o"
		/// </summary>
		public const string ENVELOPE_O = "\uF003";

		/// <summary>
		/// "fa fa-heart"
		/// </summary>
		public const string HEART = "\uF004";

		/// <summary>
		/// "fa fa-star"
		/// </summary>
		public const string STAR = "\uF005";

		/// <summary>
		/// "fa fa-star-o"
		/// </summary>
		public const string STAR_O = "\uF006";

		/// <summary>
		/// "fa fa-user"
		/// </summary>
		public const string USER = "\uF007";

		/// <summary>
		/// "fa fa-film"
		/// </summary>
		public const string FILM = "\uF008";

		/// <summary>
		/// "fa fa-th-large"
		/// </summary>
		public const string TH_LARGE = "\uF009";

		/// <summary>
		/// "fa fa-th"
		/// </summary>
		public const string TH = "\uF00A";

		/// <summary>
		/// "fa fa-th-list"
		/// </summary>
		public const string TH_LIST = "\uF00B";

		/// <summary>
		/// "fa fa-check"
		/// </summary>
		public const string CHECK = "\uF00C";

		/// <summary>
		/// "fa fa-remove"
		/// </summary>
		public const string REMOVE = "\uF00D";

		/// <summary>
		/// "fa fa-close"
		/// </summary>
		public const string CLOSE = "\uF00D";

		/// <summary>
		/// "fa fa-times"
		/// </summary>
		public const string TIMES = "\uF00D";

		/// <summary>
		/// "fa fa-search-plus"
		/// </summary>
		public const string SEARCH_PLUS = "\uF00E";

		/// <summary>
		/// "fa fa-search-minus"
		/// </summary>
		public const string SEARCH_MINUS = "\uF010";

		/// <summary>
		/// "fa fa-power-off"
		/// </summary>
		public const string POWER_OFF = "\uF011";

		/// <summary>
		/// "fa fa-signal"
		/// </summary>
		public const string SIGNAL = "\uF012";

		/// <summary>
		/// "fa fa-gear"
		/// </summary>
		public const string GEAR = "\uF013";

		/// <summary>
		/// "fa fa-cog"
		/// </summary>
		public const string COG = "\uF013";

		/// <summary>
		/// "fa fa-trash-o"
		/// </summary>
		public const string TRASH_O = "\uF014";

		/// <summary>
		/// "fa fa-home"
		/// </summary>
		public const string HOME = "\uF015";

		/// <summary>
		/// "fa fa-file-o"
		/// </summary>
		public const string FILE_O = "\uF016";

		/// <summary>
		/// "fa fa-clock-o"
		/// </summary>
		public const string CLOCK_O = "\uF017";

		/// <summary>
		/// "fa fa-road"
		/// </summary>
		public const string ROAD = "\uF018";

		/// <summary>
		/// "fa fa-download"
		/// </summary>
		public const string DOWNLOAD = "\uF019";

		/// <summary>
		/// "fa fa-arrow-circle-o-down"
		/// </summary>
		public const string ARROW_CIRCLE_O_DOWN = "\uF01A";

		/// <summary>
		/// "fa fa-arrow-circle-o-up"
		/// </summary>
		public const string ARROW_CIRCLE_O_UP = "\uF01B";

		/// <summary>
		/// "fa fa-inbox"
		/// </summary>
		public const string INBOX = "\uF01C";

		/// <summary>
		/// "fa fa-play-circle-o"
		/// </summary>
		public const string PLAY_CIRCLE_O = "\uF01D";

		/// <summary>
		/// "fa fa-rotate-right"
		/// </summary>
		public const string ROTATE_RIGHT = "\uF01E";

		/// <summary>
		/// "fa fa-repeat"
		/// </summary>
		public const string REPEAT = "\uF01E";

		/// <summary>
		/// "fa fa-refresh"
		/// </summary>
		public const string REFRESH = "\uF021";

		/// <summary>
		/// "fa fa-list-alt"
		/// </summary>
		public const string LIST_ALT = "\uF022";

		/// <summary>
		/// "fa fa-lock"
		/// </summary>
		public const string LOCK = "\uF023";

		/// <summary>
		/// "fa fa-flag"
		/// </summary>
		public const string FLAG = "\uF024";

		/// <summary>
		/// "fa fa-headphones"
		/// </summary>
		public const string HEADPHONES = "\uF025";

		/// <summary>
		/// "fa fa-volume-off"
		/// </summary>
		public const string VOLUME_OFF = "\uF026";

		/// <summary>
		/// "fa fa-volume-down"
		/// </summary>
		public const string VOLUME_DOWN = "\uF027";

		/// <summary>
		/// "fa fa-volume-up"
		/// </summary>
		public const string VOLUME_UP = "\uF028";

		/// <summary>
		/// "fa fa-qrcode"
		/// </summary>
		public const string QRCODE = "\uF029";

		/// <summary>
		/// "fa fa-barcode"
		/// </summary>
		public const string BARCODE = "\uF02A";

		/// <summary>
		/// "fa fa-tag"
		/// </summary>
		public const string TAG = "\uF02B";

		/// <summary>
		/// "fa fa-tags"
		/// </summary>
		public const string TAGS = "\uF02C";

		/// <summary>
		/// "fa fa-book"
		/// </summary>
		public const string BOOK = "\uF02D";

		/// <summary>
		/// "fa fa-bookmark"
		/// </summary>
		public const string BOOKMARK = "\uF02E";

		/// <summary>
		/// "fa fa-print"
		/// </summary>
		public const string PRINT = "\uF02F";

		/// <summary>
		/// "fa fa-camera"
		/// </summary>
		public const string CAMERA = "\uF030";

		/// <summary>
		/// "fa fa-font"
		/// </summary>
		public const string FONT = "\uF031";

		/// <summary>
		/// "fa fa-bold"
		/// </summary>
		public const string BOLD = "\uF032";

		/// <summary>
		/// "fa fa-italic"
		/// </summary>
		public const string ITALIC = "\uF033";

		/// <summary>
		/// "fa fa-text-height"
		/// </summary>
		public const string TEXT_HEIGHT = "\uF034";

		/// <summary>
		/// "fa fa-text-width"
		/// </summary>
		public const string TEXT_WIDTH = "\uF035";

		/// <summary>
		/// "fa fa-align-left"
		/// </summary>
		public const string ALIGN_LEFT = "\uF036";

		/// <summary>
		/// "fa fa-align-center"
		/// </summary>
		public const string ALIGN_CENTER = "\uF037";

		/// <summary>
		/// "fa fa-align-right"
		/// </summary>
		public const string ALIGN_RIGHT = "\uF038";

		/// <summary>
		/// "fa fa-align-justify"
		/// </summary>
		public const string ALIGN_JUSTIFY = "\uF039";

		/// <summary>
		/// "fa fa-list"
		/// </summary>
		public const string LIST = "\uF03A";

		/// <summary>
		/// "fa fa-dedent"
		/// </summary>
		public const string DEDENT = "\uF03B";

		/// <summary>
		/// "fa fa-outdent"
		/// </summary>
		public const string OUTDENT = "\uF03B";

		/// <summary>
		/// "fa fa-indent"
		/// </summary>
		public const string INDENT = "\uF03C";

		/// <summary>
		/// "fa fa-video-camera"
		/// </summary>
		public const string VIDEO_CAMERA = "\uF03D";

		/// <summary>
		/// "fa fa-photo"
		/// </summary>
		public const string PHOTO = "\uF03E";

		/// <summary>
		/// "fa fa-image"
		/// </summary>
		public const string IMAGE = "\uF03E";

		/// <summary>
		/// "fa fa-picture-o"
		/// </summary>
		public const string PICTURE_O = "\uF03E";

		/// <summary>
		/// "fa fa-pencil"
		/// </summary>
		public const string PENCIL = "\uF040";

		/// <summary>
		/// "fa fa-map-marker"
		/// </summary>
		public const string MAP_MARKER = "\uF041";

		/// <summary>
		/// "fa fa-adjust"
		/// </summary>
		public const string ADJUST = "\uF042";

		/// <summary>
		/// "fa fa-tint"
		/// </summary>
		public const string TINT = "\uF043";

		/// <summary>
		/// "fa fa-edit"
		/// </summary>
		public const string EDIT = "\uF044";

		/// <summary>
		/// "fa fa-pencil-square-o"
		/// </summary>
		public const string PENCIL_SQUARE_O = "\uF044";

		/// <summary>
		/// "fa fa-share-square-o"
		/// </summary>
		public const string SHARE_SQUARE_O = "\uF045";

		/// <summary>
		/// "fa fa-check-square-o"
		/// </summary>
		public const string CHECK_SQUARE_O = "\uF046";

		/// <summary>
		/// "fa fa-arrows"
		/// </summary>
		public const string ARROWS = "\uF047";

		/// <summary>
		/// "fa fa-step-backward"
		/// </summary>
		public const string STEP_BACKWARD = "\uF048";

		/// <summary>
		/// "fa fa-fast-backward"
		/// </summary>
		public const string ST_BACKWARD = "\uF049";

		/// <summary>
		/// "fa fa-backward"
		/// </summary>
		public const string BACKWARD = "\uF04A";

		/// <summary>
		/// "fa fa-play"
		/// </summary>
		public const string PLAY = "\uF04B";

		/// <summary>
		/// "fa fa-pause"
		/// </summary>
		public const string PAUSE = "\uF04C";

		/// <summary>
		/// "fa fa-stop"
		/// </summary>
		public const string STOP = "\uF04D";

		/// <summary>
		/// "fa fa-forward"
		/// </summary>
		public const string FORWARD = "\uF04E";

		/// <summary>
		/// "fa fa-fast-forward"
		/// </summary>
		public const string ST_FORWARD = "\uF050";

		/// <summary>
		/// "fa fa-step-forward"
		/// </summary>
		public const string STEP_FORWARD = "\uF051";

		/// <summary>
		/// "fa fa-eject"
		/// </summary>
		public const string EJECT = "\uF052";

		/// <summary>
		/// "fa fa-chevron-left"
		/// </summary>
		public const string CHEVRON_LEFT = "\uF053";

		/// <summary>
		/// "fa fa-chevron-right"
		/// </summary>
		public const string CHEVRON_RIGHT = "\uF054";

		/// <summary>
		/// "fa fa-plus-circle"
		/// </summary>
		public const string PLUS_CIRCLE = "\uF055";

		/// <summary>
		/// "fa fa-minus-circle"
		/// </summary>
		public const string MINUS_CIRCLE = "\uF056";

		/// <summary>
		/// "fa fa-times-circle"
		/// </summary>
		public const string TIMES_CIRCLE = "\uF057";

		/// <summary>
		/// "fa fa-check-circle"
		/// </summary>
		public const string CHECK_CIRCLE = "\uF058";

		/// <summary>
		/// "fa fa-question-circle"
		/// </summary>
		public const string QUESTION_CIRCLE = "\uF059";

		/// <summary>
		/// "fa fa-info-circle"
		/// </summary>
		public const string INFO_CIRCLE = "\uF05A";

		/// <summary>
		/// "fa fa-crosshairs"
		/// </summary>
		public const string CROSSHAIRS = "\uF05B";

		/// <summary>
		/// "fa fa-times-circle-o"
		/// </summary>
		public const string TIMES_CIRCLE_O = "\uF05C";

		/// <summary>
		/// "fa fa-check-circle-o"
		/// </summary>
		public const string CHECK_CIRCLE_O = "\uF05D";

		/// <summary>
		/// "fa fa-ban"
		/// </summary>
		public const string BAN = "\uF05E";

		/// <summary>
		/// "fa fa-arrow-left"
		/// </summary>
		public const string ARROW_LEFT = "\uF060";

		/// <summary>
		/// "fa fa-arrow-right"
		/// </summary>
		public const string ARROW_RIGHT = "\uF061";

		/// <summary>
		/// "fa fa-arrow-up"
		/// </summary>
		public const string ARROW_UP = "\uF062";

		/// <summary>
		/// "fa fa-arrow-down"
		/// </summary>
		public const string ARROW_DOWN = "\uF063";

		/// <summary>
		/// "fa fa-mail-forward"
		/// </summary>
		public const string MAIL_FORWARD = "\uF064";

		/// <summary>
		/// "fa fa-share"
		/// </summary>
		public const string SHARE = "\uF064";

		/// <summary>
		/// "fa fa-expand"
		/// </summary>
		public const string EXPAND = "\uF065";

		/// <summary>
		/// "fa fa-compress"
		/// </summary>
		public const string COMPRESS = "\uF066";

		/// <summary>
		/// "fa fa-plus"
		/// </summary>
		public const string PLUS = "\uF067";

		/// <summary>
		/// "fa fa-minus"
		/// </summary>
		public const string MINUS = "\uF068";

		/// <summary>
		/// "fa fa-asterisk"
		/// </summary>
		public const string ASTERISK = "\uF069";

		/// <summary>
		/// "fa fa-exclamation-circle"
		/// </summary>
		public const string EXCLAMATION_CIRCLE = "\uF06A";

		/// <summary>
		/// "fa fa-gift"
		/// </summary>
		public const string GIFT = "\uF06B";

		/// <summary>
		/// "fa fa-leaf"
		/// </summary>
		public const string LEAF = "\uF06C";

		/// <summary>
		/// "fa fa-fire"
		/// </summary>
		public const string FIRE = "\uF06D";

		/// <summary>
		/// "fa fa-eye"
		/// </summary>
		public const string EYE = "\uF06E";

		/// <summary>
		/// "fa fa-eye-slash"
		/// </summary>
		public const string EYE_SLASH = "\uF070";

		/// <summary>
		/// "fa fa-warning"
		/// </summary>
		public const string WARNING = "\uF071";

		/// <summary>
		/// "fa fa-exclamation-triangle"
		/// </summary>
		public const string EXCLAMATION_TRIANGLE = "\uF071";

		/// <summary>
		/// "fa fa-plane"
		/// </summary>
		public const string PLANE = "\uF072";

		/// <summary>
		/// "fa fa-calendar"
		/// </summary>
		public const string CALENDAR = "\uF073";

		/// <summary>
		/// "fa fa-random"
		/// </summary>
		public const string RANDOM = "\uF074";

		/// <summary>
		/// "fa fa-comment"
		/// </summary>
		public const string COMMENT = "\uF075";

		/// <summary>
		/// "fa fa-magnet"
		/// </summary>
		public const string MAGNET = "\uF076";

		/// <summary>
		/// "fa fa-chevron-up"
		/// </summary>
		public const string CHEVRON_UP = "\uF077";

		/// <summary>
		/// "fa fa-chevron-down"
		/// </summary>
		public const string CHEVRON_DOWN = "\uF078";

		/// <summary>
		/// "fa fa-retweet"
		/// </summary>
		public const string RETWEET = "\uF079";

		/// <summary>
		/// "fa fa-shopping-cart"
		/// </summary>
		public const string SHOPPING_CART = "\uF07A";

		/// <summary>
		/// "fa fa-folder"
		/// </summary>
		public const string FOLDER = "\uF07B";

		/// <summary>
		/// "fa fa-folder-open"
		/// </summary>
		public const string FOLDER_OPEN = "\uF07C";

		/// <summary>
		/// "fa fa-arrows-v"
		/// </summary>
		public const string ARROWS_V = "\uF07D";

		/// <summary>
		/// "fa fa-arrows-h"
		/// </summary>
		public const string ARROWS_H = "\uF07E";

		/// <summary>
		/// "fa fa-bar-chart-o"
		/// </summary>
		public const string BAR_CHART_O = "\uF080";

		/// <summary>
		/// "fa fa-bar-chart"
		/// </summary>
		public const string BAR_CHART = "\uF080";

		/// <summary>
		/// "fa fa-twitter-square"
		/// </summary>
		public const string TWITTER_SQUARE = "\uF081";

		/// <summary>
		/// "fa fa-facebook-square"
		/// </summary>
		public const string CEBOOK_SQUARE = "\uF082";

		/// <summary>
		/// "fa fa-camera-retro"
		/// </summary>
		public const string CAMERA_RETRO = "\uF083";

		/// <summary>
		/// "fa fa-key"
		/// </summary>
		public const string KEY = "\uF084";

		/// <summary>
		/// "fa fa-gears"
		/// </summary>
		public const string GEARS = "\uF085";

		/// <summary>
		/// "fa fa-cogs"
		/// </summary>
		public const string COGS = "\uF085";

		/// <summary>
		/// "fa fa-comments"
		/// </summary>
		public const string COMMENTS = "\uF086";

		/// <summary>
		/// "fa fa-thumbs-o-up"
		/// </summary>
		public const string THUMBS_O_UP = "\uF087";

		/// <summary>
		/// "fa fa-thumbs-o-down"
		/// </summary>
		public const string THUMBS_O_DOWN = "\uF088";

		/// <summary>
		/// "fa fa-star-half"
		/// </summary>
		public const string STAR_HALF = "\uF089";

		/// <summary>
		/// "fa fa-heart-o"
		/// </summary>
		public const string HEART_O = "\uF08A";

		/// <summary>
		/// "fa fa-sign-out"
		/// </summary>
		public const string SIGN_OUT = "\uF08B";

		/// <summary>
		/// "fa fa-linkedin-square"
		/// </summary>
		public const string LINKEDIN_SQUARE = "\uF08C";

		/// <summary>
		/// "fa fa-thumb-tack"
		/// </summary>
		public const string THUMB_TACK = "\uF08D";

		/// <summary>
		/// "fa fa-external-link"
		/// </summary>
		public const string EXTERNAL_LINK = "\uF08E";

		/// <summary>
		/// "fa fa-sign-in"
		/// </summary>
		public const string SIGN_IN = "\uF090";

		/// <summary>
		/// "fa fa-trophy"
		/// </summary>
		public const string TROPHY = "\uF091";

		/// <summary>
		/// "fa fa-github-square"
		/// </summary>
		public const string GITHUB_SQUARE = "\uF092";

		/// <summary>
		/// "fa fa-upload"
		/// </summary>
		public const string UPLOAD = "\uF093";

		/// <summary>
		/// "fa fa-lemon-o"
		/// </summary>
		public const string LEMON_O = "\uF094";

		/// <summary>
		/// "fa fa-phone"
		/// </summary>
		public const string PHONE = "\uF095";

		/// <summary>
		/// "fa fa-square-o"
		/// </summary>
		public const string SQUARE_O = "\uF096";

		/// <summary>
		/// "fa fa-bookmark-o"
		/// </summary>
		public const string BOOKMARK_O = "\uF097";

		/// <summary>
		/// "fa fa-phone-square"
		/// </summary>
		public const string PHONE_SQUARE = "\uF098";

		/// <summary>
		/// "fa fa-twitter"
		/// </summary>
		public const string TWITTER = "\uF099";

		/// <summary>
		/// "fa fa-facebook-f"
		/// </summary>
		public const string CEBOOK_F = "\uF09A";

		/// <summary>
		/// "fa fa-facebook"
		/// </summary>
		public const string CEBOOK = "\uF09A";

		/// <summary>
		/// "fa fa-github"
		/// </summary>
		public const string GITHUB = "\uF09B";

		/// <summary>
		/// "fa fa-unlock"
		/// </summary>
		public const string UNLOCK = "\uF09C";

		/// <summary>
		/// "fa fa-credit-card"
		/// </summary>
		public const string CREDIT_CARD = "\uF09D";

		/// <summary>
		/// "fa fa-feed"
		/// </summary>
		public const string FEED = "\uF09E";

		/// <summary>
		/// "fa fa-rss"
		/// </summary>
		public const string RSS = "\uF09E";

		/// <summary>
		/// "fa fa-hdd-o"
		/// </summary>
		public const string HDD_O = "\uF0A0";

		/// <summary>
		/// "fa fa-bullhorn"
		/// </summary>
		public const string BULLHORN = "\uF0A1";

		/// <summary>
		/// "fa fa-bell"
		/// </summary>
		public const string BELL = "\uF0F3";

		/// <summary>
		/// "fa fa-certificate"
		/// </summary>
		public const string CERTIFICATE = "\uF0A3";

		/// <summary>
		/// "fa fa-hand-o-right"
		/// </summary>
		public const string HAND_O_RIGHT = "\uF0A4";

		/// <summary>
		/// "fa fa-hand-o-left"
		/// </summary>
		public const string HAND_O_LEFT = "\uF0A5";

		/// <summary>
		/// "fa fa-hand-o-up"
		/// </summary>
		public const string HAND_O_UP = "\uF0A6";

		/// <summary>
		/// "fa fa-hand-o-down"
		/// </summary>
		public const string HAND_O_DOWN = "\uF0A7";

		/// <summary>
		/// "fa fa-arrow-circle-left"
		/// </summary>
		public const string ARROW_CIRCLE_LEFT = "\uF0A8";

		/// <summary>
		/// "fa fa-arrow-circle-right"
		/// </summary>
		public const string ARROW_CIRCLE_RIGHT = "\uF0A9";

		/// <summary>
		/// "fa fa-arrow-circle-up"
		/// </summary>
		public const string ARROW_CIRCLE_UP = "\uF0AA";

		/// <summary>
		/// "fa fa-arrow-circle-down"
		/// </summary>
		public const string ARROW_CIRCLE_DOWN = "\uF0AB";

		/// <summary>
		/// "fa fa-globe"
		/// </summary>
		public const string GLOBE = "\uF0AC";

		/// <summary>
		/// "fa fa-wrench"
		/// </summary>
		public const string WRENCH = "\uF0AD";

		/// <summary>
		/// "fa fa-tasks"
		/// </summary>
		public const string TASKS = "\uF0AE";

		/// <summary>
		/// "fa fa-filter"
		/// </summary>
		public const string FILTER = "\uF0B0";

		/// <summary>
		/// "fa fa-briefcase"
		/// </summary>
		public const string BRIEFCASE = "\uF0B1";

		/// <summary>
		/// "fa fa-arrows-alt"
		/// </summary>
		public const string ARROWS_ALT = "\uF0B2";

		/// <summary>
		/// "fa fa-group"
		/// </summary>
		public const string GROUP = "\uF0C0";

		/// <summary>
		/// "fa fa-users"
		/// </summary>
		public const string USERS = "\uF0C0";

		/// <summary>
		/// "fa fa-chain"
		/// </summary>
		public const string CHAIN = "\uF0C1";

		/// <summary>
		/// "fa fa-link"
		/// </summary>
		public const string LINK = "\uF0C1";

		/// <summary>
		/// "fa fa-cloud"
		/// </summary>
		public const string CLOUD = "\uF0C2";

		/// <summary>
		/// "fa fa-flask"
		/// </summary>
		public const string FLASK = "\uF0C3";

		/// <summary>
		/// "fa fa-cut"
		/// </summary>
		public const string CUT = "\uF0C4";

		/// <summary>
		/// "fa fa-scissors"
		/// </summary>
		public const string SCISSORS = "\uF0C4";

		/// <summary>
		/// "fa fa-copy"
		/// </summary>
		public const string COPY = "\uF0C5";

		/// <summary>
		/// "fa fa-files-o"
		/// </summary>
		public const string FILES_O = "\uF0C5";

		/// <summary>
		/// "fa fa-paperclip"
		/// </summary>
		public const string PAPERCLIP = "\uF0C6";

		/// <summary>
		/// "fa fa-save"
		/// </summary>
		public const string SAVE = "\uF0C7";

		/// <summary>
		/// "fa fa-floppy-o"
		/// </summary>
		public const string FLOPPY_O = "\uF0C7";

		/// <summary>
		/// "fa fa-square"
		/// </summary>
		public const string SQUARE = "\uF0C8";

		/// <summary>
		/// "fa fa-navicon"
		/// </summary>
		public const string NAVICON = "\uF0C9";

		/// <summary>
		/// "fa fa-reorder"
		/// </summary>
		public const string REORDER = "\uF0C9";

		/// <summary>
		/// "fa fa-bars"
		/// </summary>
		public const string BARS = "\uF0C9";

		/// <summary>
		/// "fa fa-list-ul"
		/// </summary>
		public const string LIST_UL = "\uF0CA";

		/// <summary>
		/// "fa fa-list-ol"
		/// </summary>
		public const string LIST_OL = "\uF0CB";

		/// <summary>
		/// "fa fa-strikethrough"
		/// </summary>
		public const string STRIKETHROUGH = "\uF0CC";

		/// <summary>
		/// "fa fa-underline"
		/// </summary>
		public const string UNDERLINE = "\uF0CD";

		/// <summary>
		/// "fa fa-table"
		/// </summary>
		public const string TABLE = "\uF0CE";

		/// <summary>
		/// "fa fa-magic"
		/// </summary>
		public const string MAGIC = "\uF0D0";

		/// <summary>
		/// "fa fa-truck"
		/// </summary>
		public const string TRUCK = "\uF0D1";

		/// <summary>
		/// "fa fa-pinterest"
		/// </summary>
		public const string PINTEREST = "\uF0D2";

		/// <summary>
		/// "fa fa-pinterest-square"
		/// </summary>
		public const string PINTEREST_SQUARE = "\uF0D3";

		/// <summary>
		/// "fa fa-google-plus-square"
		/// </summary>
		public const string GOOGLE_PLUS_SQUARE = "\uF0D4";

		/// <summary>
		/// "fa fa-google-plus"
		/// </summary>
		public const string GOOGLE_PLUS = "\uF0D5";

		/// <summary>
		/// "fa fa-money"
		/// </summary>
		public const string MONEY = "\uF0D6";

		/// <summary>
		/// "fa fa-caret-down"
		/// </summary>
		public const string CARET_DOWN = "\uF0D7";

		/// <summary>
		/// "fa fa-caret-up"
		/// </summary>
		public const string CARET_UP = "\uF0D8";

		/// <summary>
		/// "fa fa-caret-left"
		/// </summary>
		public const string CARET_LEFT = "\uF0D9";

		/// <summary>
		/// "fa fa-caret-right"
		/// </summary>
		public const string CARET_RIGHT = "\uF0DA";

		/// <summary>
		/// "fa fa-columns"
		/// </summary>
		public const string COLUMNS = "\uF0DB";

		/// <summary>
		/// "fa fa-unsorted"
		/// </summary>
		public const string UNSORTED = "\uF0DC";

		/// <summary>
		/// "fa fa-sort"
		/// </summary>
		public const string SORT = "\uF0DC";

		/// <summary>
		/// "fa fa-sort-down"
		/// </summary>
		public const string SORT_DOWN = "\uF0DD";

		/// <summary>
		/// "fa fa-sort-desc"
		/// </summary>
		public const string SORT_DESC = "\uF0DD";

		/// <summary>
		/// "fa fa-sort-up"
		/// </summary>
		public const string SORT_UP = "\uF0DE";

		/// <summary>
		/// "fa fa-sort-asc"
		/// </summary>
		public const string SORT_ASC = "\uF0DE";

		/// <summary>
		/// "fa fa-envelope"
		/// </summary>
		public const string ENVELOPE = "\uF0E0";

		/// <summary>
		/// "fa fa-linkedin"
		/// </summary>
		public const string LINKEDIN = "\uF0E1";

		/// <summary>
		/// "fa fa-rotate-left"
		/// </summary>
		public const string ROTATE_LEFT = "\uF0E2";

		/// <summary>
		/// "fa fa-undo"
		/// </summary>
		public const string UNDO = "\uF0E2";

		/// <summary>
		/// "fa fa-legal"
		/// </summary>
		public const string LEGAL = "\uF0E3";

		/// <summary>
		/// "fa fa-gavel"
		/// </summary>
		public const string GAVEL = "\uF0E3";

		/// <summary>
		/// "fa fa-dashboard"
		/// </summary>
		public const string DASHBOARD = "\uF0E4";

		/// <summary>
		/// "fa fa-tachometer"
		/// </summary>
		public const string TACHOMETER = "\uF0E4";

		/// <summary>
		/// "fa fa-comment-o"
		/// </summary>
		public const string COMMENT_O = "\uF0E5";

		/// <summary>
		/// "fa fa-comments-o"
		/// </summary>
		public const string COMMENTS_O = "\uF0E6";

		/// <summary>
		/// "fa fa-flash"
		/// </summary>
		public const string FLASH = "\uF0E7";

		/// <summary>
		/// "fa fa-bolt"
		/// </summary>
		public const string BOLT = "\uF0E7";

		/// <summary>
		/// "fa fa-sitemap"
		/// </summary>
		public const string SITEMAP = "\uF0E8";

		/// <summary>
		/// "fa fa-umbrella"
		/// </summary>
		public const string UMBRELLA = "\uF0E9";

		/// <summary>
		/// "fa fa-paste"
		/// </summary>
		public const string PASTE = "\uF0EA";

		/// <summary>
		/// "fa fa-clipboard"
		/// </summary>
		public const string CLIPBOARD = "\uF0EA";

		/// <summary>
		/// "fa fa-lightbulb-o"
		/// </summary>
		public const string LIGHTBULB_O = "\uF0EB";

		/// <summary>
		/// "fa fa-exchange"
		/// </summary>
		public const string EXCHANGE = "\uF0EC";

		/// <summary>
		/// "fa fa-cloud-download"
		/// </summary>
		public const string CLOUD_DOWNLOAD = "\uF0ED";

		/// <summary>
		/// "fa fa-cloud-upload"
		/// </summary>
		public const string CLOUD_UPLOAD = "\uF0EE";

		/// <summary>
		/// "fa fa-user-md"
		/// </summary>
		public const string USER_MD = "\uF0F0";

		/// <summary>
		/// "fa fa-stethoscope"
		/// </summary>
		public const string STETHOSCOPE = "\uF0F1";

		/// <summary>
		/// "fa fa-suitcase"
		/// </summary>
		public const string SUITCASE = "\uF0F2";

		/// <summary>
		/// "fa fa-bell-o"
		/// </summary>
		public const string BELL_O = "\uF0A2";

		/// <summary>
		/// "fa fa-coffee"
		/// </summary>
		public const string COFFEE = "\uF0F4";

		/// <summary>
		/// "fa fa-cutlery"
		/// </summary>
		public const string CUTLERY = "\uF0F5";

		/// <summary>
		/// "fa fa-file-text-o"
		/// </summary>
		public const string FILE_TEXT_O = "\uF0F6";

		/// <summary>
		/// "fa fa-building-o"
		/// </summary>
		public const string BUILDING_O = "\uF0F7";

		/// <summary>
		/// "fa fa-hospital-o"
		/// </summary>
		public const string HOSPITAL_O = "\uF0F8";

		/// <summary>
		/// "fa fa-ambulance"
		/// </summary>
		public const string AMBULANCE = "\uF0F9";

		/// <summary>
		/// "fa fa-medkit"
		/// </summary>
		public const string MEDKIT = "\uF0FA";

		/// <summary>
		/// "fa fa-fighter-jet"
		/// </summary>
		public const string FIGHTER_JET = "\uF0FB";

		/// <summary>
		/// "fa fa-beer"
		/// </summary>
		public const string BEER = "\uF0FC";

		/// <summary>
		/// "fa fa-h-square"
		/// </summary>
		public const string H_SQUARE = "\uF0FD";

		/// <summary>
		/// "fa fa-plus-square"
		/// </summary>
		public const string PLUS_SQUARE = "\uF0FE";

		/// <summary>
		/// "fa fa-angle-double-left"
		/// </summary>
		public const string ANGLE_DOUBLE_LEFT = "\uF100";

		/// <summary>
		/// "fa fa-angle-double-right"
		/// </summary>
		public const string ANGLE_DOUBLE_RIGHT = "\uF101";

		/// <summary>
		/// "fa fa-angle-double-up"
		/// </summary>
		public const string ANGLE_DOUBLE_UP = "\uF102";

		/// <summary>
		/// "fa fa-angle-double-down"
		/// </summary>
		public const string ANGLE_DOUBLE_DOWN = "\uF103";

		/// <summary>
		/// "fa fa-angle-left"
		/// </summary>
		public const string ANGLE_LEFT = "\uF104";

		/// <summary>
		/// "fa fa-angle-right"
		/// </summary>
		public const string ANGLE_RIGHT = "\uF105";

		/// <summary>
		/// "fa fa-angle-up"
		/// </summary>
		public const string ANGLE_UP = "\uF106";

		/// <summary>
		/// "fa fa-angle-down"
		/// </summary>
		public const string ANGLE_DOWN = "\uF107";

		/// <summary>
		/// "fa fa-desktop"
		/// </summary>
		public const string DESKTOP = "\uF108";

		/// <summary>
		/// "fa fa-laptop"
		/// </summary>
		public const string LAPTOP = "\uF109";

		/// <summary>
		/// "fa fa-tablet"
		/// </summary>
		public const string TABLET = "\uF10A";

		/// <summary>
		/// "fa fa-mobile-phone"
		/// </summary>
		public const string MOBILE_PHONE = "\uF10B";

		/// <summary>
		/// "fa fa-mobile"
		/// </summary>
		public const string MOBILE = "\uF10B";

		/// <summary>
		/// "fa fa-circle-o"
		/// </summary>
		public const string CIRCLE_O = "\uF10C";

		/// <summary>
		/// "fa fa-quote-left"
		/// </summary>
		public const string QUOTE_LEFT = "\uF10D";

		/// <summary>
		/// "fa fa-quote-right"
		/// </summary>
		public const string QUOTE_RIGHT = "\uF10E";

		/// <summary>
		/// "fa fa-spinner"
		/// </summary>
		public const string SPINNER = "\uF110";

		/// <summary>
		/// "fa fa-circle"
		/// </summary>
		public const string CIRCLE = "\uF111";

		/// <summary>
		/// "fa fa-mail-reply"
		/// </summary>
		public const string MAIL_REPLY = "\uF112";

		/// <summary>
		/// "fa fa-reply"
		/// </summary>
		public const string REPLY = "\uF112";

		/// <summary>
		/// "fa fa-github-alt"
		/// </summary>
		public const string GITHUB_ALT = "\uF113";

		/// <summary>
		/// "fa fa-folder-o"
		/// </summary>
		public const string FOLDER_O = "\uF114";

		/// <summary>
		/// "fa fa-folder-open-o"
		/// </summary>
		public const string FOLDER_OPEN_O = "\uF115";

		/// <summary>
		/// "fa fa-smile-o"
		/// </summary>
		public const string SMILE_O = "\uF118";

		/// <summary>
		/// "fa fa-frown-o"
		/// </summary>
		public const string FROWN_O = "\uF119";

		/// <summary>
		/// "fa fa-meh-o"
		/// </summary>
		public const string MEH_O = "\uF11A";

		/// <summary>
		/// "fa fa-gamepad"
		/// </summary>
		public const string GAMEPAD = "\uF11B";

		/// <summary>
		/// "fa fa-keyboard-o"
		/// </summary>
		public const string KEYBOARD_O = "\uF11C";

		/// <summary>
		/// "fa fa-flag-o"
		/// </summary>
		public const string FLAG_O = "\uF11D";

		/// <summary>
		/// "fa fa-flag-checkered"
		/// </summary>
		public const string FLAG_CHECKERED = "\uF11E";

		/// <summary>
		/// "fa fa-terminal"
		/// </summary>
		public const string TERMINAL = "\uF120";

		/// <summary>
		/// "fa fa-code"
		/// </summary>
		public const string CODE = "\uF121";

		/// <summary>
		/// "fa fa-mail-reply-all"
		/// </summary>
		public const string MAIL_REPLY_ALL = "\uF122";

		/// <summary>
		/// "fa fa-reply-all"
		/// </summary>
		public const string REPLY_ALL = "\uF122";

		/// <summary>
		/// "fa fa-star-half-empty"
		/// </summary>
		public const string STAR_HALF_EMPTY = "\uF123";

		/// <summary>
		/// "fa fa-star-half-full"
		/// </summary>
		public const string STAR_HALF_FULL = "\uF123";

		/// <summary>
		/// "fa fa-star-half-o"
		/// </summary>
		public const string STAR_HALF_O = "\uF123";

		/// <summary>
		/// "fa fa-location-arrow"
		/// </summary>
		public const string LOCATION_ARROW = "\uF124";

		/// <summary>
		/// "fa fa-crop"
		/// </summary>
		public const string CROP = "\uF125";

		/// <summary>
		/// "fa fa-code-fork"
		/// </summary>
		public const string CODE_FORK = "\uF126";

		/// <summary>
		/// "fa fa-unlink"
		/// </summary>
		public const string UNLINK = "\uF127";

		/// <summary>
		/// "fa fa-chain-broken"
		/// </summary>
		public const string CHAIN_BROKEN = "\uF127";

		/// <summary>
		/// "fa fa-question"
		/// </summary>
		public const string QUESTION = "\uF128";

		/// <summary>
		/// "fa fa-info"
		/// </summary>
		public const string INFO = "\uF129";

		/// <summary>
		/// "fa fa-exclamation"
		/// </summary>
		public const string EXCLAMATION = "\uF12A";

		/// <summary>
		/// "fa fa-superscript"
		/// </summary>
		public const string SUPERSCRIPT = "\uF12B";

		/// <summary>
		/// "fa fa-subscript"
		/// </summary>
		public const string SUBSCRIPT = "\uF12C";

		/// <summary>
		/// "fa fa-eraser"
		/// </summary>
		public const string ERASER = "\uF12D";

		/// <summary>
		/// "fa fa-puzzle-piece"
		/// </summary>
		public const string PUZZLE_PIECE = "\uF12E";

		/// <summary>
		/// "fa fa-microphone"
		/// </summary>
		public const string MICROPHONE = "\uF130";

		/// <summary>
		/// "fa fa-microphone-slash"
		/// </summary>
		public const string MICROPHONE_SLASH = "\uF131";

		/// <summary>
		/// "fa fa-shield"
		/// </summary>
		public const string SHIELD = "\uF132";

		/// <summary>
		/// "fa fa-calendar-o"
		/// </summary>
		public const string CALENDAR_O = "\uF133";

		/// <summary>
		/// "fa fa-fire-extinguisher"
		/// </summary>
		public const string FIRE_EXTINGUISHER = "\uF134";

		/// <summary>
		/// "fa fa-rocket"
		/// </summary>
		public const string ROCKET = "\uF135";

		/// <summary>
		/// "fa fa-maxcdn"
		/// </summary>
		public const string MAXCDN = "\uF136";

		/// <summary>
		/// "fa fa-chevron-circle-left"
		/// </summary>
		public const string CHEVRON_CIRCLE_LEFT = "\uF137";

		/// <summary>
		/// "fa fa-chevron-circle-right"
		/// </summary>
		public const string CHEVRON_CIRCLE_RIGHT = "\uF138";

		/// <summary>
		/// "fa fa-chevron-circle-up"
		/// </summary>
		public const string CHEVRON_CIRCLE_UP = "\uF139";

		/// <summary>
		/// "fa fa-chevron-circle-down"
		/// </summary>
		public const string CHEVRON_CIRCLE_DOWN = "\uF13A";

		/// <summary>
		/// "fa fa-css3"
		/// </summary>
		public const string CSSTHREE = "\uF13C";

		/// <summary>
		/// "fa fa-anchor"
		/// </summary>
		public const string ANCHOR = "\uF13D";

		/// <summary>
		/// "fa fa-unlock-alt"
		/// </summary>
		public const string UNLOCK_ALT = "\uF13E";

		/// <summary>
		/// "fa fa-bullseye"
		/// </summary>
		public const string BULLSEYE = "\uF140";

		/// <summary>
		/// "fa fa-ellipsis-h"
		/// </summary>
		public const string ELLIPSIS_H = "\uF141";

		/// <summary>
		/// "fa fa-ellipsis-v"
		/// </summary>
		public const string ELLIPSIS_V = "\uF142";

		/// <summary>
		/// "fa fa-rss-square"
		/// </summary>
		public const string RSS_SQUARE = "\uF143";

		/// <summary>
		/// "fa fa-play-circle"
		/// </summary>
		public const string PLAY_CIRCLE = "\uF144";

		/// <summary>
		/// "fa fa-ticket"
		/// </summary>
		public const string TICKET = "\uF145";

		/// <summary>
		/// "fa fa-minus-square"
		/// </summary>
		public const string MINUS_SQUARE = "\uF146";

		/// <summary>
		/// "fa fa-minus-square-o"
		/// </summary>
		public const string MINUS_SQUARE_O = "\uF147";

		/// <summary>
		/// "fa fa-level-up"
		/// </summary>
		public const string LEVEL_UP = "\uF148";

		/// <summary>
		/// "fa fa-level-down"
		/// </summary>
		public const string LEVEL_DOWN = "\uF149";

		/// <summary>
		/// "fa fa-check-square"
		/// </summary>
		public const string CHECK_SQUARE = "\uF14A";

		/// <summary>
		/// "fa fa-pencil-square"
		/// </summary>
		public const string PENCIL_SQUARE = "\uF14B";

		/// <summary>
		/// "fa fa-external-link-square"
		/// </summary>
		public const string EXTERNAL_LINK_SQUARE = "\uF14C";

		/// <summary>
		/// "fa fa-share-square"
		/// </summary>
		public const string SHARE_SQUARE = "\uF14D";

		/// <summary>
		/// "fa fa-compass"
		/// </summary>
		public const string COMPASS = "\uF14E";

		/// <summary>
		/// "fa fa-toggle-down"
		/// </summary>
		public const string TOGGLE_DOWN = "\uF150";

		/// <summary>
		/// "fa fa-caret-square-o-down"
		/// </summary>
		public const string CARET_SQUARE_O_DOWN = "\uF150";

		/// <summary>
		/// "fa fa-toggle-up"
		/// </summary>
		public const string TOGGLE_UP = "\uF151";

		/// <summary>
		/// "fa fa-caret-square-o-up"
		/// </summary>
		public const string CARET_SQUARE_O_UP = "\uF151";

		/// <summary>
		/// "fa fa-toggle-right"
		/// </summary>
		public const string TOGGLE_RIGHT = "\uF152";

		/// <summary>
		/// "fa fa-caret-square-o-right"
		/// </summary>
		public const string CARET_SQUARE_O_RIGHT = "\uF152";

		/// <summary>
		/// "fa fa-euro"
		/// </summary>
		public const string EURO = "\uF153";

		/// <summary>
		/// "fa fa-eur"
		/// </summary>
		public const string EUR = "\uF153";

		/// <summary>
		/// "fa fa-gbp"
		/// </summary>
		public const string GBP = "\uF154";

		/// <summary>
		/// "fa fa-dollar"
		/// </summary>
		public const string DOLLAR = "\uF155";

		/// <summary>
		/// "fa fa-usd"
		/// </summary>
		public const string USD = "\uF155";

		/// <summary>
		/// "fa fa-rupee"
		/// </summary>
		public const string RUPEE = "\uF156";

		/// <summary>
		/// "fa fa-inr"
		/// </summary>
		public const string INR = "\uF156";

		/// <summary>
		/// "fa fa-cny"
		/// </summary>
		public const string CNY = "\uF157";

		/// <summary>
		/// "fa fa-rmb"
		/// </summary>
		public const string RMB = "\uF157";

		/// <summary>
		/// "fa fa-yen"
		/// </summary>
		public const string YEN = "\uF157";

		/// <summary>
		/// "fa fa-jpy"
		/// </summary>
		public const string JPY = "\uF157";

		/// <summary>
		/// "fa fa-ruble"
		/// </summary>
		public const string RUBLE = "\uF158";

		/// <summary>
		/// "fa fa-rouble"
		/// </summary>
		public const string ROUBLE = "\uF158";

		/// <summary>
		/// "fa fa-rub"
		/// </summary>
		public const string RUB = "\uF158";

		/// <summary>
		/// "fa fa-won"
		/// </summary>
		public const string WON = "\uF159";

		/// <summary>
		/// "fa fa-krw"
		/// </summary>
		public const string KRW = "\uF159";

		/// <summary>
		/// "fa fa-bitcoin"
		/// </summary>
		public const string BITCOIN = "\uF15A";

		/// <summary>
		/// "fa fa-btc"
		/// </summary>
		public const string BTC = "\uF15A";

		/// <summary>
		/// "fa fa-file"
		/// </summary>
		public const string FILE = "\uF15B";

		/// <summary>
		/// "fa fa-file-text"
		/// </summary>
		public const string FILE_TEXT = "\uF15C";

		/// <summary>
		/// "fa fa-sort-alpha-asc"
		/// </summary>
		public const string SORT_ALPHA_ASC = "\uF15D";

		/// <summary>
		/// "fa fa-sort-alpha-desc"
		/// </summary>
		public const string SORT_ALPHA_DESC = "\uF15E";

		/// <summary>
		/// "fa fa-sort-amount-asc"
		/// </summary>
		public const string SORT_AMOUNT_ASC = "\uF160";

		/// <summary>
		/// "fa fa-sort-amount-desc"
		/// </summary>
		public const string SORT_AMOUNT_DESC = "\uF161";

		/// <summary>
		/// "fa fa-sort-numeric-asc"
		/// </summary>
		public const string SORT_NUMERIC_ASC = "\uF162";

		/// <summary>
		/// "fa fa-sort-numeric-desc"
		/// </summary>
		public const string SORT_NUMERIC_DESC = "\uF163";

		/// <summary>
		/// "fa fa-thumbs-up"
		/// </summary>
		public const string THUMBS_UP = "\uF164";

		/// <summary>
		/// "fa fa-thumbs-down"
		/// </summary>
		public const string THUMBS_DOWN = "\uF165";

		/// <summary>
		/// "fa fa-youtube-square"
		/// </summary>
		public const string YOUTUBE_SQUARE = "\uF166";

		/// <summary>
		/// "fa fa-youtube"
		/// </summary>
		public const string YOUTUBE = "\uF167";

		/// <summary>
		/// "fa fa-xing"
		/// </summary>
		public const string XING = "\uF168";

		/// <summary>
		/// "fa fa-xing-square"
		/// </summary>
		public const string XING_SQUARE = "\uF169";

		/// <summary>
		/// "fa fa-youtube-play"
		/// </summary>
		public const string YOUTUBE_PLAY = "\uF16A";

		/// <summary>
		/// "fa fa-dropbox"
		/// </summary>
		public const string DROPBOX = "\uF16B";

		/// <summary>
		/// "fa fa-stack-overflow"
		/// </summary>
		public const string STACK_OVERFLOW = "\uF16C";

		/// <summary>
		/// "fa fa-instagram"
		/// </summary>
		public const string INSTAGRAM = "\uF16D";

		/// <summary>
		/// "fa fa-flickr"
		/// </summary>
		public const string FLICKR = "\uF16E";

		/// <summary>
		/// "fa fa-adn"
		/// </summary>
		public const string ADN = "\uF170";

		/// <summary>
		/// "fa fa-bitbucket"
		/// </summary>
		public const string BITBUCKET = "\uF171";

		/// <summary>
		/// "fa fa-bitbucket-square"
		/// </summary>
		public const string BITBUCKET_SQUARE = "\uF172";

		/// <summary>
		/// "fa fa-tumblr"
		/// </summary>
		public const string TUMBLR = "\uF173";

		/// <summary>
		/// "fa fa-tumblr-square"
		/// </summary>
		public const string TUMBLR_SQUARE = "\uF174";

		/// <summary>
		/// "fa fa-long-arrow-down"
		/// </summary>
		public const string LONG_ARROW_DOWN = "\uF175";

		/// <summary>
		/// "fa fa-long-arrow-up"
		/// </summary>
		public const string LONG_ARROW_UP = "\uF176";

		/// <summary>
		/// "fa fa-long-arrow-left"
		/// </summary>
		public const string LONG_ARROW_LEFT = "\uF177";

		/// <summary>
		/// "fa fa-long-arrow-right"
		/// </summary>
		public const string LONG_ARROW_RIGHT = "\uF178";

		/// <summary>
		/// "fa fa-apple"
		/// </summary>
		public const string APPLE = "\uF179";

		/// <summary>
		/// "fa fa-windows"
		/// </summary>
		public const string WINDOWS = "\uF17A";

		/// <summary>
		/// "fa fa-android"
		/// </summary>
		public const string ANDROID = "\uF17B";

		/// <summary>
		/// "fa fa-linux"
		/// </summary>
		public const string LINUX = "\uF17C";

		/// <summary>
		/// "fa fa-dribbble"
		/// </summary>
		public const string DRIBBBLE = "\uF17D";

		/// <summary>
		/// "fa fa-skype"
		/// </summary>
		public const string SKYPE = "\uF17E";

		/// <summary>
		/// "fa fa-foursquare"
		/// </summary>
		public const string FOURSQUARE = "\uF180";

		/// <summary>
		/// "fa fa-trello"
		/// </summary>
		public const string TRELLO = "\uF181";

		/// <summary>
		/// "fa fa-female"
		/// </summary>
		public const string FEMALE = "\uF182";

		/// <summary>
		/// "fa fa-male"
		/// </summary>
		public const string MALE = "\uF183";

		/// <summary>
		/// "fa fa-gittip"
		/// </summary>
		public const string GITTIP = "\uF184";

		/// <summary>
		/// "fa fa-gratipay"
		/// </summary>
		public const string GRATIPAY = "\uF184";

		/// <summary>
		/// "fa fa-sun-o"
		/// </summary>
		public const string SUN_O = "\uF185";

		/// <summary>
		/// "fa fa-moon-o"
		/// </summary>
		public const string MOON_O = "\uF186";

		/// <summary>
		/// "fa fa-archive"
		/// </summary>
		public const string ARCHIVE = "\uF187";

		/// <summary>
		/// "fa fa-bug"
		/// </summary>
		public const string BUG = "\uF188";

		/// <summary>
		/// "fa fa-vk"
		/// </summary>
		public const string VK = "\uF189";

		/// <summary>
		/// "fa fa-weibo"
		/// </summary>
		public const string WEIBO = "\uF18A";

		/// <summary>
		/// "fa fa-renren"
		/// </summary>
		public const string RENREN = "\uF18B";

		/// <summary>
		/// "fa fa-pagelines"
		/// </summary>
		public const string PAGELINES = "\uF18C";

		/// <summary>
		/// "fa fa-stack-exchange"
		/// </summary>
		public const string STACK_EXCHANGE = "\uF18D";

		/// <summary>
		/// "fa fa-arrow-circle-o-right"
		/// </summary>
		public const string ARROW_CIRCLE_O_RIGHT = "\uF18E";

		/// <summary>
		/// "fa fa-arrow-circle-o-left"
		/// </summary>
		public const string ARROW_CIRCLE_O_LEFT = "\uF190";

		/// <summary>
		/// "fa fa-toggle-left"
		/// </summary>
		public const string TOGGLE_LEFT = "\uF191";

		/// <summary>
		/// "fa fa-caret-square-o-left"
		/// </summary>
		public const string CARET_SQUARE_O_LEFT = "\uF191";

		/// <summary>
		/// "fa fa-dot-circle-o"
		/// </summary>
		public const string DOT_CIRCLE_O = "\uF192";

		/// <summary>
		/// "fa fa-wheelchair"
		/// </summary>
		public const string WHEELCHAIR = "\uF193";

		/// <summary>
		/// "fa fa-vimeo-square"
		/// </summary>
		public const string VIMEO_SQUARE = "\uF194";

		/// <summary>
		/// "fa fa-turkish-lira"
		/// </summary>
		public const string TURKISH_LIRA = "\uF195";

		/// <summary>
		/// "fa fa-try"
		/// </summary>
		public const string TRY = "\uF195";

		/// <summary>
		/// "fa fa-plus-square-o"
		/// </summary>
		public const string PLUS_SQUARE_O = "\uF196";

		/// <summary>
		/// "fa fa-space-shuttle"
		/// </summary>
		public const string SPACE_SHUTTLE = "\uF197";

		/// <summary>
		/// "fa fa-slack"
		/// </summary>
		public const string SLACK = "\uF198";

		/// <summary>
		/// "fa fa-envelope-square"
		/// </summary>
		public const string ENVELOPE_SQUARE = "\uF199";

		/// <summary>
		/// "fa fa-wordpress"
		/// </summary>
		public const string WORDPRESS = "\uF19A";

		/// <summary>
		/// "fa fa-openid"
		/// </summary>
		public const string OPENID = "\uF19B";

		/// <summary>
		/// "fa fa-institution"
		/// </summary>
		public const string INSTITUTION = "\uF19C";

		/// <summary>
		/// "fa fa-bank"
		/// </summary>
		public const string BANK = "\uF19C";

		/// <summary>
		/// "fa fa-university"
		/// </summary>
		public const string UNIVERSITY = "\uF19C";

		/// <summary>
		/// "fa fa-mortar-board"
		/// </summary>
		public const string MORTAR_BOARD = "\uF19D";

		/// <summary>
		/// "fa fa-graduation-cap"
		/// </summary>
		public const string GRADUATION_CAP = "\uF19D";

		/// <summary>
		/// "fa fa-yahoo"
		/// </summary>
		public const string YAHOO = "\uF19E";

		/// <summary>
		/// "fa fa-google"
		/// </summary>
		public const string GOOGLE = "\uF1A0";

		/// <summary>
		/// "fa fa-reddit"
		/// </summary>
		public const string REDDIT = "\uF1A1";

		/// <summary>
		/// "fa fa-reddit-square"
		/// </summary>
		public const string REDDIT_SQUARE = "\uF1A2";

		/// <summary>
		/// "fa fa-stumbleupon-circle"
		/// </summary>
		public const string STUMBLEUPON_CIRCLE = "\uF1A3";

		/// <summary>
		/// "fa fa-stumbleupon"
		/// </summary>
		public const string STUMBLEUPON = "\uF1A4";

		/// <summary>
		/// "fa fa-delicious"
		/// </summary>
		public const string DELICIOUS = "\uF1A5";

		/// <summary>
		/// "fa fa-digg"
		/// </summary>
		public const string DIGG = "\uF1A6";

		/// <summary>
		/// "fa fa-pied-piper"
		/// </summary>
		public const string PIED_PIPER = "\uF1A7";

		/// <summary>
		/// "fa fa-pied-piper-alt"
		/// </summary>
		public const string PIED_PIPER_ALT = "\uF1A8";

		/// <summary>
		/// "fa fa-drupal"
		/// </summary>
		public const string DRUPAL = "\uF1A9";

		/// <summary>
		/// "fa fa-joomla"
		/// </summary>
		public const string JOOMLA = "\uF1AA";

		/// <summary>
		/// "fa fa-language"
		/// </summary>
		public const string LANGUAGE = "\uF1AB";

		/// <summary>
		/// "fa fa-x"
		/// </summary>
		public const string X = "\uF1AC";

		/// <summary>
		/// "fa fa-building"
		/// </summary>
		public const string BUILDING = "\uF1AD";

		/// <summary>
		/// "fa fa-child"
		/// </summary>
		public const string CHILD = "\uF1AE";

		/// <summary>
		/// "fa fa-paw"
		/// </summary>
		public const string PAW = "\uF1B0";

		/// <summary>
		/// "fa fa-spoon"
		/// </summary>
		public const string SPOON = "\uF1B1";

		/// <summary>
		/// "fa fa-cube"
		/// </summary>
		public const string CUBE = "\uF1B2";

		/// <summary>
		/// "fa fa-cubes"
		/// </summary>
		public const string CUBES = "\uF1B3";

		/// <summary>
		/// "fa fa-behance"
		/// </summary>
		public const string BEHANCE = "\uF1B4";

		/// <summary>
		/// "fa fa-behance-square"
		/// </summary>
		public const string BEHANCE_SQUARE = "\uF1B5";

		/// <summary>
		/// "fa fa-steam"
		/// </summary>
		public const string STEAM = "\uF1B6";

		/// <summary>
		/// "fa fa-steam-square"
		/// </summary>
		public const string STEAM_SQUARE = "\uF1B7";

		/// <summary>
		/// "fa fa-recycle"
		/// </summary>
		public const string RECYCLE = "\uF1B8";

		/// <summary>
		/// "fa fa-automobile"
		/// </summary>
		public const string AUTOMOBILE = "\uF1B9";

		/// <summary>
		/// "fa fa-car"
		/// </summary>
		public const string CAR = "\uF1B9";

		/// <summary>
		/// "fa fa-cab"
		/// </summary>
		public const string CAB = "\uF1BA";

		/// <summary>
		/// "fa fa-taxi"
		/// </summary>
		public const string TAXI = "\uF1BA";

		/// <summary>
		/// "fa fa-tree"
		/// </summary>
		public const string TREE = "\uF1BB";

		/// <summary>
		/// "fa fa-spotify"
		/// </summary>
		public const string SPOTIFY = "\uF1BC";

		/// <summary>
		/// "fa fa-deviantart"
		/// </summary>
		public const string DEVIANTART = "\uF1BD";

		/// <summary>
		/// "fa fa-soundcloud"
		/// </summary>
		public const string SOUNDCLOUD = "\uF1BE";

		/// <summary>
		/// "fa fa-database"
		/// </summary>
		public const string DATABASE = "\uF1C0";

		/// <summary>
		/// "fa fa-file-pdf-o"
		/// </summary>
		public const string FILE_PDF_O = "\uF1C1";

		/// <summary>
		/// "fa fa-file-word-o"
		/// </summary>
		public const string FILE_WORD_O = "\uF1C2";

		/// <summary>
		/// "fa fa-file-excel-o"
		/// </summary>
		public const string FILE_EXCEL_O = "\uF1C3";

		/// <summary>
		/// "fa fa-file-powerpoint-o"
		/// </summary>
		public const string FILE_POWERPOINT_O = "\uF1C4";

		/// <summary>
		/// "fa fa-file-photo-o"
		/// </summary>
		public const string FILE_PHOTO_O = "\uF1C5";

		/// <summary>
		/// "fa fa-file-picture-o"
		/// </summary>
		public const string FILE_PICTURE_O = "\uF1C5";

		/// <summary>
		/// "fa fa-file-image-o"
		/// </summary>
		public const string FILE_IMAGE_O = "\uF1C5";

		/// <summary>
		/// "fa fa-file-zip-o"
		/// </summary>
		public const string FILE_ZIP_O = "\uF1C6";

		/// <summary>
		/// "fa fa-file-archive-o"
		/// </summary>
		public const string FILE_ARCHIVE_O = "\uF1C6";

		/// <summary>
		/// "fa fa-file-sound-o"
		/// </summary>
		public const string FILE_SOUND_O = "\uF1C7";

		/// <summary>
		/// "fa fa-file-audio-o"
		/// </summary>
		public const string FILE_AUDIO_O = "\uF1C7";

		/// <summary>
		/// "fa fa-file-movie-o"
		/// </summary>
		public const string FILE_MOVIE_O = "\uF1C8";

		/// <summary>
		/// "fa fa-file-video-o"
		/// </summary>
		public const string FILE_VIDEO_O = "\uF1C8";

		/// <summary>
		/// "fa fa-file-code-o"
		/// </summary>
		public const string FILE_CODE_O = "\uF1C9";

		/// <summary>
		/// "fa fa-vine"
		/// </summary>
		public const string VINE = "\uF1CA";

		/// <summary>
		/// "fa fa-codepen"
		/// </summary>
		public const string CODEPEN = "\uF1CB";

		/// <summary>
		/// "fa fa-jsfiddle"
		/// </summary>
		public const string JSFIDDLE = "\uF1CC";

		/// <summary>
		/// "fa fa-life-bouy"
		/// </summary>
		public const string LIFE_BOUY = "\uF1CD";

		/// <summary>
		/// "fa fa-life-buoy"
		/// </summary>
		public const string LIFE_BUOY = "\uF1CD";

		/// <summary>
		/// "fa fa-life-saver"
		/// </summary>
		public const string LIFE_SAVER = "\uF1CD";

		/// <summary>
		/// "fa fa-support"
		/// </summary>
		public const string SUPPORT = "\uF1CD";

		/// <summary>
		/// "fa fa-life-ring"
		/// </summary>
		public const string LIFE_RING = "\uF1CD";

		/// <summary>
		/// "fa fa-circle-o-notch"
		/// </summary>
		public const string CIRCLE_O_NOTCH = "\uF1CE";

		/// <summary>
		/// "fa fa-ra"
		/// </summary>
		public const string RA = "\uF1D0";

		/// <summary>
		/// "fa fa-rebel"
		/// </summary>
		public const string REBEL = "\uF1D0";

		/// <summary>
		/// "fa fa-ge"
		/// </summary>
		public const string GE = "\uF1D1";

		/// <summary>
		/// "fa fa-empire"
		/// </summary>
		public const string EMPIRE = "\uF1D1";

		/// <summary>
		/// "fa fa-git-square"
		/// </summary>
		public const string GIT_SQUARE = "\uF1D2";

		/// <summary>
		/// "fa fa-git"
		/// </summary>
		public const string GIT = "\uF1D3";

		/// <summary>
		/// "fa fa-y-combinator-square"
		/// </summary>
		public const string Y_COMBINATOR_SQUARE = "\uF1D4";

		/// <summary>
		/// "fa fa-yc-square"
		/// </summary>
		public const string YC_SQUARE = "\uF1D4";

		/// <summary>
		/// "fa fa-hacker-news"
		/// </summary>
		public const string HACKER_NEWS = "\uF1D4";

		/// <summary>
		/// "fa fa-tencent-weibo"
		/// </summary>
		public const string TENCENT_WEIBO = "\uF1D5";

		/// <summary>
		/// "fa fa-qq"
		/// </summary>
		public const string QQ = "\uF1D6";

		/// <summary>
		/// "fa fa-wechat"
		/// </summary>
		public const string WECHAT = "\uF1D7";

		/// <summary>
		/// "fa fa-weixin"
		/// </summary>
		public const string WEIXIN = "\uF1D7";

		/// <summary>
		/// "fa fa-send"
		/// </summary>
		public const string SEND = "\uF1D8";

		/// <summary>
		/// "fa fa-paper-plane"
		/// </summary>
		public const string PAPER_PLANE = "\uF1D8";

		/// <summary>
		/// "fa fa-send-o"
		/// </summary>
		public const string SEND_O = "\uF1D9";

		/// <summary>
		/// "fa fa-paper-plane-o"
		/// </summary>
		public const string PAPER_PLANE_O = "\uF1D9";

		/// <summary>
		/// "fa fa-history"
		/// </summary>
		public const string HISTORY = "\uF1DA";

		/// <summary>
		/// "fa fa-circle-thin"
		/// </summary>
		public const string CIRCLE_THIN = "\uF1DB";

		/// <summary>
		/// "fa fa-header"
		/// </summary>
		public const string HEADER = "\uF1DC";

		/// <summary>
		/// "fa fa-paragraph"
		/// </summary>
		public const string PARAGRAPH = "\uF1DD";

		/// <summary>
		/// "fa fa-sliders"
		/// </summary>
		public const string SLIDERS = "\uF1DE";

		/// <summary>
		/// "fa fa-share-alt"
		/// </summary>
		public const string SHARE_ALT = "\uF1E0";

		/// <summary>
		/// "fa fa-share-alt-square"
		/// </summary>
		public const string SHARE_ALT_SQUARE = "\uF1E1";

		/// <summary>
		/// "fa fa-bomb"
		/// </summary>
		public const string BOMB = "\uF1E2";

		/// <summary>
		/// "fa fa-soccer-ball-o"
		/// </summary>
		public const string SOCCER_BALL_O = "\uF1E3";

		/// <summary>
		/// "fa fa-futbol-o"
		/// </summary>
		public const string FUTBOL_O = "\uF1E3";

		/// <summary>
		/// "fa fa-tty"
		/// </summary>
		public const string TTY = "\uF1E4";

		/// <summary>
		/// "fa fa-binoculars"
		/// </summary>
		public const string BINOCULARS = "\uF1E5";

		/// <summary>
		/// "fa fa-plug"
		/// </summary>
		public const string PLUG = "\uF1E6";

		/// <summary>
		/// "fa fa-slideshare"
		/// </summary>
		public const string SLIDESHARE = "\uF1E7";

		/// <summary>
		/// "fa fa-twitch"
		/// </summary>
		public const string TWITCH = "\uF1E8";

		/// <summary>
		/// "fa fa-yelp"
		/// </summary>
		public const string YELP = "\uF1E9";

		/// <summary>
		/// "fa fa-newspaper-o"
		/// </summary>
		public const string NEWSPAPER_O = "\uF1EA";

		/// <summary>
		/// "fa fa-wifi"
		/// </summary>
		public const string WIFI = "\uF1EB";

		/// <summary>
		/// "fa fa-calculator"
		/// </summary>
		public const string CALCULATOR = "\uF1EC";

		/// <summary>
		/// "fa fa-paypal"
		/// </summary>
		public const string PAYPAL = "\uF1ED";

		/// <summary>
		/// "fa fa-google-wallet"
		/// </summary>
		public const string GOOGLE_WALLET = "\uF1EE";

		/// <summary>
		/// "fa fa-cc-visa"
		/// </summary>
		public const string CC_VISA = "\uF1F0";

		/// <summary>
		/// "fa fa-cc-mastercard"
		/// </summary>
		public const string CC_MASTERCARD = "\uF1F1";

		/// <summary>
		/// "fa fa-cc-discover"
		/// </summary>
		public const string CC_DISCOVER = "\uF1F2";

		/// <summary>
		/// "fa fa-cc-amex"
		/// </summary>
		public const string CC_AMEX = "\uF1F3";

		/// <summary>
		/// "fa fa-cc-paypal"
		/// </summary>
		public const string CC_PAYPAL = "\uF1F4";

		/// <summary>
		/// "fa fa-cc-amazon-pay"
		/// </summary>
		public const string CC_amazon_pay = "\uF42D";

		/// <summary>
		/// "fa fa-cc-stripe"
		/// </summary>
		public const string CC_STRIPE = "\uF1F5";

		/// <summary>
		/// "fa fa-bell-slash"
		/// </summary>
		public const string BELL_SLASH = "\uF1F6";

		/// <summary>
		/// "fa fa-bell-slash-o"
		/// </summary>
		public const string BELL_SLASH_O = "\uF1F7";

		/// <summary>
		/// "fa fa-trash"
		/// </summary>
		public const string TRASH = "\uF1F8";

		/// <summary>
		/// "fa fa-copyright"
		/// </summary>
		public const string COPYRIGHT = "\uF1F9";

		/// <summary>
		/// "fa fa-at"
		/// </summary>
		public const string AT = "\uF1FA";

		/// <summary>
		/// "fa fa-eyedropper"
		/// </summary>
		public const string EYEDROPPER = "\uF1FB";

		/// <summary>
		/// "fa fa-paint-brush"
		/// </summary>
		public const string PAINT_BRUSH = "\uF1FC";

		/// <summary>
		/// "fa fa-birthday-cake"
		/// </summary>
		public const string BIRTHDAY_CAKE = "\uF1FD";

		/// <summary>
		/// "fa fa-area-chart"
		/// </summary>
		public const string AREA_CHART = "\uF1FE";

		/// <summary>
		/// "fa fa-pie-chart"
		/// </summary>
		public const string PIE_CHART = "\uF200";

		/// <summary>
		/// "fa fa-line-chart"
		/// </summary>
		public const string LINE_CHART = "\uF201";

		/// <summary>
		/// "fa fa-lastfm"
		/// </summary>
		public const string LASTFM = "\uF202";

		/// <summary>
		/// "fa fa-lastfm-square"
		/// </summary>
		public const string LASTFM_SQUARE = "\uF203";

		/// <summary>
		/// "fa fa-toggle-off"
		/// </summary>
		public const string TOGGLE_OFF = "\uF204";

		/// <summary>
		/// "fa fa-toggle-on"
		/// </summary>
		public const string TOGGLE_ON = "\uF205";

		/// <summary>
		/// "fa fa-bicycle"
		/// </summary>
		public const string BICYCLE = "\uF206";

		/// <summary>
		/// "fa fa-bus"
		/// </summary>
		public const string BUS = "\uF207";

		/// <summary>
		/// "fa fa-ioxhost"
		/// </summary>
		public const string IOXHOST = "\uF208";

		/// <summary>
		/// "fa fa-angellist"
		/// </summary>
		public const string ANGELLIST = "\uF209";

		/// <summary>
		/// "fa fa-cc"
		/// </summary>
		public const string CC = "\uF20A";

		/// <summary>
		/// "fa fa-shekel"
		/// </summary>
		public const string SHEKEL = "\uF20B";

		/// <summary>
		/// "fa fa-sheqel"
		/// </summary>
		public const string SHEQEL = "\uF20B";

		/// <summary>
		/// "fa fa-ils"
		/// </summary>
		public const string ILS = "\uF20B";

		/// <summary>
		/// "fa fa-meanpath"
		/// </summary>
		public const string MEANPATH = "\uF20C";

		/// <summary>
		/// "fa fa-buysellads"
		/// </summary>
		public const string BUYSELLADS = "\uF20D";

		/// <summary>
		/// "fa fa-connectdevelop"
		/// </summary>
		public const string CONNECTDEVELOP = "\uF20E";

		/// <summary>
		/// "fa fa-dashcube"
		/// </summary>
		public const string DASHCUBE = "\uF210";

		/// <summary>
		/// "fa fa-forumbee"
		/// </summary>
		public const string FORUMBEE = "\uF211";

		/// <summary>
		/// "fa fa-leanpub"
		/// </summary>
		public const string LEANPUB = "\uF212";

		/// <summary>
		/// "fa fa-sellsy"
		/// </summary>
		public const string SELLSY = "\uF213";

		/// <summary>
		/// "fa fa-shirtsinbulk"
		/// </summary>
		public const string SHIRTSINBULK = "\uF214";

		/// <summary>
		/// "fa fa-simplybuilt"
		/// </summary>
		public const string SIMPLYBUILT = "\uF215";

		/// <summary>
		/// "fa fa-skyatlas"
		/// </summary>
		public const string SKYATLAS = "\uF216";

		/// <summary>
		/// "fa fa-cart-plus"
		/// </summary>
		public const string CART_PLUS = "\uF217";

		/// <summary>
		/// "fa fa-cart-arrow-down"
		/// </summary>
		public const string CART_ARROW_DOWN = "\uF218";

		/// <summary>
		/// "fa fa-diamond"
		/// </summary>
		public const string DIAMOND = "\uF219";

		/// <summary>
		/// "fa fa-ship"
		/// </summary>
		public const string SHIP = "\uF21A";

		/// <summary>
		/// "fa fa-user-secret"
		/// </summary>
		public const string USER_SECRET = "\uF21B";

		/// <summary>
		/// "fa fa-motorcycle"
		/// </summary>
		public const string MOTORCYCLE = "\uF21C";

		/// <summary>
		/// "fa fa-street-view"
		/// </summary>
		public const string STREET_VIEW = "\uF21D";

		/// <summary>
		/// "fa fa-heartbeat"
		/// </summary>
		public const string HEARTBEAT = "\uF21E";

		/// <summary>
		/// "fa fa-venus"
		/// </summary>
		public const string VENUS = "\uF221";

		/// <summary>
		/// "fa fa-mars"
		/// </summary>
		public const string MARS = "\uF222";

		/// <summary>
		/// "fa fa-mercury"
		/// </summary>
		public const string MERCURY = "\uF223";

		/// <summary>
		/// "fa fa-intersex"
		/// </summary>
		public const string INTERSEX = "\uF224";

		/// <summary>
		/// "fa fa-transgender"
		/// </summary>
		public const string TRANSGENDER = "\uF224";

		/// <summary>
		/// "fa fa-transgender-alt"
		/// </summary>
		public const string TRANSGENDER_ALT = "\uF225";

		/// <summary>
		/// "fa fa-venus-double"
		/// </summary>
		public const string VENUS_DOUBLE = "\uF226";

		/// <summary>
		/// "fa fa-mars-double"
		/// </summary>
		public const string MARS_DOUBLE = "\uF227";

		/// <summary>
		/// "fa fa-venus-mars"
		/// </summary>
		public const string VENUS_MARS = "\uF228";

		/// <summary>
		/// "fa fa-mars-stroke"
		/// </summary>
		public const string MARS_STROKE = "\uF229";

		/// <summary>
		/// "fa fa-mars-stroke-v"
		/// </summary>
		public const string MARS_STROKE_V = "\uF22A";

		/// <summary>
		/// "fa fa-mars-stroke-h"
		/// </summary>
		public const string MARS_STROKE_H = "\uF22B";

		/// <summary>
		/// "fa fa-neuter"
		/// </summary>
		public const string NEUTER = "\uF22C";

		/// <summary>
		/// "fa fa-genderless"
		/// </summary>
		public const string GENDERLESS = "\uF22D";

		/// <summary>
		/// "fa fa-facebook-official"
		/// </summary>
		public const string CEBOOK_OFFICIAL = "\uF230";

		/// <summary>
		/// "fa fa-pinterest-p"
		/// </summary>
		public const string PINTEREST_P = "\uF231";

		/// <summary>
		/// "fa fa-whatsapp"
		/// </summary>
		public const string WHATSAPP = "\uF232";

		/// <summary>
		/// "fa fa-server"
		/// </summary>
		public const string SERVER = "\uF233";

		/// <summary>
		/// "fa fa-user-plus"
		/// </summary>
		public const string USER_PLUS = "\uF234";

		/// <summary>
		/// "fa fa-user-times"
		/// </summary>
		public const string USER_TIMES = "\uF235";

		/// <summary>
		/// "fa fa-hotel"
		/// </summary>
		public const string HOTEL = "\uF236";

		/// <summary>
		/// "fa fa-bed"
		/// </summary>
		public const string BED = "\uF236";

		/// <summary>
		/// "fa fa-viacoin"
		/// </summary>
		public const string VIACOIN = "\uF237";

		/// <summary>
		/// "fa fa-train"
		/// </summary>
		public const string TRAIN = "\uF238";

		/// <summary>
		/// "fa fa-subway"
		/// </summary>
		public const string SUBWAY = "\uF239";

		/// <summary>
		/// "fa fa-medium"
		/// </summary>
		public const string MEDIUM = "\uF23A";

		/// <summary>
		/// "fa fa-yc"
		/// </summary>
		public const string YC = "\uF23B";

		/// <summary>
		/// "fa fa-y-combinator"
		/// </summary>
		public const string Y_COMBINATOR = "\uF23B";

		/// <summary>
		/// "fa fa-optin-monster"
		/// </summary>
		public const string OPTIN_MONSTER = "\uF23C";

		/// <summary>
		/// "fa fa-opencart"
		/// </summary>
		public const string OPENCART = "\uF23D";

		/// <summary>
		/// "fa fa-expeditedssl"
		/// </summary>
		public const string EXPEDITEDSSL = "\uF23E";

		/// <summary>
		/// "fa fa-battery-four"
		/// </summary>
		public const string BATTERY_FOUR = "\uF240";

		/// <summary>
		/// "fa fa-battery-full"
		/// </summary>
		public const string BATTERY_FULL = "\uF240";

		/// <summary>
		/// "fa fa-battery-three"
		/// </summary>
		public const string BATTERY_THREE = "\uF241";

		/// <summary>
		/// "fa fa-battery-three-quarters"
		/// </summary>
		public const string BATTERY_THREE_QUARTERS = "\uF241";

		/// <summary>
		/// "fa fa-battery-two"
		/// </summary>
		public const string BATTERY_TWO = "\uF242";

		/// <summary>
		/// "fa fa-battery-half"
		/// </summary>
		public const string BATTERY_HALF = "\uF242";

		/// <summary>
		/// "fa fa-battery-one"
		/// </summary>
		public const string BATTERY_ONE = "\uF243";

		/// <summary>
		/// "fa fa-battery-quarter"
		/// </summary>
		public const string BATTERY_QUARTER = "\uF243";

		/// <summary>
		/// "fa fa-battery-zero"
		/// </summary>
		public const string BATTERY_ZERO = "\uF244";

		/// <summary>
		/// "fa fa-battery-empty"
		/// </summary>
		public const string BATTERY_EMPTY = "\uF244";

		/// <summary>
		/// "fa fa-mouse-pointer"
		/// </summary>
		public const string MOUSE_POINTER = "\uF245";

		/// <summary>
		/// "fa fa-i-cursor"
		/// </summary>
		public const string I_CURSOR = "\uF246";

		/// <summary>
		/// "fa fa-object-group"
		/// </summary>
		public const string OBJECT_GROUP = "\uF247";

		/// <summary>
		/// "fa fa-object-ungroup"
		/// </summary>
		public const string OBJECT_UNGROUP = "\uF248";

		/// <summary>
		/// "fa fa-sticky-note"
		/// </summary>
		public const string STICKY_NOTE = "\uF249";

		/// <summary>
		/// "fa fa-sticky-note-o"
		/// </summary>
		public const string STICKY_NOTE_O = "\uF24A";

		/// <summary>
		/// "fa fa-cc-jcb"
		/// </summary>
		public const string CC_JCB = "\uF24B";

		/// <summary>
		/// "fa fa-cc-diners-club"
		/// </summary>
		public const string CC_DINERS_CLUB = "\uF24C";

		/// <summary>
		/// "fa fa-clone"
		/// </summary>
		public const string CLONE = "\uF24D";

		/// <summary>
		/// "fa fa-balance-scale"
		/// </summary>
		public const string BALANCE_SCALE = "\uF24E";

		/// <summary>
		/// "fa fa-hourglass-o"
		/// </summary>
		public const string HOURGLASS_O = "\uF250";

		/// <summary>
		/// "fa fa-hourglass-one"
		/// </summary>
		public const string HOURGLASS_ONE = "\uF251";

		/// <summary>
		/// "fa fa-hourglass-start"
		/// </summary>
		public const string HOURGLASS_START = "\uF251";

		/// <summary>
		/// "fa fa-hourglass-two"
		/// </summary>
		public const string HOURGLASS_TWO = "\uF252";

		/// <summary>
		/// "fa fa-hourglass-half"
		/// </summary>
		public const string HOURGLASS_HALF = "\uF252";

		/// <summary>
		/// "fa fa-hourglass-three"
		/// </summary>
		public const string HOURGLASS_THREE = "\uF253";

		/// <summary>
		/// "fa fa-hourglass-end"
		/// </summary>
		public const string HOURGLASS_END = "\uF253";

		/// <summary>
		/// "fa fa-hourglass"
		/// </summary>
		public const string HOURGLASS = "\uF254";

		/// <summary>
		/// "fa fa-hand-grab-o"
		/// </summary>
		public const string HAND_GRAB_O = "\uF255";

		/// <summary>
		/// "fa fa-hand-rock-o"
		/// </summary>
		public const string HAND_ROCK_O = "\uF255";

		/// <summary>
		/// "fa fa-hand-stop-o"
		/// </summary>
		public const string HAND_STOP_O = "\uF256";

		/// <summary>
		/// "fa fa-hand-paper-o"
		/// </summary>
		public const string HAND_PAPER_O = "\uF256";

		/// <summary>
		/// "fa fa-hand-scissors-o"
		/// </summary>
		public const string HAND_SCISSORS_O = "\uF257";

		/// <summary>
		/// "fa fa-hand-lizard-o"
		/// </summary>
		public const string HAND_LIZARD_O = "\uF258";

		/// <summary>
		/// "fa fa-hand-spock-o"
		/// </summary>
		public const string HAND_SPOCK_O = "\uF259";

		/// <summary>
		/// "fa fa-hand-pointer-o"
		/// </summary>
		public const string HAND_POINTER_O = "\uF25A";

		/// <summary>
		/// "fa fa-hand-peace-o"
		/// </summary>
		public const string HAND_PEACE_O = "\uF25B";

		/// <summary>
		/// "fa fa-trademark"
		/// </summary>
		public const string TRADEMARK = "\uF25C";

		/// <summary>
		/// "fa fa-registered"
		/// </summary>
		public const string REGISTERED = "\uF25D";

		/// <summary>
		/// "fa fa-creative-commons"
		/// </summary>
		public const string CREATIVE_COMMONS = "\uF25E";

		/// <summary>
		/// "fa fa-gg"
		/// </summary>
		public const string GG = "\uF260";

		/// <summary>
		/// "fa fa-gg-circle"
		/// </summary>
		public const string GG_CIRCLE = "\uF261";

		/// <summary>
		/// "fa fa-tripadvisor"
		/// </summary>
		public const string TRIPADVISOR = "\uF262";

		/// <summary>
		/// "fa fa-odnoklassniki"
		/// </summary>
		public const string ODNOKLASSNIKI = "\uF263";

		/// <summary>
		/// "fa fa-odnoklassniki-square"
		/// </summary>
		public const string ODNOKLASSNIKI_SQUARE = "\uF264";

		/// <summary>
		/// "fa fa-get-pocket"
		/// </summary>
		public const string GET_POCKET = "\uF265";

		/// <summary>
		/// "fa fa-wikipedia-w"
		/// </summary>
		public const string WIKIPEDIA_W = "\uF266";

		/// <summary>
		/// "fa fa-safari"
		/// </summary>
		public const string SARI = "\uF267";

		/// <summary>
		/// "fa fa-chrome"
		/// </summary>
		public const string CHROME = "\uF268";

		/// <summary>
		/// "fa fa-firefox"
		/// </summary>
		public const string FIREFOX = "\uF269";

		/// <summary>
		/// "fa fa-opera"
		/// </summary>
		public const string OPERA = "\uF26A";

		/// <summary>
		/// "fa fa-internet-explorer"
		/// </summary>
		public const string INTERNET_EXPLORER = "\uF26B";

		/// <summary>
		/// "fa fa-tv"
		/// </summary>
		public const string TV = "\uF26C";

		/// <summary>
		/// "fa fa-television"
		/// </summary>
		public const string TELEVISION = "\uF26C";

		/// <summary>
		/// "fa fa-contao"
		/// </summary>
		public const string CONTAO = "\uF26D";

		/// <summary>
		/// "fa fa-500px"
		/// </summary>
		public const string FIVEZEROZEROPX = "\uF26E";

		/// <summary>
		/// "fa fa-amazon"
		/// </summary>
		public const string AMAZON = "\uF270";

		/// <summary>
		/// "fa fa-calendar-plus-o"
		/// </summary>
		public const string CALENDAR_PLUS_O = "\uF271";

		/// <summary>
		/// "fa fa-calendar-minus-o"
		/// </summary>
		public const string CALENDAR_MINUS_O = "\uF272";

		/// <summary>
		/// "fa fa-calendar-times-o"
		/// </summary>
		public const string CALENDAR_TIMES_O = "\uF273";

		/// <summary>
		/// "fa fa-calendar-check-o"
		/// </summary>
		public const string CALENDAR_CHECK_O = "\uF274";

		/// <summary>
		/// "fa fa-industry"
		/// </summary>
		public const string INDUSTRY = "\uF275";

		/// <summary>
		/// "fa fa-map-pin"
		/// </summary>
		public const string MAP_PIN = "\uF276";

		/// <summary>
		/// "fa fa-map-signs"
		/// </summary>
		public const string MAP_SIGNS = "\uF277";

		/// <summary>
		/// "fa fa-map-o"
		/// </summary>
		public const string MAP_O = "\uF278";

		/// <summary>
		/// "fa fa-map"
		/// </summary>
		public const string MAP = "\uF279";

		/// <summary>
		/// "fa fa-commenting"
		/// </summary>
		public const string COMMENTING = "\uF27A";

		/// <summary>
		/// "fa fa-commenting-o"
		/// </summary>
		public const string COMMENTING_O = "\uF27B";

		/// <summary>
		/// "fa fa-houzz"
		/// </summary>
		public const string HOUZZ = "\uF27C";

		/// <summary>
		/// "fa fa-vimeo"
		/// </summary>
		public const string VIMEO = "\uF27D";

		/// <summary>
		/// "fa fa-black-tie"
		/// </summary>
		public const string BLACK_TIE = "\uF27E";

		/// <summary>
		/// "fa fa-fonticons"
		/// </summary>
		public const string FONTICONS = "\uF280";

		/// <summary>
		/// "fa fa-reddit-alien"
		/// </summary>
		public const string REDDIT_ALIEN = "\uF281";

		/// <summary>
		/// "fa fa-edge"
		/// </summary>
		public const string EDGE = "\uF282";

		/// <summary>
		/// "fa fa-credit-card-alt"
		/// </summary>
		public const string CREDIT_CARD_ALT = "\uF283";

		/// <summary>
		/// "fa fa-codiepie"
		/// </summary>
		public const string CODIEPIE = "\uF284";

		/// <summary>
		/// "fa fa-modx"
		/// </summary>
		public const string MODX = "\uF285";

		/// <summary>
		/// "fa fa-fort-awesome"
		/// </summary>
		public const string FORT_AWESOME = "\uF286";

		/// <summary>
		/// "fa fa-usb"
		/// </summary>
		public const string USB = "\uF287";

		/// <summary>
		/// "fa fa-product-hunt"
		/// </summary>
		public const string PRODUCT_HUNT = "\uF288";

		/// <summary>
		/// "fa fa-mixcloud"
		/// </summary>
		public const string MIXCLOUD = "\uF289";

		/// <summary>
		/// "fa fa-scribd"
		/// </summary>
		public const string SCRIBD = "\uF28A";

		/// <summary>
		/// "fa fa-pause-circle"
		/// </summary>
		public const string PAUSE_CIRCLE = "\uF28B";

		/// <summary>
		/// "fa fa-pause-circle-o"
		/// </summary>
		public const string PAUSE_CIRCLE_O = "\uF28C";

		/// <summary>
		/// "fa fa-stop-circle"
		/// </summary>
		public const string STOP_CIRCLE = "\uF28D";

		/// <summary>
		/// "fa fa-stop-circle-o"
		/// </summary>
		public const string STOP_CIRCLE_O = "\uF28E";

		/// <summary>
		/// "fa fa-shopping-bag"
		/// </summary>
		public const string SHOPPING_BAG = "\uF290";

		/// <summary>
		/// "fa fa-shopping-basket"
		/// </summary>
		public const string SHOPPING_BASKET = "\uF291";

		/// <summary>
		/// "fa fa-hashtag"
		/// </summary>
		public const string HASHTAG = "\uF292";

		/// <summary>
		/// "fa fa-bluetooth"
		/// </summary>
		public const string BLUETOOTH = "\uF293";

		/// <summary>
		/// "fa fa-bluetooth-b"
		/// </summary>
		public const string BLUETOOTH_B = "\uF294";

		/// <summary>
		/// "fa fa-percent"
		/// </summary>
		public const string PERCENT = "\uF295";

		/// <summary>
		/// "fa fa-gitlab"
		/// </summary>
		public const string GITLAB = "\uF296";

		/// <summary>
		/// "fa fa-wpbeginner"
		/// </summary>
		public const string WPBEGINNER = "\uF297";

		/// <summary>
		/// "fa fa-wpforms"
		/// </summary>
		public const string WPFORMS = "\uF298";

		/// <summary>
		/// "fa fa-envira"
		/// </summary>
		public const string ENVIRA = "\uF299";

		/// <summary>
		/// "fa fa-universal-access"
		/// </summary>
		public const string UNIVERSAL_ACCESS = "\uF29A";

		/// <summary>
		/// "fa fa-wheelchair-alt"
		/// </summary>
		public const string WHEELCHAIR_ALT = "\uF29B";

		/// <summary>
		/// "fa fa-question-circle-o"
		/// </summary>
		public const string QUESTION_CIRCLE_O = "\uF29C";

		/// <summary>
		/// "fa fa-blind"
		/// </summary>
		public const string BLIND = "\uF29D";

		/// <summary>
		/// "fa fa-audio-description"
		/// </summary>
		public const string AUDIO_DESCRIPTION = "\uF29E";

		/// <summary>
		/// "fa fa-volume-control-phone"
		/// </summary>
		public const string VOLUME_CONTROL_PHONE = "\uF2A0";

		/// <summary>
		/// "fa fa-braille"
		/// </summary>
		public const string BRAILLE = "\uF2A1";

		/// <summary>
		/// "fa fa-assistive-listening-systems"
		/// </summary>
		public const string ASSISTIVE_LISTENING_SYSTEMS = "\uF2A2";

		/// <summary>
		/// "fa fa-asl-interpreting"
		/// </summary>
		public const string ASL_INTERPRETING = "\uF2A3";

		/// <summary>
		/// "fa fa-american-sign-language-interpreting"
		/// </summary>
		public const string AMERICAN_SIGN_LANGUAGE_INTERPRETING = "\uF2A3";

		/// <summary>
		/// "fa fa-deafness"
		/// </summary>
		public const string DEAFNESS = "\uF2A4";

		/// <summary>
		/// "fa fa-hard-of-hearing"
		/// </summary>
		public const string HARD_OF_HEARING = "\uF2A4";

		/// <summary>
		/// "fa fa-deaf"
		/// </summary>
		public const string DEAF = "\uF2A4";

		/// <summary>
		/// "fa fa-glide"
		/// </summary>
		public const string GLIDE = "\uF2A5";

		/// <summary>
		/// "fa fa-glide-g"
		/// </summary>
		public const string GLIDE_G = "\uF2A6";

		/// <summary>
		/// "fa fa-signing"
		/// </summary>
		public const string SIGNING = "\uF2A7";

		/// <summary>
		/// "fa fa-sign-language"
		/// </summary>
		public const string SIGN_LANGUAGE = "\uF2A7";

		/// <summary>
		/// "fa fa-low-vision"
		/// </summary>
		public const string LOW_VISION = "\uF2A8";

		/// <summary>
		/// "fa fa-viadeo"
		/// </summary>
		public const string VIADEO = "\uF2A9";

		/// <summary>
		/// "fa fa-viadeo-square"
		/// </summary>
		public const string VIADEO_SQUARE = "\uF2AA";

		/// <summary>
		/// "fa fa-snapchat"
		/// </summary>
		public const string SNAPCHAT = "\uF2AB";

		/// <summary>
		/// "fa fa-snapchat-ghost"
		/// </summary>
		public const string SNAPCHAT_GHOST = "\uF2AC";

		/// <summary>
		/// "fa fa-snapchat-square"
		/// </summary>
		public const string SNAPCHAT_SQUARE = "\uF2AD";
	}
}
