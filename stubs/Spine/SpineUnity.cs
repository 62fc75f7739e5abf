// Stand-in for spine-unity 3.6 (namespace Spine.Unity): SkeletonDataAsset, MeshGenerator,
// SkeletonRenderer, SkeletonAnimation, SkeletonUtility and SkeletonUtilityBone, with the members the
// game calls. Nothing is drawn; SkeletonAnimation advances its AnimationState by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonDataAsset {
	}

	public class MeshGenerator {
	}

	/// <summary>
	/// Builds its skeleton on first use (Awake or the first access). A copy made by Instantiate
	/// builds its own, as the runtime does when a cloned component initializes: owner is typed
	/// object so the copy's reference is not remapped to the copy and still names the original.
	/// </summary>
	public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent, ISkeletonDataAssetComponent {
		public SkeletonDataAsset skeletonDataAsset;
		object owner;
		Skeleton skeleton;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
		public Skeleton Skeleton { get { Initialize (); return skeleton; } }

		void Awake () { Initialize (); }

		protected void Initialize () {
			if (ReferenceEquals (owner, this)) return;
			owner = this;
			skeleton = new Skeleton (new SkeletonData ());
			OnInitialized ();
		}

		protected virtual void OnInitialized () {
		}
	}

	public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent {
		AnimationState _state;
		string _animationName;

		public event UpdateBonesDelegate UpdateLocal, UpdateWorld, UpdateComplete;

		public AnimationState state { get { Initialize (); return _state; } }
		public AnimationState AnimationState { get { return state; } }

		/// <summary>
		/// The animation now on track 0; setting a name plays it looped there, null or "" clears it.
		/// </summary>
		public string AnimationName {
			get {
				var entry = state.GetCurrent (0);
				return entry == null ? null : entry.Animation.Name;
			}
			set {
				if (value == AnimationName) return;
				_animationName = value;
				if (string.IsNullOrEmpty (value)) state.ClearTrack (0);
				else state.SetAnimation (0, value, true);
			}
		}

		protected override void OnInitialized () {
			_state = new AnimationState (Skeleton.Data);
			if (!string.IsNullOrEmpty (_animationName)) _state.SetAnimation (0, _animationName, true);
		}

		void Update () {
			state.Update (Time.deltaTime);
			if (UpdateLocal != null) UpdateLocal (this);
			if (UpdateWorld != null) UpdateWorld (this);
			if (UpdateComplete != null) UpdateComplete (this);
		}
	}

	public class SkeletonUtilityBone : MonoBehaviour {
		public enum Mode { Follow, Override }
		public Mode mode;
		public bool position, rotation, zPosition = true;
	}

	/// <summary>
	/// SpawnHierarchy makes boneRoot ("SkeletonUtility-SkeletonRoot") and under it one GameObject
	/// per skeleton bone, the others under "root", each with a SkeletonUtilityBone. A bone already
	/// there (a placeholder prefab's child) is reused. A copy made by Instantiate collects the bones
	/// under its own boneRoot.
	/// </summary>
	public class SkeletonUtility : MonoBehaviour {
		[HideInInspector] public Transform boneRoot;
		public List<SkeletonUtilityBone> utilityBones = new List<SkeletonUtilityBone> ();

		void Awake () {
			if (boneRoot != null) utilityBones = new List<SkeletonUtilityBone> (boneRoot.GetComponentsInChildren<SkeletonUtilityBone> (true));
		}

		public GameObject SpawnHierarchy (SkeletonUtilityBone.Mode mode, bool pos, bool rot, bool sca) {
			var sa = GetComponent<SkeletonRenderer> ();
			var data = sa != null ? sa.Skeleton.Data : new SkeletonData ();
			boneRoot = Child (transform, "SkeletonUtility-SkeletonRoot");
			utilityBones.Clear ();
			Transform rootBone = null;
			foreach (var boneName in data.BoneNames) {
				var t = Child (rootBone ?? boneRoot, boneName);
				if (rootBone == null) rootBone = t;
				var bone = t.GetComponent<SkeletonUtilityBone> ();
				if (bone == null) bone = t.gameObject.AddComponent<SkeletonUtilityBone> ();
				bone.mode = mode;
				bone.position = pos;
				bone.rotation = rot;
				utilityBones.Add (bone);
			}
			return boneRoot.gameObject;
		}

		static Transform Child (Transform parent, string name) {
			var t = parent.Find (name);
			if (t != null) return t;
			t = new GameObject (name).transform;
			t.SetParent (parent, false);
			return t;
		}
	}
}
