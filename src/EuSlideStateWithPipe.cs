/// <summary>
/// Player contact with the pipe: touching is 0 and hovering is 1.
/// </summary>
public enum EuSlideStateWithPipe
{
	enum_slide_state_touch,
	enum_slide_state_hover,
}
