// Stand-in for spine-csharp 3.6 (namespace Spine): Skeleton, SkeletonData, Skin, Animation, Event,
// AnimationState and TrackEntry, with the members the game calls. No art is loaded: a placeholder
// SkeletonData holds whatever animation or skin is asked for by name, and AnimationState plays
// entries on the engine's frame clock, raising TrackEntry Event/Complete/End as the runtime does.
using System;
using System.Collections.Generic;

namespace Spine {
public class AtlasPage {
}

/// <summary>
/// A keyed event on an animation's timeline; ToString gives its name, as the runtime's does.
/// </summary>
public class Event {
	internal readonly float time;
	internal readonly string name;
	internal Event (float time, string name) { this.time = time; this.name = name; }
	public override string ToString () { return name; }
}

public class Skin {
	internal readonly string name;
	internal Skin (string name) { this.name = name; }
	public override string ToString () { return name; }
}

/// <summary>
/// Placeholder timeline: rest poses (idle, walk, run) key no events; every other animation keys
/// "att_sound" at its start and, unless it is a reaction (hurt, dead, dodge), "att_ev" half way, which is
/// where the game's attack and effect animations hit.
/// </summary>
public class Animation {
	public string Name { get; private set; }
	public float Duration { get; private set; }
	internal readonly List<Event> events = new List<Event> ();
	internal Animation (string name, float duration) {
		Name = name;
		Duration = duration;
		if (StartsWithAny (name, "idle", "walk", "run")) return;
		events.Add (new Event (0, "att_sound"));
		if (!StartsWithAny (name, "hurt", "dead", "dodge")) events.Add (new Event (duration / 2, "att_ev"));
	}
	static bool StartsWithAny (string s, params string[] heads) {
		foreach (var h in heads) if (s.StartsWith (h, StringComparison.Ordinal)) return true;
		return false;
	}
}

/// <summary>
/// The placeholder skeleton's data: animations and skins are made on first lookup and kept.
/// BoneNames are the bones the game's scripts look up on its skeletons (SpinePlugin.getBone).
/// </summary>
public class SkeletonData {
	public const float PlaceholderDuration = 1f;
	readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation> ();
	readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin> ();
	internal readonly List<string> BoneNames = new List<string> ();
	public float Height { get { return 200f; } }

	public SkeletonData () {
		BoneNames.AddRange ("root T1 T2 G1 G2 pet name name_1 name_2 star bone_bw money xg_z icon qp WQ wz_z Z_2".Split (' '));
		for (int i = 1; i <= 6; i++) {
			BoneNames.Add (i.ToString ());
			BoneNames.Add ("B_" + i);
			BoneNames.Add ("jt_s_" + i);
			for (int j = 1; j <= 3; j++) BoneNames.Add ("z" + i + "_" + j);
		}
	}

	public Animation FindAnimation (string animationName) {
		if (animationName == null) throw new ArgumentNullException ("animationName");
		Animation a;
		if (!animations.TryGetValue (animationName, out a)) animations [animationName] = a = new Animation (animationName, PlaceholderDuration);
		return a;
	}

	public Skin FindSkin (string skinName) {
		if (skinName == null) throw new ArgumentNullException ("skinName");
		Skin s;
		if (!skins.TryGetValue (skinName, out s)) skins [skinName] = s = new Skin (skinName);
		return s;
	}
}

public class Skeleton {
	public SkeletonData Data { get; private set; }
	public Skin Skin { get; private set; }
	public float R = 1, G = 1, B = 1, A = 1;
	public Skeleton (SkeletonData data) { Data = data; }
	public void SetSkin (Skin newSkin) { Skin = newSkin; }
}

public class TrackEntry {
	public Animation Animation { get; private set; }
	public event AnimationState.TrackEntryDelegate Complete, End;
	public event AnimationState.TrackEntryEventDelegate Event;
	internal readonly bool loop;
	internal float trackTime;

	internal TrackEntry (Animation animation, bool loop) { Animation = animation; this.loop = loop; }

	/// <summary>
	/// Queues the events keyed in [last, now) of each cycle passed, and Complete at each cycle's end
	/// (once for a non-looping entry, which then holds its last frame).
	/// </summary>
	internal void Advance (float delta, List<Action> queue) {
		float d = Animation.Duration, last = trackTime;
		trackTime += delta;
		if (d <= 0 || (!loop && last >= d)) return;
		int c0 = loop ? (int)(last / d) : 0, c1 = loop ? (int)(trackTime / d) : 0;
		for (int c = c0; c <= c1; c++) {
			foreach (var e in Animation.events) {
				float t = c * d + e.time;
				if (t >= last && t < trackTime) queue.Add (() => { if (Event != null) Event (this, e); });
			}
			float end = (c + 1) * d;
			if (end > last && end <= trackTime) queue.Add (() => { if (Complete != null) Complete (this); });
		}
	}

	internal void QueueEnd (List<Action> queue) { queue.Add (() => { if (End != null) End (this); }); }
}

/// <summary>
/// Callbacks are queued and raised after the state changes, so a handler may set or clear tracks.
/// </summary>
public class AnimationState {
	public delegate void TrackEntryDelegate (TrackEntry trackEntry);
	public delegate void TrackEntryEventDelegate (TrackEntry trackEntry, Event e);

	readonly SkeletonData data;
	readonly List<Action> queue = new List<Action> ();
	bool draining;
	public List<TrackEntry> Tracks { get; private set; }

	public AnimationState (SkeletonData data) { this.data = data; Tracks = new List<TrackEntry> (); }

	public void Update (float delta) {
		foreach (var entry in Tracks.ToArray ()) if (entry != null) entry.Advance (delta, queue);
		Drain ();
	}

	public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
		while (Tracks.Count <= trackIndex) Tracks.Add (null);
		if (Tracks [trackIndex] != null) Tracks [trackIndex].QueueEnd (queue);
		var entry = Tracks [trackIndex] = new TrackEntry (data.FindAnimation (animationName), loop);
		Drain ();
		return entry;
	}

	public TrackEntry GetCurrent (int trackIndex) { return trackIndex < Tracks.Count ? Tracks [trackIndex] : null; }

	public void ClearTrack (int trackIndex) {
		var entry = GetCurrent (trackIndex);
		if (entry == null) return;
		Tracks [trackIndex] = null;
		entry.QueueEnd (queue);
		Drain ();
	}

	public void ClearTracks () {
		bool wasDraining = draining;
		draining = true;
		for (int i = 0; i < Tracks.Count; i++) ClearTrack (i);
		Tracks.Clear ();
		draining = wasDraining;
		Drain ();
	}

	void Drain () {
		if (draining) return;
		draining = true;
		try {
			for (int i = 0; i < queue.Count; i++) queue [i] ();
		} finally {
			queue.Clear ();
			draining = false;
		}
	}
}
}
