/*
 * Lets a component expose its Spine AnimationState through a single read-only property.
 */
using Spine;

namespace Spine.Unity {
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
}
