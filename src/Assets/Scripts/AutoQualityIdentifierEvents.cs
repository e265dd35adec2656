/*
 * Event ids to request quality detection and announce a changed level.
 */
namespace Assets.Scripts {
	public enum AutoQualityIdentifierEvents {
		IdentifiyQualityLevel, QualityLevelChanged
	}
}
