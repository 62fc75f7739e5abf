/*
 * Exposes both the SkeletonDataAsset and the Skeleton that a component holds.
 */
using Spine;

namespace Spine.Unity {
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}
}
