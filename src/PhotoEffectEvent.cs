/// <summary>
/// Event ids to start the photo effect and then finalize it.
/// </summary>
public enum PhotoEffectEvent {
	RequestPhotoEffect, FinalizePhotoEffect
}
