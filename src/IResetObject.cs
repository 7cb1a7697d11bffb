/// <summary>
/// Interface requiring one parameterless Reset method with no return value.
/// </summary>
public interface IResetObject
{
    void Reset();
}
