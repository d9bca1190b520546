/// <summary>
/// Four aircraft categories, numbered 0 to 3 in declaration order.
/// </summary>
public enum AircraftCategory{Army, Civil, Special, Service}
