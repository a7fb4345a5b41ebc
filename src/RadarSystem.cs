/// <summary>
/// On the helicopter's first child: while enabled, it faces its target, the helipad, as
/// LookAtTarget1 does. bottomRaycast disables it at a landing.
/// </summary>
public class RadarSystem : LookAtTarget1 {
}
