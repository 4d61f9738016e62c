/// <summary>
/// Maps an input value to a rotation amount, with one method for gravity control and one for manual
/// control.
/// </summary>
public interface IControlRotate
{
    float GravityControlFun(float input);
    float ManualControlFun(float input);
}
