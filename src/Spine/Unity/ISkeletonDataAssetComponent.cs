/*
 * A narrower contract that exposes only a component's SkeletonDataAsset, without its Skeleton.
 */
namespace Spine.Unity {
	public interface ISkeletonDataAssetComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
	}
}
