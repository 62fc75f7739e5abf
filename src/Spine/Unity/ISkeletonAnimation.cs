/*
 * Components that animate a Skeleton expose it and raise three bone-update events, each handled by
 * an UpdateBonesDelegate that receives an ISkeletonAnimation.
 */
using Spine;

namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);

	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		Skeleton Skeleton { get; }
	}
}
