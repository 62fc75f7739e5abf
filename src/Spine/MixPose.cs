/*
 * Chooses which pose an applied animation mixes from: setup, current, or layered current.
 */
namespace Spine {
public enum MixPose {
	Setup,
	Current,
	CurrentLayered
}
}
