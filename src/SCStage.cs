/// <summary>
/// Five stage board and button names, each value matching its identifier, with the buttons in
/// disable, normal and press states.
/// </summary>
public static class SCStage
{
	public const string board_reult_quick_popup = "board_reult_quick_popup";
	public const string board_stage_popup = "board_stage_popup";
	public const string button_stage_disable = "button_stage_disable";
	public const string button_stage_normal = "button_stage_normal";
	public const string button_stage_press = "button_stage_press";
}
