/*
 * Texture wrap modes, plus a loader contract that loads an atlas page's texture from a path and
 * unloads it later.
 */
using System;

namespace Spine {
public enum TextureWrap {
	MirroredRepeat,
	ClampToEdge,
	Repeat
}
public interface TextureLoader {
	void Load (AtlasPage page, String path);
	void Unload (object texture);
}
}
