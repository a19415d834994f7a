/// <summary>
/// Two car sides: FRONT zero and REAR one.
/// </summary>
public enum SideOfCar
{
    FRONT,
    REAR
}
