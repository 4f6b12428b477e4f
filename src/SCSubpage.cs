/// <summary>
/// Holds 80 sub-page resource names as const strings, each value identical to its identifier. The
/// names are grouped loosely by prefix into boards, buttons and sprites, for areas named seting,
/// massege, quest, vip, daily and woldmap. The numbered runs are contiguous: quest icons 01 to 09,
/// fight and small_light animation frames 1 to 6, and quest gauges 1 to 3. Buttons come in states
/// such as normal, press, active and disable. Since the values are copied into callers at build
/// time, changing one needs every referencing assembly rebuilt.
/// </summary>
public static class SCSubpage
{
	public const string board_item_info = "board_item_info";
	public const string board_levelup_window = "board_levelup_window";
	public const string board_massege_add = "board_massege_add";
	public const string board_massege_letter = "board_massege_letter";
	public const string board_quest_list = "board_quest_list";
	public const string board_seting = "board_seting";
	public const string board_seting_menu_1 = "board_seting_menu_1";
	public const string board_seting_menu_2 = "board_seting_menu_2";
	public const string board_simple_window = "board_simple_window";
	public const string board_simple_window_1 = "board_simple_window_1";
	public const string board_vip = "board_vip";
	public const string button_access_terms_active = "button_access_terms_active";
	public const string button_access_terms_check_active = "button_access_terms_check_active";
	public const string button_access_terms_check_disable = "button_access_terms_check_disable";
	public const string button_access_terms_disable = "button_access_terms_disable";
	public const string button_daily_normal = "button_daily_normal";
	public const string button_daily_press = "button_daily_press";
	public const string button_massege_active = "button_massege_active";
	public const string button_massege_active_normal = "button_massege_active_normal";
	public const string button_massege_active_press = "button_massege_active_press";
	public const string button_massege_disable_normal = "button_massege_disable_normal";
	public const string button_massege_disable_press = "button_massege_disable_press";
	public const string button_vip_left_normal = "button_vip_left_normal";
	public const string button_vip_left_disable = "button_vip_left_disable";
	public const string button_vip_left_press = "button_vip_left_press";
	public const string button_vip_right_disable = "button_vip_right_disable";
	public const string button_vip_right_normal = "button_vip_right_normal";
	public const string button_vip_right_press = "button_vip_right_press";
	public const string sprite_daily_active = "sprite_daily_active";
	public const string sprite_daily_dasable = "sprite_daily_dasable";
	public const string sprite_massege_add = "sprite_massege_add";
	public const string sprite_massege_enclose = "sprite_massege_enclose";
	public const string sprite_massege_letter_enclose = "sprite_massege_letter_enclose";
	public const string sprite_event_finish = "sprite_event_finish";
	public const string sprite_event_pickup = "sprite_event_pickup";
	public const string sprite_league_result_bar = "sprite_league_result_bar";
	public const string sprite_quest_active = "sprite_quest_active";
	public const string sprite_quest_disable = "sprite_quest_disable";
	public const string sprite_quest_gauge_1 = "sprite_quest_gauge_1";
	public const string sprite_quest_gauge_2 = "sprite_quest_gauge_2";
	public const string sprite_quest_gauge_3 = "sprite_quest_gauge_3";
	public const string sprite_quest_normal = "sprite_quest_normal";
	public const string sprite_quest_icon_01 = "sprite_quest_icon_01";
	public const string sprite_quest_icon_02 = "sprite_quest_icon_02";
	public const string sprite_quest_icon_03 = "sprite_quest_icon_03";
	public const string sprite_quest_icon_04 = "sprite_quest_icon_04";
	public const string sprite_quest_icon_05 = "sprite_quest_icon_05";
	public const string sprite_quest_icon_06 = "sprite_quest_icon_06";
	public const string sprite_quest_icon_07 = "sprite_quest_icon_07";
	public const string sprite_quest_icon_08 = "sprite_quest_icon_08";
	public const string sprite_quest_icon_09 = "sprite_quest_icon_09";
	public const string board_character_detail_2 = "board_character_detail_2";
	public const string sprite_levelup_name = "sprite_levelup_name";
	public const string sprite_ani_fight_1 = "sprite_ani_fight_1";
	public const string sprite_ani_fight_2 = "sprite_ani_fight_2";
	public const string sprite_ani_fight_3 = "sprite_ani_fight_3";
	public const string sprite_ani_fight_4 = "sprite_ani_fight_4";
	public const string sprite_ani_fight_5 = "sprite_ani_fight_5";
	public const string sprite_ani_fight_6 = "sprite_ani_fight_6";
	public const string sprite_ani_small_light_1 = "sprite_ani_small_light_1";
	public const string sprite_ani_small_light_2 = "sprite_ani_small_light_2";
	public const string sprite_ani_small_light_3 = "sprite_ani_small_light_3";
	public const string sprite_ani_small_light_4 = "sprite_ani_small_light_4";
	public const string sprite_ani_small_light_5 = "sprite_ani_small_light_5";
	public const string sprite_ani_small_light_6 = "sprite_ani_small_light_6";
	public const string sprite_title_1 = "sprite_title_1";
	public const string board_result_detail = "board_result_detail";
	public const string board_friend_kakao = "board_friend_kakao";
	public const string sprite_friend_profile_board = "sprite_friend_profile_board";
	public const string sprite_woldmap_advent = "sprite_woldmap_advent";
	public const string sprite_woldmap_advent_disable = "sprite_woldmap_advent_disable";
	public const string sprite_woldmap_advent_press = "sprite_woldmap_advent_press";
	public const string sprite_woldmap_challenge = "sprite_woldmap_challenge";
	public const string sprite_woldmap_challenge_disable = "sprite_woldmap_challenge_disable";
	public const string sprite_woldmap_challenge_press = "sprite_woldmap_challenge_press";
	public const string sprite_woldmap_dungeon = "sprite_woldmap_dungeon";
	public const string sprite_woldmap_dungeon_disable = "sprite_woldmap_dungeon_disable";
	public const string sprite_woldmap_dungeon_press = "sprite_woldmap_dungeon_press";
	public const string sprite_woldmap_scenario = "sprite_woldmap_scenario";
	public const string sprite_woldmap_scenario_press = "sprite_woldmap_scenario_press";
}
