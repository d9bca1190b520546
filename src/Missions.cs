/// <summary>
/// Six mission types, numbered 0 to 5 from TOUR to TVNEWS.
/// </summary>
public enum Missions{TOUR, TRANSPORT, COASTGUARD, ARMY, FREE, TVNEWS}
