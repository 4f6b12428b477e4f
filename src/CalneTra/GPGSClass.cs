/*
 * Holds 106 achievement identifiers as string constants, grouped by name into numbered series such
 * as next_test_tower_of_trial_1 to _15, plus a few unnumbered entries such as the
 * complete_conquest_of_ ones. The class has no state or methods. Because the values are const,
 * each one is copied into every caller at build time, so changing a value means rebuilding every
 * assembly that references it. The declaration order follows neither series nor step number, so a
 * series' members have to be found by name rather than by position.
 */
namespace CalneTra
{
    /// <summary>
    /// Static, so the class cannot be instantiated; it only exposes constants that callers read by
    /// name.
    /// </summary>
    public static class GPGSClass
    {
        /// <summary>
        /// next_test_tower_of_trial steps 1 to 6. The other steps up to 15 are spread further down,
        /// and the_first_test___tower_of_trial is a separate unnumbered constant.
        /// </summary>
        public const string achievement_next_test_tower_of_trial_1 = "<ACHIEVEMENT_ID_001>";
        public const string achievement_next_test_tower_of_trial_2 = "<ACHIEVEMENT_ID_002>";
        public const string achievement_next_test_tower_of_trial_3 = "<ACHIEVEMENT_ID_003>";
        public const string achievement_next_test_tower_of_trial_4 = "<ACHIEVEMENT_ID_004>";
        public const string achievement_next_test_tower_of_trial_5 = "<ACHIEVEMENT_ID_005>";
        public const string achievement_next_test_tower_of_trial_6 = "<ACHIEVEMENT_ID_006>";
        /// <summary>
        /// father_of_oda_nobunaga steps 2 to 4; step 1 is declared much later, so this series is
        /// not contiguous.
        /// </summary>
        public const string achievement_father_of_oda_nobunaga_2 = "<ACHIEVEMENT_ID_007>";
        public const string achievement_father_of_oda_nobunaga_3 = "<ACHIEVEMENT_ID_008>";
        public const string achievement_father_of_oda_nobunaga_4 = "<ACHIEVEMENT_ID_009>";
        /// <summary>
        /// why_did_xuanzang_go_to_the_west step 3. Steps 4 and 5 follow the great wall block, and
        /// steps 1 and 2 close the class.
        /// </summary>
        public const string achievement_why_did_xuanzang_go_to_the_west_3 = "<ACHIEVEMENT_ID_010>";
        /// <summary>
        /// break_the_great_wall steps 1 to 4, contiguous and complete.
        /// </summary>
        public const string achievement_break_the_great_wall_1 = "<ACHIEVEMENT_ID_011>";
        public const string achievement_break_the_great_wall_2 = "<ACHIEVEMENT_ID_012>";
        public const string achievement_break_the_great_wall_3 = "<ACHIEVEMENT_ID_013>";
        public const string achievement_break_the_great_wall_4 = "<ACHIEVEMENT_ID_014>";
        public const string achievement_why_did_xuanzang_go_to_the_west_4 = "<ACHIEVEMENT_ID_015>";
        public const string achievement_why_did_xuanzang_go_to_the_west_5 = "<ACHIEVEMENT_ID_016>";
        /// <summary>
        /// The complete_conquest_of_ constants carry no step suffix. There are six of them:
        /// tokugawa_shogunate, the_journey_to_the_west, genghis_khan, olympus, renaissance and
        /// josun_dynasty.
        /// </summary>
        public const string achievement_complete_conquest_of_tokugawa_shogunate = "<ACHIEVEMENT_ID_017>";
        /// <summary>
        /// 8_warriors_on_the_meadow steps 1 to 4. The leading digit is legal because the
        /// achievement_ prefix starts the identifier.
        /// </summary>
        public const string achievement_8_warriors_on_the_meadow_1 = "<ACHIEVEMENT_ID_018>";
        public const string achievement_8_warriors_on_the_meadow_2 = "<ACHIEVEMENT_ID_019>";
        public const string achievement_8_warriors_on_the_meadow_3 = "<ACHIEVEMENT_ID_020>";
        public const string achievement_8_warriors_on_the_meadow_4 = "<ACHIEVEMENT_ID_021>";
        public const string achievement_complete_conquest_of_the_journey_to_the_west = "<ACHIEVEMENT_ID_022>";
        public const string achievement_complete_conquest_of_genghis_khan = "<ACHIEVEMENT_ID_023>";
        /// <summary>
        /// go_to_the_olympus steps 1 to 5, a series distinct from olympus_again.
        /// </summary>
        public const string achievement_go_to_the_olympus_1 = "<ACHIEVEMENT_ID_024>";
        public const string achievement_go_to_the_olympus_2 = "<ACHIEVEMENT_ID_025>";
        public const string achievement_go_to_the_olympus_3 = "<ACHIEVEMENT_ID_026>";
        public const string achievement_go_to_the_olympus_4 = "<ACHIEVEMENT_ID_027>";
        public const string achievement_go_to_the_olympus_5 = "<ACHIEVEMENT_ID_028>";
        public const string achievement_complete_conquest_of_olympus = "<ACHIEVEMENT_ID_029>";
        /// <summary>
        /// beautiful_heroes has only two steps.
        /// </summary>
        public const string achievement_beautiful_heroes_1 = "<ACHIEVEMENT_ID_030>";
        public const string achievement_beautiful_heroes_2 = "<ACHIEVEMENT_ID_031>";
        /// <summary>
        /// mens_faith__feast_pumps steps 1 to 5. The double underscore is part of the identifier
        /// and must be copied exactly wherever it is referenced.
        /// </summary>
        public const string achievement_mens_faith__feast_pumps_1 = "<ACHIEVEMENT_ID_032>";
        public const string achievement_mens_faith__feast_pumps_2 = "<ACHIEVEMENT_ID_033>";
        public const string achievement_mens_faith__feast_pumps_3 = "<ACHIEVEMENT_ID_034>";
        public const string achievement_mens_faith__feast_pumps_4 = "<ACHIEVEMENT_ID_035>";
        public const string achievement_mens_faith__feast_pumps_5 = "<ACHIEVEMENT_ID_036>";
        /// <summary>
        /// no_one_born_as_a_monster steps 2 to 6; step 1 is declared further down.
        /// </summary>
        public const string achievement_no_one_born_as_a_monster_2 = "<ACHIEVEMENT_ID_037>";
        public const string achievement_no_one_born_as_a_monster_3 = "<ACHIEVEMENT_ID_038>";
        public const string achievement_no_one_born_as_a_monster_4 = "<ACHIEVEMENT_ID_039>";
        public const string achievement_no_one_born_as_a_monster_5 = "<ACHIEVEMENT_ID_040>";
        public const string achievement_no_one_born_as_a_monster_6 = "<ACHIEVEMENT_ID_041>";
        /// <summary>
        /// the_country_of_courteous_people_in_the_east steps 1 to 6, all contiguous.
        /// </summary>
        public const string achievement_the_country_of_courteous_people_in_the_east_1 = "<ACHIEVEMENT_ID_042>";
        public const string achievement_the_country_of_courteous_people_in_the_east_2 = "<ACHIEVEMENT_ID_043>";
        public const string achievement_the_country_of_courteous_people_in_the_east_3 = "<ACHIEVEMENT_ID_044>";
        public const string achievement_the_country_of_courteous_people_in_the_east_4 = "<ACHIEVEMENT_ID_045>";
        public const string achievement_the_country_of_courteous_people_in_the_east_5 = "<ACHIEVEMENT_ID_046>";
        public const string achievement_the_country_of_courteous_people_in_the_east_6 = "<ACHIEVEMENT_ID_047>";
        /// <summary>
        /// next_test_tower_of_trial steps 14 and 15. Step 13 comes a few lines later, and steps 7
        /// to 12 appear further down.
        /// </summary>
        public const string achievement_next_test_tower_of_trial_14 = "<ACHIEVEMENT_ID_048>";
        public const string achievement_next_test_tower_of_trial_15 = "<ACHIEVEMENT_ID_049>";
        /// <summary>
        /// olympus_again step 1. Step 6 follows ultimate_combination, and steps 2 to 5 sit near the
        /// end.
        /// </summary>
        public const string achievement_olympus_again_1 = "<ACHIEVEMENT_ID_050>";
        /// <summary>
        /// ultimate_combination steps 1 to 4, contiguous.
        /// </summary>
        public const string achievement_ultimate_combination_1 = "<ACHIEVEMENT_ID_051>";
        public const string achievement_ultimate_combination_2 = "<ACHIEVEMENT_ID_052>";
        public const string achievement_ultimate_combination_3 = "<ACHIEVEMENT_ID_053>";
        public const string achievement_ultimate_combination_4 = "<ACHIEVEMENT_ID_054>";
        public const string achievement_olympus_again_6 = "<ACHIEVEMENT_ID_055>";
        /// <summary>
        /// preparation_to_be_god stands alone, with neither a series nor a step number.
        /// </summary>
        public const string achievement_preparation_to_be_god = "<ACHIEVEMENT_ID_056>";
        public const string achievement_next_test_tower_of_trial_13 = "<ACHIEVEMENT_ID_057>";
        /// <summary>
        /// soul_of_samurai steps 1 to 4.
        /// </summary>
        public const string achievement_soul_of_samurai_1 = "<ACHIEVEMENT_ID_058>";
        public const string achievement_soul_of_samurai_2 = "<ACHIEVEMENT_ID_059>";
        public const string achievement_soul_of_samurai_3 = "<ACHIEVEMENT_ID_060>";
        public const string achievement_soul_of_samurai_4 = "<ACHIEVEMENT_ID_061>";
        /// <summary>
        /// blooming_of_art_and_culture steps 3 and 4; steps 1 and 2 come after
        /// towering_king_li_jing_2.
        /// </summary>
        public const string achievement_blooming_of_art_and_culture_3 = "<ACHIEVEMENT_ID_062>";
        public const string achievement_blooming_of_art_and_culture_4 = "<ACHIEVEMENT_ID_063>";
        public const string achievement_complete_conquest_of_renaissance = "<ACHIEVEMENT_ID_064>";
        /// <summary>
        /// towering_king_li_jing steps 3 and 4. Steps 1 and 2 follow the josun_dynasty constant,
        /// and step 5 follows blooming step 2.
        /// </summary>
        public const string achievement_towering_king_li_jing_3 = "<ACHIEVEMENT_ID_065>";
        public const string achievement_towering_king_li_jing_4 = "<ACHIEVEMENT_ID_066>";
        /// <summary>
        /// selene_and_eros step 1; steps 2 to 4 come after battle_of_red_cliffs.
        /// </summary>
        public const string achievement_selene_and_eros_1 = "<ACHIEVEMENT_ID_067>";
        /// <summary>
        /// blue_wolf_on_the_meadow steps 1 to 4, a series separate from 8_warriors_on_the_meadow.
        /// </summary>
        public const string achievement_blue_wolf_on_the_meadow_1 = "<ACHIEVEMENT_ID_068>";
        public const string achievement_blue_wolf_on_the_meadow_2 = "<ACHIEVEMENT_ID_069>";
        public const string achievement_blue_wolf_on_the_meadow_3 = "<ACHIEVEMENT_ID_070>";
        public const string achievement_blue_wolf_on_the_meadow_4 = "<ACHIEVEMENT_ID_071>";
        /// <summary>
        /// no_one_born_as_a_monster step 1, completing the run of 1 to 6 begun above.
        /// </summary>
        public const string achievement_no_one_born_as_a_monster_1 = "<ACHIEVEMENT_ID_072>";
        /// <summary>
        /// next_test_tower_of_trial steps 10 to 12.
        /// </summary>
        public const string achievement_next_test_tower_of_trial_10 = "<ACHIEVEMENT_ID_073>";
        public const string achievement_next_test_tower_of_trial_11 = "<ACHIEVEMENT_ID_074>";
        public const string achievement_next_test_tower_of_trial_12 = "<ACHIEVEMENT_ID_075>";
        public const string achievement_complete_conquest_of_josun_dynasty = "<ACHIEVEMENT_ID_076>";
        public const string achievement_towering_king_li_jing_1 = "<ACHIEVEMENT_ID_077>";
        public const string achievement_towering_king_li_jing_2 = "<ACHIEVEMENT_ID_078>";
        public const string achievement_blooming_of_art_and_culture_1 = "<ACHIEVEMENT_ID_079>";
        public const string achievement_blooming_of_art_and_culture_2 = "<ACHIEVEMENT_ID_080>";
        public const string achievement_towering_king_li_jing_5 = "<ACHIEVEMENT_ID_081>";
        /// <summary>
        /// attention_legendary_hero steps 1 to 4.
        /// </summary>
        public const string achievement_attention_legendary_hero_1 = "<ACHIEVEMENT_ID_082>";
        public const string achievement_attention_legendary_hero_2 = "<ACHIEVEMENT_ID_083>";
        public const string achievement_attention_legendary_hero_3 = "<ACHIEVEMENT_ID_084>";
        public const string achievement_attention_legendary_hero_4 = "<ACHIEVEMENT_ID_085>";
        /// <summary>
        /// battle_of_red_cliffs steps 1 to 4.
        /// </summary>
        public const string achievement_battle_of_red_cliffs_1 = "<ACHIEVEMENT_ID_086>";
        public const string achievement_battle_of_red_cliffs_2 = "<ACHIEVEMENT_ID_087>";
        public const string achievement_battle_of_red_cliffs_3 = "<ACHIEVEMENT_ID_088>";
        public const string achievement_battle_of_red_cliffs_4 = "<ACHIEVEMENT_ID_089>";
        public const string achievement_selene_and_eros_2 = "<ACHIEVEMENT_ID_090>";
        public const string achievement_selene_and_eros_3 = "<ACHIEVEMENT_ID_091>";
        public const string achievement_selene_and_eros_4 = "<ACHIEVEMENT_ID_092>";
        /// <summary>
        /// Three underscores sit between test and tower in this identifier; references must match
        /// it exactly.
        /// </summary>
        public const string achievement_the_first_test___tower_of_trial = "<ACHIEVEMENT_ID_093>";
        /// <summary>
        /// the_official_recommendations_of_zhuge_liang has three steps, 1 to 3.
        /// </summary>
        public const string achievement_the_official_recommendations_of_zhuge_liang_1 = "<ACHIEVEMENT_ID_094>";
        public const string achievement_the_official_recommendations_of_zhuge_liang_2 = "<ACHIEVEMENT_ID_095>";
        public const string achievement_the_official_recommendations_of_zhuge_liang_3 = "<ACHIEVEMENT_ID_096>";
        /// <summary>
        /// father_of_oda_nobunaga step 1, completing its run of 1 to 4.
        /// </summary>
        public const string achievement_father_of_oda_nobunaga_1 = "<ACHIEVEMENT_ID_097>";
        /// <summary>
        /// next_test_tower_of_trial step 9; steps 7 and 8 appear after olympus_again_5.
        /// </summary>
        public const string achievement_next_test_tower_of_trial_9 = "<ACHIEVEMENT_ID_098>";
        /// <summary>
        /// olympus_again steps 2 to 5, filling the gap between steps 1 and 6 declared above.
        /// </summary>
        public const string achievement_olympus_again_2 = "<ACHIEVEMENT_ID_099>";
        public const string achievement_olympus_again_3 = "<ACHIEVEMENT_ID_100>";
        public const string achievement_olympus_again_4 = "<ACHIEVEMENT_ID_101>";
        public const string achievement_olympus_again_5 = "<ACHIEVEMENT_ID_102>";
        /// <summary>
        /// next_test_tower_of_trial steps 7 and 8, the last gaps in its run of 1 to 15.
        /// </summary>
        public const string achievement_next_test_tower_of_trial_7 = "<ACHIEVEMENT_ID_103>";
        public const string achievement_next_test_tower_of_trial_8 = "<ACHIEVEMENT_ID_104>";
        /// <summary>
        /// why_did_xuanzang_go_to_the_west steps 1 and 2, completing its run of 1 to 5.
        /// </summary>
        public const string achievement_why_did_xuanzang_go_to_the_west_1 = "<ACHIEVEMENT_ID_105>";
        public const string achievement_why_did_xuanzang_go_to_the_west_2 = "<ACHIEVEMENT_ID_106>";
    }
}
