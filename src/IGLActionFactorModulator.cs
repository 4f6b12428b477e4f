/// <summary>
/// Reshapes an interval action's 0..1 factor (easing).
/// </summary>
public interface IGLActionFactorModulator
{
	float Modulate(GLIntervalAction action, float fFactor);
}
