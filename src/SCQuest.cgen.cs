/// <summary>
/// Collects const mission-screen names whose values repeat their identifiers. It also converts a
/// zero-based step into one of the numbered trophy names, so fixed names use the constants and
/// data-driven steps use GetTrophyName.
/// </summary>
public static class SCQuest
{
    public const string board_mission = "board_mission";
    public const string button_mission_complete = "button_mission_complete";
    public const string button_mission_get_normal = "button_mission_get_normal";
    public const string button_mission_get_press = "button_mission_get_press";
    public const string button_mission_googleicon = "button_mission_googleicon";
    public const string button_mission_googleicon_normal = "button_mission_googleicon_normal";
    public const string button_mission_googleicon_press = "button_mission_googleicon_press";
    public const string gauge_mission_processbar = "gauge_mission_processbar";
    public const string gauge_mission_processpoint = "gauge_mission_processpoint";
    /// <summary>
    /// The process point has an unnumbered entry plus numbered entries 1 to 3.
    /// </summary>
    public const string gauge_mission_processpoint_1 = "gauge_mission_processpoint_1";
    public const string gauge_mission_processpoint_2 = "gauge_mission_processpoint_2";
    public const string gauge_mission_processpoint_3 = "gauge_mission_processpoint_3";
    public const string sprite_mission_1Trophy = "sprite_mission_1Trophy";
    public const string sprite_mission_2Trophy = "sprite_mission_2Trophy";
    public const string sprite_mission_3Trophy = "sprite_mission_3Trophy";
    public const string sprite_mission_complete = "sprite_mission_complete";
    public const string sprite_scroller_bar = "sprite_scroller_bar";
    public const string sprite_scroller_point = "sprite_scroller_point";
    public const string window_mission_condition = "window_mission_condition";
    public const string window_mission_stand = "window_mission_stand";
    public static string GetTrophyName(int nStep)
    {
        string strImageName = string.Empty;
        // nStep is zero-based: step 0 gives "sprite_mission_1Trophy" and step 2 gives
        // "sprite_mission_3Trophy", matching the three trophy constants. Steps outside 0 to 2
        // produce names that have no constant here.
        strImageName = "sprite_mission_" + (nStep + 1) + "Trophy";
        return strImageName;
    }
}
