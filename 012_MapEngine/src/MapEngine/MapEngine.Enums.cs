/*
 * Enumerations used across the map engine for result and error codes, display and drawing options,
 * routing, maneuvers, searches and file operations. Values count up from zero. Where only the
 * first member has a number, the rest follow in declaration order, so reordering or inserting
 * members changes the numbers that callers and stored data see.
 */
namespace MapEngine
{
    /// <summary>
    /// Zero is the success value, so a zero-initialised DeviceError field reads as NoError until a
    /// failure code is assigned.
    /// </summary>
    public enum DeviceError
    {
        NoError = 0, 
        DirectXIsNotInstalled = 1,
        IncorrectDisplayMode = 2,
        DirectXDeviceWasUnableToCreate = 3
    };

    /// <summary>
    /// The codes are distinct values, not bits: LonAndLatError is 4, not the OR of LongitudeError 1
    /// and LatitudeError 2, which would give 3, the UTMZoneError code.
    /// </summary>
    public enum CoordinatesError
    {
        OK = 0,
        LongitudeError = 1,
        LatitudeError = 2,
        UTMZoneError = 3,
        LonAndLatError = 4
    };

    public enum GeographicCoordinatesFormat
    {
        DegMinSec = 0,
        DegMin = 1,
        Deg = 2
    }

    public enum AreaFillType
    {
        Texture = 0,
        Color = 1,
        Combine = 2
    };

    /// <summary>
    /// None is 0, so a default-initialised LineStyle field is None rather than Solid.
    /// </summary>
    public enum LineStyle
    {
        None = 0,
        Solid = 1,
        RailRoad = 2,
        DashLine = 3,
        Wide = 4,
        DoubleDash = 5,
        DotLine = 6,
        AdminOutLine = 7
    }
    
    public enum EObjectShapeType
    {
        Point = 0,
        Linear = 1,
        Area = 2
    }

    /// <summary>
    /// Every value is set explicitly, so Aborted keeps 4 and Internal_Error keeps 5 even though
    /// they are declared out of numeric order.
    /// </summary>
    public enum ECopyingImagesResult
    {
        Success = 0, 
        Fail_To_Read_File = 1,
        Fail_To_Write_File = 2,
        No_Internet = 3,
        Internal_Error = 5,
        Aborted = 4
    }

    /// <summary>
    /// Values run from Idle 0 to Finish 4 in declaration order.
    /// </summary>
    public enum ECopyingImagesState
    {
        Idle = 0,
        Searching_Links = 1,
        Downloading_Images = 2,
        Updating_GPX_File = 3,
        Finish = 4
    }

    /// <summary>
    /// ERCR_OK 0 is the only success code; 1 to 13 each name a distinct failure.
    /// </summary>
    public enum ERoutingCalcResult
    {
        ERCR_OK = 0,
        ERCR_NO_PATH_FOUND = 1,
        ERCR_INTERNAL_ERROR = 2,
        ERCR_BUILD_PATH_FAIL = 3,
        ERCR_NOT_ENOUGH_MEM = 4,
        ERCR_PATH_DOES_NOT_EXIST = 5,
        ERCR_USER_TERMINATION = 6,
        ERCR_START_OR_FINISH_FORBIDDEN_BY_TOD = 7,
        ERCR_ST_FN_IN_DISJ_IMGS = 8,
        ERCR_ST_OR_FN_EXCLUDED = 9,
        ERCR_RTE_METHOD_NOT_SUPPORTED = 10,
        ERCR_EMPTY_ROUTE = 11,
        ERCR_CONNECTION_FAIL = 12,
        ERCR_EXPLICATION_FAIL = 13,
    }

    /// <summary>
    /// Only the first member is numbered, so the rest are 1 to 8 by position; each _AT mode is its
    /// base mode plus 4, for example ESRM_LUF 2 and ESRM_LUF_AT 6, and ESRM_PEDESTRIAN is 8.
    /// </summary>
    public enum EStreetRouteMode
    {
        ESRM_QUICKEST = 0,
        ESRM_SHORTEST,
        ESRM_LUF,
        ESRM_MUF,
        ESRM_QUICKEST_AT,
        ESRM_SHORTEST_AT,
        ESRM_LUF_AT,
        ESRM_MUF_AT,
        ESRM_PEDESTRIAN,
    }

    /// <summary>
    /// Numbering is implicit, so EMN_END_MANEUVER is 24 and EMN_INTERMEDIATE_POINT is 25; inserting
    /// a member anywhere but the end shifts every later value by one.
    /// </summary>
    public enum EManeuverNo // Must be equal to maneuvres enumeration in MapEngine.dll
    {
        EMN_UNKNOWN_MANEUVER = 0,
        EMN_START_MANEUVER, 
        EMN_LEFT_TURN, 
        EMN_LEFT_SLIGHT, 
        EMN_LEFT_HARD, 
        EMN_RIGHT_TURN, 
        EMN_RIGHT_SLIGHT, 
        EMN_RIGHT_HARD, 
        EMN_U_TURN, 
        EMN_RIGHT_U_TURN, 
        EMN_FREEWAY_LEFT_ENTER, 
        EMN_FREEWAY_LEFT_EXIT, 
        EMN_FREEWAY_RIGHT_ENTER, 
        EMN_FREEWAY_RIGHT_EXIT, 
        EMN_CONTINUE_LEFT, 
        EMN_CONTINUE_RIGHT, 
        EMN_CONTINUE_STAY, 
        EMN_FREEWAY_AHEAD_ENTER, 
        EMN_FREEWAY_AHEAD_EXIT, 
        EMN_FORK_LEFT, 
        EMN_FORK_RIGHT, 
        EMN_ROUND_ABOUT_RIGHT, 
        EMN_ROUND_ABOUT_LEFT, 
        EMN_ROUND_ABOUT_FORWARD, 
        EMN_END_MANEUVER, 
        EMN_INTERMEDIATE_POINT,
    }

    public enum EPOISearchType
    {
        EPST_BY_NAME = 0,
        EPST_CUR_VIEW,
        EPST_WITHIN_A_DIST
    }

    /// <summary>
    /// No values are given, so EFOT_COPY is 0 through EFOT_RENAME 3.
    /// </summary>
    public enum EFileOpType
    {
        EFOT_COPY,
        EFOT_DELETE,
        EFOT_MOVE,
        EFOT_RENAME,
    }

    /// <summary>
    /// Each value is a single distinct bit, so options combine with |, for example
    /// EFOC_NO_CONFIRMATION | EFOC_SILENT gives 0x408; without a Flags attribute, ToString on such
    /// a combination prints the number 1032 rather than member names.
    /// </summary>
    public enum EFileOpControl
    {
        EFOC_ALLOW_UNDO                 = 0x00000001,  // Сохраняет файлы в корзине
        EFOC_FILES_ONLY                 = 0x00000002,  // Выполняет операцию только над файлами и маской
        EFOC_MULTIDEST_FILES            = 0x00000004,
        EFOC_NO_CONFIRMATION            = 0x00000008,  // Подавляет окно подтверждения при глобальных изменениях
        EFOC_NO_CONFIRM_MKDIR           = 0x00000010,  // Подавляет окно подтверждения при создании нового каталога
        EFOC_NO_CONNECTED_ELEMENTS      = 0x00000020,  // Каталог и его подкаталоги не будут обрабатываться
        EFOC_NO_COPY_SECURITY_ATTRIBS   = 0x00000040,
        EFOC_NO_ERROR_UI                = 0x00000080,  // Не выводит окон с сообщениями об ошибках
        EFOC_NO_RECURSION               = 0x00000100,  // Запрещает рекурсские вызовы
        EFOC_RENAME_ON_COLLISION        = 0x00000200,  // Автоматически добавляет в конец имени файла (2)
        EFOC_SILENT                     = 0x00000400,  // Ничего не выводит на экран
        EFOC_SIMPLE_PROGRESS            = 0x00000800,  // Показать окно с индикатором, которое не отображает имена файлов над которыми ведется работа
        EFOC_WANT_MAPPING_HANDLE        = 0x00001000,  // Нужно указать при работе с map drive
        EFOC_WANT_NUKE_WARNING          = 0x00002000,
    }

    public enum LegendMode
    {
        Speed = 0,
        Elevation = 1
    }

    public enum ESearchType
    {
        EST_ADDRESS = 0,
        EST_POI = 1,
        EST_INTERSECTIONS = 2,
    }
}
