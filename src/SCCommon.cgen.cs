/// <summary>
/// Holds compile-time string constants whose values repeat their own identifiers, plus one helper
/// that builds a numbered name at runtime. Because each member is const, every use compiles to the
/// literal string. A misspelt identifier therefore fails at compile time instead of producing an
/// unknown lookup key. Names with no constant here, such as the VIP images, must come from
/// GetVipImageName.
/// </summary>
public static class SCCommon
{
    /// <summary>
    /// Board entries come first; board_common_group also has _active and _disable variants,
    /// declared near the end of the class.
    /// </summary>
    public const string board_common_bar = "board_common_bar";
    public const string board_common_group = "board_common_group";
    public const string board_common_state = "board_common_state";
    public const string board_friend_list = "board_friend_list";
    public const string board_friend_list_add_1 = "board_friend_list_add_1";
    public const string board_friend_list_add_2 = "board_friend_list_add_2";
    public const string board_friend_list_add_3 = "board_friend_list_add_3";
    public const string board_friend_name_bar = "board_friend_name_bar";
    /// <summary>
    /// Buttons come in _normal/_press pairs, so a button with a pressed look uses both names, e.g.
    /// button_add_normal and button_add_press. button_basic_active is the only button here without
    /// a pair.
    /// </summary>
    public const string button_add_normal = "button_add_normal";
    public const string button_add_press = "button_add_press";
    public const string button_back_normal = "button_back_normal";
    public const string button_back_press = "button_back_press";
    public const string button_basic_active = "button_basic_active";
    public const string button_blue_normal = "button_blue_normal";
    public const string button_blue_press = "button_blue_press";
    /// <summary>
    /// The check button has one pair per activate/disable state, so a toggle that shows both states
    /// and presses uses four names.
    /// </summary>
    public const string button_check_activate_normal = "button_check_activate_normal";
    public const string button_check_activate_press = "button_check_activate_press";
    public const string button_check_disable_normal = "button_check_disable_normal";
    public const string button_check_disable_press = "button_check_disable_press";
    public const string button_close_normal = "button_close_normal";
    public const string button_close_press = "button_close_press";
    public const string button_delete_normal = "button_delete_normal";
    public const string button_delete_press = "button_delete_press";
    public const string button_disabel_normal = "button_disabel_normal";
    public const string button_disabel_press = "button_disabel_press";
    public const string button_green_normal = "button_green_normal";
    public const string button_green_press = "button_green_press";
    public const string button_kakao_normal = "button_kakao_normal";
    public const string button_kakao_press = "button_kakao_press";
    public const string button_orange_normal = "button_orange_normal";
    public const string button_orange_press = "button_orange_press";
    public const string button_prop_normal = "button_prop_normal";
    public const string button_prop_press = "button_prop_press";
    public const string button_sky_normal = "button_sky_normal";
    public const string button_sky_press = "button_sky_press";
    public const string button_yellow_normal = "button_yellow_normal";
    public const string button_yellow_press = "button_yellow_press";
    /// <summary>
    /// fight_code_image runs from 1 to 9 and then from 11 to 19; the numbering skips 10, so no
    /// constant exists for that number.
    /// </summary>
    public const string fight_code_image_1 = "fight_code_image_1";
    public const string fight_code_image_2 = "fight_code_image_2";
    public const string fight_code_image_3 = "fight_code_image_3";
    public const string fight_code_image_4 = "fight_code_image_4";
    public const string fight_code_image_5 = "fight_code_image_5";
    public const string fight_code_image_6 = "fight_code_image_6";
    public const string fight_code_image_7 = "fight_code_image_7";
    public const string fight_code_image_8 = "fight_code_image_8";
    public const string fight_code_image_9 = "fight_code_image_9";
    public const string fight_code_image_11 = "fight_code_image_11";
    public const string fight_code_image_12 = "fight_code_image_12";
    public const string fight_code_image_13 = "fight_code_image_13";
    public const string fight_code_image_14 = "fight_code_image_14";
    public const string fight_code_image_15 = "fight_code_image_15";
    public const string fight_code_image_16 = "fight_code_image_16";
    public const string fight_code_image_17 = "fight_code_image_17";
    public const string fight_code_image_18 = "fight_code_image_18";
    public const string fight_code_image_19 = "fight_code_image_19";
    /// <summary>
    /// goods_type entries form two separate numeric ranges, 50 to 54 and 5001 to 5005, with nothing
    /// in between.
    /// </summary>
    public const string goods_type_50 = "goods_type_50";
    public const string goods_type_51 = "goods_type_51";
    public const string goods_type_52 = "goods_type_52";
    public const string goods_type_53 = "goods_type_53";
    public const string goods_type_54 = "goods_type_54";
    public const string goods_type_5001 = "goods_type_5001";
    public const string goods_type_5002 = "goods_type_5002";
    public const string goods_type_5003 = "goods_type_5003";
    public const string goods_type_5004 = "goods_type_5004";
    public const string goods_type_5005 = "goods_type_5005";
    public const string sprite_cash = "sprite_cash";
    public const string sprite_check = "sprite_check";
    public const string sprite_clear = "sprite_clear";
    /// <summary>
    /// The compose entries cover every decimal digit from 0 to 9, plus sprite_compose_plus as an
    /// extra symbol.
    /// </summary>
    public const string sprite_compose_0 = "sprite_compose_0";
    public const string sprite_compose_1 = "sprite_compose_1";
    public const string sprite_compose_2 = "sprite_compose_2";
    public const string sprite_compose_3 = "sprite_compose_3";
    public const string sprite_compose_4 = "sprite_compose_4";
    public const string sprite_compose_5 = "sprite_compose_5";
    public const string sprite_compose_6 = "sprite_compose_6";
    public const string sprite_compose_7 = "sprite_compose_7";
    public const string sprite_compose_8 = "sprite_compose_8";
    public const string sprite_compose_9 = "sprite_compose_9";
    public const string sprite_compose_plus = "sprite_compose_plus";
    /// <summary>
    /// Elemental types run from 1 to 4, emblem types from 101 to 107, enhance levels from 1 to 5
    /// and fight types from 1 to 3.
    /// </summary>
    public const string sprite_elemental_type_1 = "sprite_elemental_type_1";
    public const string sprite_elemental_type_2 = "sprite_elemental_type_2";
    public const string sprite_elemental_type_3 = "sprite_elemental_type_3";
    public const string sprite_elemental_type_4 = "sprite_elemental_type_4";
    public const string sprite_emblem_type_101 = "sprite_emblem_type_101";
    public const string sprite_emblem_type_102 = "sprite_emblem_type_102";
    public const string sprite_emblem_type_103 = "sprite_emblem_type_103";
    public const string sprite_emblem_type_104 = "sprite_emblem_type_104";
    public const string sprite_emblem_type_105 = "sprite_emblem_type_105";
    public const string sprite_emblem_type_106 = "sprite_emblem_type_106";
    public const string sprite_emblem_type_107 = "sprite_emblem_type_107";
    public const string sprite_enhance_1 = "sprite_enhance_1";
    public const string sprite_enhance_2 = "sprite_enhance_2";
    public const string sprite_enhance_3 = "sprite_enhance_3";
    public const string sprite_enhance_4 = "sprite_enhance_4";
    public const string sprite_enhance_5 = "sprite_enhance_5";
    public const string sprite_exp = "sprite_exp";
    public const string sprite_fight_type_1 = "sprite_fight_type_1";
    public const string sprite_fight_type_2 = "sprite_fight_type_2";
    public const string sprite_fight_type_3 = "sprite_fight_type_3";
    public const string sprite_friend_list_scroll_bar = "sprite_friend_list_scroll_bar";
    public const string sprite_friend_list_scroll_box = "sprite_friend_list_scroll_box";
    public const string sprite_friendship = "sprite_friendship";
    public const string sprite_gold = "sprite_gold";
    public const string sprite_hero_att = "sprite_hero_att";
    public const string sprite_hero_hp = "sprite_hero_hp";
    public const string sprite_hero_speed = "sprite_hero_speed";
    public const string sprite_jione = "sprite_jione";
    public const string sprite_list_bar = "sprite_list_bar";
    public const string sprite_list_bar_none = "sprite_list_bar_none";
    public const string sprite_namebar_1 = "sprite_namebar_1";
    public const string sprite_news = "sprite_news";
    public const string sprite_ruby = "sprite_ruby";
    public const string sprite_silver = "sprite_silver";
    public const string sprite_stamina = "sprite_stamina";
    /// <summary>
    /// sprite_star and sprite_star_disable form a lit and unlit pair.
    /// </summary>
    public const string sprite_star = "sprite_star";
    public const string sprite_star_disable = "sprite_star_disable";
    public const string sprite_state_selection = "sprite_state_selection";
    public const string sprite_state_support = "sprite_state_support";
    public const string sprite_sunbal = "sprite_sunbal";
    public const string sprite_sweep = "sprite_sweep";
    /// <summary>
    /// sprite_thumb_card has an unnumbered base entry plus variants 1 to 6, while the thumb grades
    /// run from 1 to 5.
    /// </summary>
    public const string sprite_thumb_card = "sprite_thumb_card";
    public const string sprite_thumb_card_1 = "sprite_thumb_card_1";
    public const string sprite_thumb_card_2 = "sprite_thumb_card_2";
    public const string sprite_thumb_card_3 = "sprite_thumb_card_3";
    public const string sprite_thumb_card_4 = "sprite_thumb_card_4";
    public const string sprite_thumb_card_5 = "sprite_thumb_card_5";
    public const string sprite_thumb_card_6 = "sprite_thumb_card_6";
    public const string sprite_thumb_grade_1 = "sprite_thumb_grade_1";
    public const string sprite_thumb_grade_2 = "sprite_thumb_grade_2";
    public const string sprite_thumb_grade_3 = "sprite_thumb_grade_3";
    public const string sprite_thumb_grade_4 = "sprite_thumb_grade_4";
    public const string sprite_thumb_grade_5 = "sprite_thumb_grade_5";
    /// <summary>
    /// The entries from here on fall outside the alphabetical order above. Search the whole class
    /// before adding a name, because a duplicate const identifier will not compile.
    /// </summary>
    public const string button_pause_normal = "button_pause_normal";
    public const string button_pause_press = "button_pause_press";
    public const string button_orange_2_normal = "button_orange_2_normal";
    public const string button_orange_2_press = "button_orange_2_press";
    public const string button_sky_2_normal = "button_sky_2_normal";
    public const string button_sky_2_press = "button_sky_2_press";
    public const string sprite_main_googleicon_score = "sprite_main_googleicon_score";
    public const string button_home_normal = "button_home_normal";
    public const string button_home_press = "button_home_press";
    public const string board_common_group_active = "board_common_group_active";
    public const string board_common_group_disable = "board_common_group_disable";
    /// <summary>
    /// Appends the level in decimal, so 3 gives "sprite_vip_3". No range check is made, so -1 gives
    /// "sprite_vip_-1".
    /// </summary>
    public static string GetVipImageName(int nVipLevel)
    {
        return string.Format("sprite_vip_{0}", nVipLevel);
    }
}
