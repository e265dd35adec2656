/*
 * Parameterless callback run when an operation finishes.
 */
namespace Assets.Scripts.Core.Util {
	public delegate void OnCompleted();
}
