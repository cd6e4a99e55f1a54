/// <summary>
/// The state machine of StateBaseClassPhoton, for objects that send no RPCs. Deriving from it keeps
/// one pause flag for both, so SetPauseFlg stops the Photon objects as well.
/// </summary>
public abstract class StateBaseClass : StateBaseClassPhoton
{
}
