/// <summary>
/// Holds nine scenario sprite names, each value identical to its identifier. The images are
/// numbered 101 to 107 without gaps, followed by the namebar and starbar entries.
/// </summary>
public static class SCScenario
{
	public const string sprite_scenario_image_101 = "sprite_scenario_image_101";
	public const string sprite_scenario_image_102 = "sprite_scenario_image_102";
	public const string sprite_scenario_image_103 = "sprite_scenario_image_103";
	public const string sprite_scenario_image_104 = "sprite_scenario_image_104";
	public const string sprite_scenario_image_105 = "sprite_scenario_image_105";
	public const string sprite_scenario_image_106 = "sprite_scenario_image_106";
	public const string sprite_scenario_image_107 = "sprite_scenario_image_107";
	public const string sprite_scenario_namebar = "sprite_scenario_namebar";
	public const string sprite_scenario_starbar = "sprite_scenario_starbar";
}
