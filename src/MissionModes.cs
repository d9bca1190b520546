/// <summary>
/// Explicit values 0–9 run up to SearchObject; DestroyBase through CompleteTour implicitly continue
/// 10–16.
/// </summary>
public enum MissionModes{
BombTransport=0, InspectBoat=1, TransportParachute = 2, FilmTornado = 3, FlyBlimp= 4, TransportCargo= 5, ExtinguishFire = 6, CoverGTA=7, FlyRisky=8, SearchObject=9, DestroyBase,DestroyBalloon,DestroyCar,RescueVictim,TransportVIP,TransportPresident,CompleteTour
}
