/// <summary>
/// Holds 61 lobby resource names as string constants, each value repeating its identifier letter
/// for letter. Prefixes split the names into boards, buttons and sprites, and most buttons come in
/// state sets such as _normal and _press, some adding _disable or _active. Because the values copy
/// the identifiers, case and spelling stay exactly as written, as in main_Special_normal beside
/// main_special_press, and a new entry should keep its value and name identical. The values are
/// const, so they are copied into each caller at build time, and any edit needs the referencing
/// assemblies rebuilt.
/// </summary>
public static class SCLobby
{
	public const string board_lobby_chatting_1 = "board_lobby_chatting_1";
	public const string board_lobby_chatting_2 = "board_lobby_chatting_2";
	public const string board_lobby_chatting_3 = "board_lobby_chatting_3";
	public const string board_lobby_main_quest = "board_lobby_main_quest";
	public const string button_lobby_advent_normal = "button_lobby_advent_normal";
	public const string button_lobby_advent_press = "button_lobby_advent_press";
	public const string button_lobby_challenge_normal = "button_lobby_challenge_normal";
	public const string button_lobby_challenge_press = "button_lobby_challenge_press";
	public const string button_lobby_character_normal = "button_lobby_character_normal";
	public const string button_lobby_character_press = "button_lobby_character_press";
	public const string button_lobby_chatting_disable = "button_lobby_chatting_disable";
	public const string button_lobby_chatting_normal = "button_lobby_chatting_normal";
	public const string button_lobby_chatting_press = "button_lobby_chatting_press";
	public const string button_lobby_chatting_send_active = "button_lobby_chatting_send_active";
	public const string button_lobby_chatting_send_disable = "button_lobby_chatting_send_disable";
	public const string button_lobby_community_normal = "button_lobby_community_normal";
	public const string button_lobby_community_press = "button_lobby_community_press";
	public const string button_lobby_daily_normal = "button_lobby_daily_normal";
	public const string button_lobby_daily_press = "button_lobby_daily_press";
	public const string button_lobby_etc_normal = "button_lobby_etc_normal";
	public const string button_lobby_etc_press = "button_lobby_etc_press";
	public const string button_lobby_event_normal = "button_lobby_event_normal";
	public const string button_lobby_event_press = "button_lobby_event_press";
	public const string button_lobby_friend_normal = "button_lobby_friend_normal";
	public const string button_lobby_friend_press = "button_lobby_friend_press";
	public const string button_lobby_gold_normal = "button_lobby_gold_normal";
	public const string button_lobby_gold_press = "button_lobby_gold_press";
	public const string button_lobby_goldshop_normal = "button_lobby_goldshop_normal";
	public const string button_lobby_goldshop_press = "button_lobby_goldshop_press";
	public const string button_lobby_league_disable = "button_lobby_league_disable";
	public const string button_lobby_league_normal = "button_lobby_league_normal";
	public const string button_lobby_league_press = "button_lobby_league_press";
	public const string button_lobby_main_quest_normal = "button_lobby_main_quest_normal";
	public const string button_lobby_main_quest_press = "button_lobby_main_quest_press";
	public const string button_lobby_main_Special_normal = "button_lobby_main_Special_normal";
	public const string button_lobby_main_special_press = "button_lobby_main_special_press";
	public const string button_lobby_notice_normal = "button_lobby_notice_normal";
	public const string button_lobby_notice_press = "button_lobby_notice_press";
	public const string button_lobby_play_normal = "button_lobby_play_normal";
	public const string button_lobby_play_press = "button_lobby_play_press";
	public const string button_lobby_profile_board = "button_lobby_profile_board";
	public const string button_lobby_quest_normal = "button_lobby_quest_normal";
	public const string button_lobby_quest_press = "button_lobby_quest_press";
	public const string button_lobby_ruby_normal = "button_lobby_ruby_normal";
	public const string button_lobby_ruby_press = "button_lobby_ruby_press";
	public const string button_lobby_scenario_nomal = "button_lobby_scenario_nomal";
	public const string button_lobby_scenario_press = "button_lobby_scenario_press";
	public const string button_lobby_stamina_normal = "button_lobby_stamina_normal";
	public const string button_lobby_stamina_press = "button_lobby_stamina_press";
	public const string button_lobby_store_normal = "button_lobby_store_normal";
	public const string button_lobby_store_press = "button_lobby_store_press";
	public const string button_lobby_tim_normal = "button_lobby_tim_normal";
	public const string button_lobby_tim_press = "button_lobby_tim_press";
	public const string sprite_ani_sub_button_1 = "sprite_ani_sub_button_1";
	public const string sprite_ani_sub_button_2 = "sprite_ani_sub_button_2";
	public const string sprite_ani_sub_button_3 = "sprite_ani_sub_button_3";
	public const string sprite_ani_sub_button_4 = "sprite_ani_sub_button_4";
	public const string sprite_lobby_chatting_active = "sprite_lobby_chatting_active";
	public const string sprite_lobby_chatting_disable = "sprite_lobby_chatting_disable";
	public const string sprite_lobby_friendship = "sprite_lobby_friendship";
	public const string sprite_lobby_profile_EXPgauge = "sprite_lobby_profile_EXPgauge";
}
